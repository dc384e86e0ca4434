using System;
using System.Collections.Generic;

namespace MainScene
{
	/// <summary>
	/// Timed shop items: the end time of each by id.
	/// </summary>
	public interface IPropsMode
	{
		Dictionary<string, DateTime> logEndTime { get; }

		bool PropsStatus(string id);
		void SyncServerData(IPropsMode pm);
	}
}
