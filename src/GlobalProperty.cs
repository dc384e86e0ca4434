using System.Collections.Generic;

/// <summary>
/// Buffs bound to an id (skill, partner, quake or item) under a key. Factor keys default to 1 and
/// combine by product across ids; every other key defaults to 0 and combines by sum. Locked, since
/// timer threads may read.
/// </summary>
public static class GlobalProperty
{
	private static readonly HashSet<string> factorKeys = new HashSet<string>{"17202", "17303", "17601"};

	private static Dictionary<string, Dictionary<string, double>> buffs = new Dictionary<string, Dictionary<string, double>>();

	private static object lockobj = new object();

	public static void UpdateBuff(string id, string key, double value)
	{
		lock (lockobj)
		{
			if (!buffs.ContainsKey(id))
			{
				buffs[id] = new Dictionary<string, double>();
			}
			buffs[id][key] = value;
		}
	}

	public static void CleanBindIdBuff(string id)
	{
		lock (lockobj)
		{
			buffs.Remove(id);
		}
	}

	public static void CleanBindIdBuff(string id, string key)
	{
		lock (lockobj)
		{
			if (buffs.ContainsKey(id))
			{
				buffs[id].Remove(key);
			}
		}
	}

	/// <summary>
	/// The id's own value, or the key's default when the id has none.
	/// </summary>
	public static double GetBuff(string id, string key)
	{
		lock (lockobj)
		{
			if (buffs.ContainsKey(id) && buffs[id].ContainsKey(key))
			{
				return buffs[id][key];
			}
			return factorKeys.Contains(key) ? 1 : 0;
		}
	}

	/// <summary>
	/// Every id's value for the key: a product for factor keys, a sum for the others.
	/// </summary>
	public static double GetBuff(string key)
	{
		lock (lockobj)
		{
			bool factor = factorKeys.Contains(key);
			double result = factor ? 1 : 0;
			foreach (var b in buffs.Values)
			{
				if (b.ContainsKey(key))
				{
					if (factor)
					{
						result *= b[key];
					}
					else
					{
						result += b[key];
					}
				}
			}
			return result;
		}
	}
}
