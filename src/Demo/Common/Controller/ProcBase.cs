/*
 * Base type for packet handlers, plus the lookup that picks the per-game processor for the game
 * currently set on Game.GetOne(). GetGameProcObj keeps the last game type in a static field. It
 * calls the chosen processor's Init only when the type differs from the one seen on the previous
 * call, then returns that processor's shared instance. ProcSmallGame and ProcGameBuYu add a
 * uint-keyed map and empty response hooks.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;

namespace Demo.Common.Controller
{
    public abstract class ProcAbs
    {
        /// <summary>
        /// Starts as NULL, so the first call for any real game type runs Init.
        /// </summary>
        private static GameType lastGameType = GameType.NULL;

        public virtual void Handle(NetPackage np)
        {
        }

        public static ProcAbs GetGameProcObj()
        {
            GameType type = Game.GetOne().GetGameType();
            // Example: calls for NiuNiu, NiuNiu, SHZ and NiuNiu run Init on the first, third and
            // fourth call only. A NULL in between also makes the next game run Init again.
            bool init = type != lastGameType;
            lastGameType = type;
            switch (type)
            {
                case GameType.NULL:
                    return null;
                case GameType.NiuNiu:
                    if (init) NiuNiu.Controller.Proc.GetOne().Init();
                    return NiuNiu.Controller.Proc.GetOne();
                case GameType.NiuZai:
                    if (init) NiuZai.Controller.Proc.GetOne().Init();
                    return NiuZai.Controller.Proc.GetOne();
                case GameType.SHZ:
                    if (init) ShuiHuZhuan.Controller.Proc.GetOne().Init();
                    return ShuiHuZhuan.Controller.Proc.GetOne();
                // Both LongGong types share one processor. Switching between them still re-runs
                // its Init, because the two types differ.
                case GameType.LongGong_DaoJu:
                case GameType.LongGong_JinBi:
                    if (init) LongGong.Controller.Proc.GetOne().Init();
                    return LongGong.Controller.Proc.GetOne();
                case GameType.ForestBall:
                    if (init) ForestBall.Controller.Proc.GetOne().Init();
                    return ForestBall.Controller.Proc.GetOne();
                case GameType.PaTa:
                    if (init) PaTa.Controller.Proc.GetOne().Init();
                    return PaTa.Controller.Proc.GetOne();
                // Every type not listed above goes to the Buyu processor.
                default:
                    if (init) Buyu.Controller.Proc.GetOne().Init();
                    return Buyu.Controller.Proc.GetOne();
            }
        }
    }

    public class ProcSmallGame : ProcAbs
    {
        /// <summary>
        /// Keyed by uint and empty on construction; each subclass fills it.
        /// </summary>
        protected Dictionary<uint, ProcFunction> ProcMap = new Dictionary<uint, ProcFunction>();
    }

    public class ProcGameBuYu : ProcAbs
    {
        protected Dictionary<uint, Buyu.Controller.ProcFunction> ProcMap = new Dictionary<uint, Buyu.Controller.ProcFunction>();

        protected void Proc_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
        }

        protected void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
        }

        protected void Proc_REPORT_USER_ENTER_TABLE(byte[] response, int length)
        {
        }

        protected void Proc_LEAVE_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
        }

        protected void Proc_LEAVE_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
        }

        protected void Proc_SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE(byte[] response, int length)
        {
        }

        protected void Proc_GM_KICK_ENTER_GAME_RESPONSE(byte[] response, int length)
        {
        }

        protected void COMMON_FUNCTION_ReportUserLeaveTableSelf()
        {
        }
    }
}
