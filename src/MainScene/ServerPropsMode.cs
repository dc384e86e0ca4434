/*
 * Props mode with an empty end-time table. It returns false for every prop and ignores server
 * sync.
 */
using System;
using System.Collections.Generic;

namespace MainScene
{
	public class ServerPropsMode : IPropsMode
	{
		public ServerPropsMode()
		{
			this.logEndTime = new Dictionary<string, DateTime>();
		}

		public Dictionary<string ,DateTime> logEndTime{get;set;}


		public bool PropsStatus(string id)
		{
			return false;
		}

		public void SyncServerData(IPropsMode pm)
		{
		}
	}
}
