using System.Collections.ObjectModel;

namespace MainScene
{
	/// <summary>
	/// Quake (holy relic) catalogue, draw prices and buffs.
	/// </summary>
	public interface IQuakeModel
	{
		int QuakeNum { get; }
		ReadOnlyCollection<string> AllQuake { get; }

		long getNextPrice(int num);
		QuakeConfig.Quake findQuakeById(string id);
		void Refresh(string id, int level);
	}
}
