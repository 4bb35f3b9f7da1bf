/*
 * Holds group-buy state in a singleton. GetButtonConfig sorts a config list into three buttons by
 * id ranges 1–3, 4–6 and 7–9, records each button's participant count, and builds the indexed list
 * that isShowRedDotByIndex reads. That check therefore needs GetButtonConfig to have run first,
 * with every button holding at least three entries.
 */
namespace Demo.Common.Model
{
    using System.Collections.Generic;

    public class GroupPayData : DevelopEngine.MonoSingleton<GroupPayData>
    {
        public GroupBuyInfo groupBuyInfo;
        public List<int> gBPerson = new List<int>();
        public List<GroupBuyConfig> button_1Config = new List<GroupBuyConfig>();
        public List<GroupBuyConfig> button_2Config = new List<GroupBuyConfig>();
        public List<GroupBuyConfig> button_3Config = new List<GroupBuyConfig>();
        public List<int> needYuanBao = new List<int>();
        public long timeRemaining;
        public long startRemaining;
        public int payCount;
        public int personCount;
        private List<List<GroupBuyConfig>> listButtonConfig = new List<List<GroupBuyConfig>>();

        /// <summary>
        /// 得到拼团按钮界面配置文件
        /// </summary>
        public void GetButtonConfig(List<GroupBuyConfig> configList)
        {
            // Clearing first keeps repeated calls from adding to the previous contents.
            button_1Config.Clear();
            button_2Config.Clear();
            button_3Config.Clear();
            gBPerson.Clear();
            listButtonConfig.Clear();
            for (int i = 0 ; i < configList.Count ; i++)
            {
                // Ids outside 1–9 are dropped. Each button keeps the order of configList, so its
                // element 0 is whichever id of its range comes first.
                if (configList[i].id >= 1 && configList[i].id <= 3)
                {
                    button_1Config.Add(configList[i]);
                }

                if (configList[i].id >= 4 && configList[i].id <= 6)
                {
                    button_2Config.Add(configList[i]);
                }

                if (configList[i].id >= 7 && configList[i].id <= 9)
                {
                    button_3Config.Add(configList[i]);
                }
            }

            //固定拼团参团人数
            gBPerson.Add(button_1Config[0].GBPerson);
            // Each button needs at least one config, or indexing element 0 here throws
            // ArgumentOutOfRangeException.
            gBPerson.Add(button_2Config[0].GBPerson);
            gBPerson.Add(button_3Config[0].GBPerson);

            // Index 0 to 2 maps to buttons 1 to 3. The list holds the same list objects, not
            // copies.
            listButtonConfig.Add(button_1Config);
            listButtonConfig.Add(button_2Config);
            listButtonConfig.Add(button_3Config);
        }

        //获取按钮上的小红点状态
        public bool isShowRedDotByIndex(int index)
        {
            bool isShow = false;
            // Elements 1 and 2 are checked only after the participant threshold is met. For
            // example, with GBPerson 5, personCount 5, element 0 already got, payCount 100 and
            // element 1 needing 50 and not got, the result is true.
            if (personCount >= listButtonConfig[index][0].GBPerson)
            {
                if (!listButtonConfig[index][0].isGet)
                {
                    isShow = true;
                }

                if (payCount >= listButtonConfig[index][1].needYuanBao)
                {
                    if (!listButtonConfig[index][1].isGet)
                    {
                        isShow = true;
                    }
                }

                if (payCount >= listButtonConfig[index][2].needYuanBao)
                {
                    if (!listButtonConfig[index][2].isGet)
                    {
                        isShow = true;
                    }
                }
            }

            return isShow;
        }
    }
}
