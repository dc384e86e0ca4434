/*
 * Signal carrying a reward type and amount, as HeroSkillMediator handles.
 */
using strange.extensions.signal.impl;

public class RewardSignal:Signal<string,double>
{
}
