/*
 * Handles QuakeSignal. A draw picks uniformly among unowned quakes at the next draw price, and an
 * upgrade pays the quake's next level price. AddQuakeBit grants one quakebit. Each case then
 * dispatches Refresh with the affected id, which stays empty when nothing was drawn.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;

namespace MainScene
{
	public class QuakeCommand : Command
	{
		[Inject] public IHeroModel hero { get; set; }
		[Inject] public IQuakeModel quakes { get; set; }
		[Inject] public QuakeSignal quakeSignal { get; set; }
		[Inject] public GameEvent.QuakeEvent action { get; set; }
		[Inject] public string id { get; set; }

		public override void Execute()
		{
			string refresh = string.Empty;
			switch(action)
			{
			case GameEvent.QuakeEvent.Buy:
				// A draw gives a random quake not yet owned, at level 1.
				List<string> left = new List<string>();
				foreach(string q in quakes.AllQuake)
				{
					if(!hero.quakes.Contains(q))
					{
						left.Add(q);
					}
				}
				// The price depends on how many quakes are owned; a negative price or no unowned
				// quake blocks the draw before any charge.
				long price = quakes.getNextPrice(hero.quakes.Count);
				if(left.Count > 0 && price >= 0 && hero.BuyQuake(price))
				{
					refresh = left[UnityEngine.Random.Range(0, left.Count)];
					hero.quakes.Add(refresh);
					hero.quakeLevel[refresh] = 1;
				}
				break;
			case GameEvent.QuakeEvent.Uplevel:
				int level = hero.quakeLevel[id];
				var uplevelPrice = quakes.findQuakeById(id).uplevelPrice;
				// A level 1 quake pays uplevelPrice[0]; with four prices, level 5 is the top.
				if(level - 1 < uplevelPrice.Count && hero.BuyQuake(uplevelPrice[level - 1]))
				{
					hero.quakeLevel[id] = level + 1;
				}
				refresh = id;
				break;
			case GameEvent.QuakeEvent.AddQuakeBit:
				hero.UpQuakebit(1);
				break;
			default:
				return;
			}
			quakeSignal.Dispatch(GameEvent.QuakeEvent.Refresh, refresh);
		}
	}
}
