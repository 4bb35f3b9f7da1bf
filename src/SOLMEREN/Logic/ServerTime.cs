/*
 * Keeps the offset between the local and server clocks in DateTime ticks, measured from one
 * request round trip, and converts times either way by adding or subtracting it.
 */
using System;

namespace SOLMEREN.GameBuyu
{
    internal class ServerTime
    {
        private static ServerTime _instance = null;
        private long _deviation;
        private long _netDelay;

        public void SetTimeDeviationParms(long localTimeOld, long localTimeNew, long serverTime)
        { 
            // Half the round trip is taken as the one-way delay. For example, local times 1000 and
            // 1400 with server time 5000 give a delay of 200, a server-at-send time of 4800 and a
            // deviation of 3800.
            this._netDelay = (localTimeNew - localTimeOld) /2;

            long netServerTime = serverTime - _netDelay;

            this._deviation = netServerTime - localTimeOld;
        }

        public long GetDeviation()
        {
            return _deviation;

        }

        //网络延时 ms
        public long GetNetDelay()
        {
            // Ticks are 100 ns, so dividing by 10000 gives milliseconds.
            return this._netDelay / 10000;
        }

        public long GetLocalTimeByServerTime(long serverTime)
        {
            return (serverTime - _deviation);
        }

        public long GetServerTimeByLocalTime(long localTime)
        {
            return (localTime + _deviation);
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
            if (_instance == null)
            {
                _instance = new ServerTime();
            }
            return _instance;
        }
    }
}
