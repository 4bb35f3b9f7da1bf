/*
 * Holds the title data the title panel reads. Configured titles are split by LimitHours into
 * userTitle0 (LimitHours 0) and userTitle1 (any other value). The player's owned-title reply
 * starts empty and is replaced whole by UserTitleNet.
 */
using System.Collections.Generic;
using Msg;
using SOLMEREN.Common;

namespace SOLMEREN.UserTitle
{
	public class UserTitleModel : Singleton<UserTitleModel>
	{
        public Dictionary<int, Cfg_Title> userTitle0 = new Dictionary<int, Cfg_Title>();
        public Dictionary<int, Cfg_Title> userTitle1 = new Dictionary<int, Cfg_Title>();

		public UserTitleInfoRep UserTitleInfo = new UserTitleInfoRep();

        /// <summary>
        /// The split is done once here, so the title config must already be loaded in CfgModel when
        /// this model is first created, and later config changes are not picked up.
        /// </summary>
        public UserTitleModel()
		{
            Dictionary<int, Cfg_Title> userTitles = CfgModel.Instance.Getcfg_Titles();
            foreach (KeyValuePair<int, Cfg_Title> userTitle in userTitles)
            {
                if (userTitle.Value.LimitHours == 0)
                {
                    userTitle0.Add(userTitle.Key, userTitle.Value);
                }
                else
                {
                    userTitle1.Add(userTitle.Key, userTitle.Value);
                }
            }
        }

        public void SetUserTitle()
        {
            
        }
    }
}
