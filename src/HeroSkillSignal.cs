using MainScene;
using strange.extensions.signal.impl;

/// <summary>
/// Payload is a skill event kind and a skill id.
/// </summary>
public class HeroSkillSignal:Signal<GameEvent.SkillEvent,string>
{
}
