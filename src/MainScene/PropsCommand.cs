using System;
using System.Collections.Generic;
using strange.extensions.command.impl;

namespace MainScene
{
	/// <summary>
	/// A shop purchase, paid in ingots. The scene gives each PropsUI its price from Price.
	/// </summary>
	public class PropsCommand : Command
	{
		public static readonly Dictionary<string, long> Price = new Dictionary<string, long>
		{
			{"16101", 10}, {"16103", 30}, {"16104", 50}
		};

		/// <summary>
		/// How long item 16104 keeps partners from dying.
		/// </summary>
		public static readonly TimeSpan ProtectTime = new TimeSpan(1, 0, 0);

		[Inject] public IHeroModel hero { get; set; }
		[Inject] public IMonsterModel monster { get; set; }
		[Inject] public IPropsMode props { get; set; }
		[Inject] public string id { get; set; }

		public override void Execute()
		{
			if(!Price.ContainsKey(id) || (id == "16103" && GhostHeroAttack.isRun) || !hero.BuyProps(Price[id]))
			{
				return;
			}
			switch(id)
			{
			case "16101":
				hero.UpCopper(1891.5 * Math.Exp(0.4688 * monster.BigCheckpoint));
				break;
			case "16103":
				GhostHeroAttack.Run();
				break;
			case "16104":
				// Syncing the model with itself applies the item's rule to the new end time.
				props.logEndTime[id] = DateTime.Now + ProtectTime;
				props.SyncServerData(props);
				break;
			}
		}
	}
}
