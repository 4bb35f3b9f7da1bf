/*
 * Keeps the offset between the server clock and the local clock, in DateTime ticks. TimeSycn feeds
 * a time-check reply into the shared instance from GetOne, which derives the half round-trip delay
 * and the offset. The other methods convert times by adding or subtracting that offset.
 */
using UnityEngine;
using System;
using Demo.Buyu.Network;

namespace Demo.Buyu.Logic
{
	class ServerTime
	{
		private static ServerTime _instance=null;

		private long _deviation;
		private long _netDelay;

		public ServerTime()
		{
		}

		public void SetTimeDeviationParms( long localTimeOld, long localTimeNew, long serverTime )
		{
			// The server stamp is taken as half a round trip after the request left. For example,
			// old 1000, new 1600 and server 5000 give a delay of 300, a server time of 4700 and a
			// deviation of 3700.
			_netDelay = (localTimeNew - localTimeOld) / 2;
			long timeServer = serverTime - _netDelay;
			_deviation = timeServer - localTimeOld;
		}

		public long GetDeviation()
		{
			return _deviation;
		}

		public long GetNetDelay()
		{
			// Ticks are 100 ns, so dividing by 10000 gives milliseconds.
			return _netDelay / 10000;
		}

		public long GetLocalTimeByServerTime(long serverTime)
		{
			return serverTime - _deviation;
		}

		public long GetServerTimeByLocalTime(long localTime )
		{
			return localTime + _deviation;
		}	

		public long GetServerTimeTick()
		{
			return DateTime.Now.Ticks + _deviation;
		}

		public long GetLocalTimeTick()
		{
			return DateTime.Now.Ticks;
		}

		public static ServerTime GetOne()
		{
			if(null == _instance)
			{
				_instance = new ServerTime();
			}
			return _instance;
		}

        // 时间同步
        public static void TimeSycn(CMDSTimeCheck tc)
        {
            ServerTime timeCheck = ServerTime.GetOne();
            long localTimeNew = timeCheck.GetLocalTimeTick();
            timeCheck.SetTimeDeviationParms(tc.clientTime, localTimeNew, tc.serverTime);
        }
	}
}
