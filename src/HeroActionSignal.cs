/*
 * Signal carrying an action name and an integer, such as the boss attack.
 */
using strange.extensions.signal.impl;

public class HeroActionSignal:Signal<string,int>
{
}
