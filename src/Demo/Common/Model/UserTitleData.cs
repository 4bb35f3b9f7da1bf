/*
 * Keeps a singleton copy of the title configuration and the player's unexpired titles, checks
 * whether nowTitle is among them, and maps a title id to a sprite name.
 */
using Demo.Lib;
using System.Collections.Generic;

namespace Demo.Common.Model
{
    public class UserTitleData : DevelopEngine.MonoSingleton<UserTitleData>
    {
        private string titleSpriteName = "userTitle_";
        public int nowTitle;
        public List<TitleConfig> TitleInfo = new List<TitleConfig>();
        public List<UserTitleInfo> userTitleInfo = new List<UserTitleInfo>();
        public string NowadayUserTitle;

        /// <summary>
        /// Linear scan that is true only if nowTitle matches a title that was still valid when
        /// SetUserTitleInfo last ran.
        /// </summary>
        public bool IsNowadayUserTitle()
        {
            for (int i = 0; i < userTitleInfo.Count; i++)
            {
                if (nowTitle == userTitleInfo[i].titleId) return true;
            }
            return false;
        }

        public void SetUserTitleInfo(List<UserTitleInfo> uti)
        {
            List<UserTitleInfo> tempInfo = new List<UserTitleInfo>();
            for (int i = 0; i < uti.Count; i++)
            {
                // An entry whose limitTime equals the current timestamp is kept. Expiry is checked
                // only here, so a title that expires later stays listed until the next call.
                if (uti[i].limitTime >= TimeUtil.GetTimeStamp())
                {
                    tempInfo.Add(uti[i]);
                }
            }
            userTitleInfo = tempInfo;
        }

        public string GetTitleImageById(int titleId)
        {
            for (int i = 0; i < TitleInfo.Count; i++)
            {
                if (TitleInfo[i].titleId == titleId)
                {
                    // For example, imgId 7 gives "userTitle_7"; an id not in TitleInfo falls
                    // through to "userTitle_0".
                    return titleSpriteName + TitleInfo[i].imgId;
                }
            }
            return titleSpriteName + "0";
        }

     }
}
