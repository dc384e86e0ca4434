/*
 * Tracks end times for props in a static dictionary shared by every instance; each constructor
 * replaces it with an empty one. SyncServerData adopts another model's times. For prop "16104" it
 * sets buff "17302" to -100 while time remains and schedules the buff's removal through
 * ExecuteQueues.
 */
using System;
using System.Collections.Generic;

namespace MainScene
{
	public class PropsMode : IPropsMode
	{
		public PropsMode()
		{
			slogEndTime = new Dictionary<string, DateTime>();
		}

		#region IPropsMode implementation

		public static Dictionary<string, DateTime> slogEndTime
		{
			get;
			private set;
		}

		public Dictionary<string, DateTime> logEndTime 
		{
			get
			{
				return slogEndTime;
			}
		}

		public bool PropsStatus(string id)
		{
			// True only once the stored time has passed; unknown ids and future times give false.
			if(logEndTime.ContainsKey(id))
			{
				TimeSpan time = DateTime.Now - logEndTime[id];
				if(time.TotalSeconds > 0)
				{
					return true;
				}
			}
			return false;
		}

		public void SyncServerData(IPropsMode pm)
		{
			slogEndTime = pm.logEndTime;
			foreach(string id in logEndTime.Keys)
			{
				Result(id);
			}
		}
		#endregion

		void Result(string id)
		{
			switch (id)
			{
			case "16104":
				// The seconds left. The value is already negative for an expired end time, and
				// then no buff is set.
				var a  = (logEndTime[id] - DateTime.Now).TotalSeconds;
				if(a > 0)
				{
					GlobalProperty.UpdateBuff(id, "17302", -100);
				}
				// A self-rescheduling check. Once expired, it clears the buff and stops.
				Action timeout = null;
				timeout = new Action(delegate {
					var t  = (logEndTime[id] - DateTime.Now).TotalSeconds;
					if(t < 0)
					{
						GlobalProperty.CleanBindIdBuff(id,"17302");
					}
					else
					{
						ExecuteQueues.Push(timeout, (float)t);
					}
				});
				ExecuteQueues.Push(timeout, (float)a);
				break;
			default:
				break;
			}
		}
	}
}
