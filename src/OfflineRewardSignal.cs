/*
 * Signal carrying an offline reward event kind and an integer value.
 */
using MainScene;
using strange.extensions.signal.impl;

public class OfflineRewardSignal:Signal<GameEvent.OfflineRewardEvent,int>
{
}
