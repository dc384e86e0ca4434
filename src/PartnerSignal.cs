/*
 * Signal carrying a partner event kind, a string and an integer.
 */
using strange.extensions.signal.impl;
using MainScene;

public class PartnerSignal:Signal<GameEvent.PartnersEvent,string,int>
{
}
