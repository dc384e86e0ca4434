/*
 * Drives stage progression: a big checkpoint and a small checkpoint within it, where the slot
 * after the last small checkpoint holds a boss. HP and copper reward grow exponentially with the
 * big checkpoint, and bosses multiply both by a rotating factor. The big checkpoint is stored in a
 * static property, so every instance shares it.
 */
using System;
using System.Collections.Generic;

namespace MainScene
{
	public class MonsterModel : IMonsterModel
	{
		/// <summary>
		/// The boss multiplier is picked by BigCheckpoint % 5: checkpoint 3 gives 6, and checkpoint
		/// 5 gives 10.
		/// </summary>
		private static List<int> magnification = new List<int>{10,2,4,6,7};
		#region IMonsterModel implementation

		public MonsterModel()
		{
			_smallcheckpoint = 0;
			sSmallCheckpoint = 0;
			BigCheckpoint = 1;
			challengeBossFailure = false;
			HP = MaxHP;
		}

		public int MaxSmallCheckpoint
		{
			get
			{
				if(100 * GlobalProperty.GetBuff("17101") < 0)
				{
					// Only a negative "17101" buff lowers the count, by 100 times its value, with
					// the int cast truncating the sum.
					return (int)(9 + 100*GlobalProperty.GetBuff("17101"));
				}
				else
					return 9;
			}
		}
		public int id {
			get;
			set;
		}

		public static int sSmallCheckpoint
		{
			get;
			private set;
		}

		private int _smallcheckpoint = 0;
		public int SmallCheckpoint {
			get {
				return _smallcheckpoint;
			}

			// The assigned value is ignored and every set advances by one. With a max of 9, slots
			// 1–9 are normal and 10 is the boss; the next set wraps to 0 and raises BigCheckpoint,
			// capped at 5000. After a failed boss, reaching 9 wraps to 0 instead, so the boss is
			// then reached only through ChallengeBoss.
			set {
				_smallcheckpoint += 1;
				if(_smallcheckpoint == MaxSmallCheckpoint
					&& challengeBossFailure == true)
				{
					_smallcheckpoint =  0;
					HP = MaxHP;
					sSmallCheckpoint = _smallcheckpoint;
					return;
				}
				else if(_smallcheckpoint > MaxSmallCheckpoint + 1)
				{
					_smallcheckpoint =  0;
					if(BigCheckpoint + 1 <= 5000)
						BigCheckpoint = BigCheckpoint + 1;
				}
				if(isBOSS)
				{
					HP = MaxHP * (1 + GlobalProperty.GetBuff("17102")/100);
				}
				else
				{
					HP = MaxHP;
				}
				sSmallCheckpoint = _smallcheckpoint;
			}
		}

		public static int sBigCheckpoint
		{
			get;
			private set;
		}
		public int BigCheckpoint {
			get { return sBigCheckpoint; }
			private set { sBigCheckpoint = value; }
		}

		public double HP {
			get;set;
		}

		public double MaxHP {
			get
			{ 
				// Checkpoint 1 gives 18.496 × e^0.4511 ≈ 29.04, and its boss has 2 × that.
				if(!isBOSS)
					return 18.496 * Math.Exp(0.4511 * BigCheckpoint);
				else
				{
					return magnification[BigCheckpoint % magnification.Count] * 
						(18.496 * Math.Exp(0.4511 * BigCheckpoint));
				}
					
			}
		}
		public double RewardCopper
		{
			get
			{ 
				// The reward is at least 1 before the boss factor: checkpoint 1 gives 0.63, which
				// is raised to 1, or 2 for its boss.
				if(!isBOSS)
				{
					var r = 0.3969 * Math.Exp(0.4637 * BigCheckpoint);
					if(r < 1)
						return 1;
					else return r;
				}
				else
				{
					var r = 0.3969 * Math.Exp(0.4637 * BigCheckpoint);
					if(r < 1)
						return magnification[BigCheckpoint % magnification.Count] * 1;
					else
						return magnification[BigCheckpoint % magnification.Count] * r;
				}
			}
		}

		public bool isBOSS
		{
 			get
			{
				return _smallcheckpoint == MaxSmallCheckpoint + 1;
			}
		}

		public bool challengeBossFailure
		{
			get;
			private set;
		}

		public void ChallengeBoss()
		{
			challengeBossFailure = false;
			// This jumps straight to the boss slot without going through the SmallCheckpoint
			// setter, so BigCheckpoint does not advance. The boss gets the setter's 17102 bonus.
			_smallcheckpoint = MaxSmallCheckpoint + 1;
			HP = MaxHP * (1 + GlobalProperty.GetBuff("17102")/100);
		}

		public void ChallengeBossFailure()
		{
			// The flag stays set until ChallengeBoss clears it, and it keeps the setter from
			// reaching the boss.
			challengeBossFailure = true;
			_smallcheckpoint = 0;
			HP = MaxHP;
		}

		public void ResetLevel()
		{
			BigCheckpoint = 1;
			_smallcheckpoint = 0;
			HP = MaxHP;
		}

		public void SyncServerData(IMonsterModel mm)
		{
			// Written to the field directly because the setter would only increment.
			_smallcheckpoint = mm.SmallCheckpoint;
			BigCheckpoint = mm.BigCheckpoint;
			challengeBossFailure = mm.challengeBossFailure;
			HP = mm.HP;
			id = mm.id;
		}
		#endregion


	}
}
