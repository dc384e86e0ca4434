/*
 * Loads the quake configuration into static tables shared by every instance: quakes by id, their
 * ids in config order, and prices by count. getNextPrice looks up the price of the next quake.
 * Refresh writes each skill property of a quake at a given level into GlobalProperty's buffs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using QuakeConfig;

namespace MainScene
{
	public class QuakeModel:IQuakeModel
	{
		private static Dictionary<string, Quake> quakeConfig = new Dictionary<string, Quake>();

		private static Dictionary<int, long> getPrice = new Dictionary<int, long>();

		private static List<string> allquake = new List<string>();

		public int QuakeNum
		{
			get {return quakeConfig.Keys.Count;}
		}

		public ReadOnlyCollection<string> AllQuake
		{
			get { return allquake.AsReadOnly(); }
		}

		public QuakeModel()
		{
			QuakeConfig.QuakeConfig qc =  ReadProtoBuffConfig.ReadDataConfig<QuakeConfig.QuakeConfig>("QuakeConfig");
			foreach(Quake quake in qc.quakeList)
			{
				quakeConfig[quake.id] = quake;
				allquake.Add(quake.id);
			}

			for(int i=0;i<qc.getPrice.Count;i++)
				{
					// Prices are stored from key 1, so getNextPrice(2) returns the third
					// configured price, and past the end it returns -1.
					getPrice[i+1] = qc.getPrice[i];
				}
		}

		public long getNextPrice(int num)
		{
			if(getPrice.ContainsKey(num+1))
			{
				return getPrice[num+1];
			}
			return -1;
		}

		public Quake findQuakeById(string id)
		{
			// An unknown id throws KeyNotFoundException.
			return quakeConfig[id];
		}

		public void Refresh(string id, int level)
		{
			Quake quake = this.findQuakeById(id);
			foreach (Skill s in quake.skill)
			{
				// Levels of 0 or less write no buffs.
				if(level>0&&level-1<=quake.max_level)
				{
					foreach (Property property in s.prop)
					{
						// The value grows by upvalue for each level above 1 and is divided by 100,
						// e.g. value 10, upvalue 5 and level 3 give 0.2.
						GlobalProperty.UpdateBuff(id, property.key, ((property.value + (property.upvalue * (level - 1)))  / 100f));
                    }
				}
			}
		}

	}
}
