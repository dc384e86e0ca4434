/*
 * Signal carrying a single string argument to its listeners.
 */
using MainScene;
using strange.extensions.signal.impl;

public class PropsSignal:Signal<string>
{
}
