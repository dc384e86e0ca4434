/*
 * Signal carrying a quake event kind and a string.
 */
using MainScene;


public class QuakeSignal:strange.extensions.signal.impl.Signal<GameEvent.QuakeEvent,string>
{
}
