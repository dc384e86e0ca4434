using strange.extensions.command.impl;

namespace MainScene
{
	/// <summary>
	/// A hit on the monster, shared by the hero's tap, a partner's attack and the ghost hero.
	/// </summary>
	public abstract class HitCommand : Command
	{
		[Inject] public IMonsterModel monster { get; set; }
		[Inject] public DamageSignal damageSignal { get; set; }
		[Inject] public RewardSignal rewardSignal { get; set; }
		[Inject] public UPBossHPSignal upbossHPSignal { get; set; }
		[Inject] public SwitchScenesSignal switchScenesSignal { get; set; }

		/// <summary>
		/// A kill pays the monster's copper, then any assignment to SmallCheckpoint advances it.
		/// </summary>
		protected void Hit(double damage)
		{
			monster.HP -= damage;
			damageSignal.Dispatch(damage);
			if(monster.HP <= 0)
			{
				int bigCheckpoint = monster.BigCheckpoint;
				rewardSignal.Dispatch(GameEvent.REWARD_COPPERS, monster.RewardCopper);
				monster.SmallCheckpoint = monster.SmallCheckpoint + 1;
				if(bigCheckpoint != monster.BigCheckpoint)
				{
					switchScenesSignal.Dispatch(false);
				}
			}
			upbossHPSignal.Dispatch();
		}

		/// <summary>
		/// chance is a percent: 2 gives a crit on 2 hits in 100.
		/// </summary>
		protected static double Crit(double damage, double chance, double magnification)
		{
			if(UnityEngine.Random.Range(0f, 100f) < chance)
			{
				return damage * magnification;
			}
			return damage;
		}
	}
}
