/*
 * Handles HeroActionSignal: a boss attack scales hero damage by buff 17201, rolls a crit and hits
 * through HitCommand.Hit; a level-up raises the hero by value levels.
 */
namespace MainScene
{
	public class HeroActionCommand : HitCommand
	{
		[Inject] public IHeroModel hero { get; set; }
		[Inject] public string action { get; set; }
		[Inject] public int value { get; set; }

		public override void Execute()
		{
			if(action == GameEvent.ATTACK_BOSS)
			{
				double damage = hero.damage * (1 + GlobalProperty.GetBuff("17201"));
				Hit(Crit(damage, hero.critProbability + GlobalProperty.GetBuff("17203"), hero.critdamage));
			}
			else if(action == GameEvent.UP_HERO_LEVEL)
			{
				if(value == 1)
				{
					hero.Uplevel();
				}
				else
				{
					hero.Uplevel(value);
				}
			}
		}
	}
}
