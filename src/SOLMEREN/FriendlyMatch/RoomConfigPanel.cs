/*
 * Drives the create-room form for a friendly match. Start fills the duration, target-score and
 * player-count option buttons from the first config row, seeds FriendlyMatchModel with the first
 * option of each list, and wires every click handler. Each option click updates one model field,
 * and the prize-type and player-count choices also rebuild the prize rows through ResetRewardList.
 * On submit, IsRewardNumOk checks the visible prize inputs and builds RewardNum.
 * OnSumbitCreateRoom then packs RewardNum, the model values and RewardItemID into a create-room
 * request sent through FriendlyMatchController.
 */
using UnityEngine;
using GalveDor;

namespace SOLMEREN.FriendlyMatch
{
    public class RoomConfigPanel : MonoBehaviour
    {
        /// <summary>
        /// 关闭创建房间界面大按钮
        /// </summary>
        public GameObject BtnCloseRoomConfigPanel;
        /// <summary>
        /// 提交创建房间的大按钮
        /// </summary>
        public GameObject BtnSumbitCreateRoom;

        /// <summary>
        /// 奖品类型——黄金赛
        /// </summary>
        public GameObject BtnHuangJinSai;
        /// <summary>
        /// 奖品类型——白金赛
        /// </summary>
        public GameObject BtnBaiJinSai;

        /// <summary>
        /// 正式比赛时长列表
        /// </summary>
        public Transform PlayMinute;
        /// <summary>
        /// 胜利条件列表
        /// </summary>
        public Transform TargetScore;
        /// <summary>
        /// 参赛人数列表
        /// </summary>
        public Transform PlayerNum;

        /// <summary>
        /// 奖品列表
        /// </summary>
        public Transform RewardList;

        /// <summary>
        /// 最大的奖品数量(跟人数对应)
        /// </summary>
        const int maxRewardNum = 4;

        /// <summary>
        /// 当前奖励物品Id
        /// </summary>
        int RewardItemID = 306;

        /// <summary>
        /// 当前输出的奖品数量
        /// </summary>
        string RewardNum = string.Empty;

        /// <summary>
        /// The option handlers parse the button labels written here, so the label text set in this
        /// method is the format they read back.
        /// </summary>
        void Start()
        {
            // Registers this panel on the controller; OnCloseRoomConfigPanel clears that reference
            // again before destroying the panel.
            Singleton<FriendlyMatchController>.Instance.RoomConfigPanelInstance = this;
            // Only the first config row is used. Each of its three fields is a '|'-separated
            // option list, so a PlayMinute of "3|5|10" would give three duration options.
            SOLMEREN.Common.Cfg_YouYiSai cfg_YouYiSai = Singleton<SOLMEREN.Common.CfgData>.Instance.Cfg_YouYiSais[0];

            string[] playerNum_attr_list = cfg_YouYiSai.PlayerNum.Split('|');
            string[] playMinute_attr_list = cfg_YouYiSai.PlayMinute.Split('|');
            string[] targetScore_attr_list = cfg_YouYiSai.TargetScore.Split('|');

            // The model starts on the first option of each list, so a submit without touching a
            // list sends that first value; int.Parse throws if the entry is not a whole number.
            Singleton<FriendlyMatchModel>.Instance.PlayerNum = int.Parse(playerNum_attr_list[0]);
            Singleton<FriendlyMatchModel>.Instance.PlayMinute = int.Parse(playMinute_attr_list[0]);
            Singleton<FriendlyMatchModel>.Instance.TargetScore = int.Parse(targetScore_attr_list[0]);

            UIEventListener.Get(BtnCloseRoomConfigPanel).onClick = OnCloseRoomConfigPanel;
            UIEventListener.Get(BtnSumbitCreateRoom).onClick = OnSumbitCreateRoom;

            UIEventListener.Get(BtnHuangJinSai).onClick = OnHuangJinSaiSelected;
            UIEventListener.Get(BtnBaiJinSai).onClick = OnBaiJinSaiSelected;

            // Child i of each option list is labelled with entry i of the matching config list, so
            // a list needs at least as many config entries as it has children, or the index runs
            // past the array.
            int curIndex = 0;
            foreach (Transform eachBtn in PlayMinute)
            {
                UIEventListener.Get(eachBtn.gameObject).onClick = OnPlayMinuteSelected;
                // Both the normal and the selected-state labels get the text, with the minutes
                // suffix appended; OnPlayMinuteSelected strips that suffix again before parsing,
                // turning "5分钟" back into 5.
                TextAddFunc.SetText(eachBtn.Find("Num").GetComponent<UILabel>(), playMinute_attr_list[curIndex] + "分钟");
                TextAddFunc.SetText(eachBtn.Find("Selected/Num").GetComponent<UILabel>(), playMinute_attr_list[curIndex] + "分钟");
                curIndex++;
            }

            curIndex = 0;
            foreach (Transform eachBtn in TargetScore)
            {
                UIEventListener.Get(eachBtn.gameObject).onClick = OnTargetScoreSelected;
                TextAddFunc.SetText(eachBtn.Find("Num").GetComponent<UILabel>(), targetScore_attr_list[curIndex]);
                TextAddFunc.SetText(eachBtn.Find("Selected/Num").GetComponent<UILabel>(), targetScore_attr_list[curIndex]);
                curIndex++;
            }

            curIndex = 0;
            foreach (Transform eachBtn in PlayerNum)
            {
                UIEventListener.Get(eachBtn.gameObject).onClick = OnPlayerNumSelected;
                TextAddFunc.SetText(eachBtn.Find("Num").GetComponent<UILabel>(), playerNum_attr_list[curIndex]);
                TextAddFunc.SetText(eachBtn.Find("Selected/Num").GetComponent<UILabel>(), playerNum_attr_list[curIndex]);
                curIndex++;
            }
        }

        /// <summary>
        /// 关闭创建界面
        /// </summary>
        void OnCloseRoomConfigPanel(GameObject button)
        {
            // The controller's reference is cleared first so it no longer points at a panel that
            // is being destroyed.
            Singleton<FriendlyMatchController>.Instance.RoomConfigPanelInstance = null;
            Destroy(gameObject);
        }

        /// <summary>
        /// 提交创建房间
        /// </summary>
        void OnSumbitCreateRoom(GameObject button)
        {
            // Validation also rebuilds RewardNum, so it has to run before the request is built. On
            // failure a toast shows the error text looked up for that code, and nothing is sent.
            if (!IsRewardNumOk())
            {
                SOLMEREN.Common.View.MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(17001014), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
                return;
            }

            Msg.YouYiSaiCreateRoomReq oYouYiSaiCreateRoomReq = new Msg.YouYiSaiCreateRoomReq();
            oYouYiSaiCreateRoomReq.RewardItemID = RewardItemID;
            oYouYiSaiCreateRoomReq.PlayMinute = Singleton<FriendlyMatchModel>.Instance.PlayMinute;
            oYouYiSaiCreateRoomReq.TargetScore = Singleton<FriendlyMatchModel>.Instance.TargetScore;
            oYouYiSaiCreateRoomReq.PlayerNum = Singleton<FriendlyMatchModel>.Instance.PlayerNum;
            // RewardNum is built with a leading '|', e.g. "|5|3", so removing the first character
            // gives "5|3" for the request.
            oYouYiSaiCreateRoomReq.RewardNum = RewardNum.Remove(0, 1);
            Singleton<FriendlyMatchController>.Instance.Send_RoomCreateReq(oYouYiSaiCreateRoomReq);
        }

        /// <summary>
        /// 选中黄金赛
        /// </summary>
        void OnHuangJinSaiSelected(GameObject button)
        {
            // The item id also serves as the sprite name for every prize row shown by
            // ResetRewardList.
            RewardItemID = 306;
            BtnHuangJinSai.transform.Find("Selected").gameObject.SetActive(true);
            BtnBaiJinSai.transform.Find("Selected").gameObject.SetActive(false);
            // Changing the prize type resets the shown prize inputs to the placeholder, so amounts
            // typed earlier must be entered again.
            ResetRewardList();
        }

        /// <summary>
        /// 选中白金赛
        /// </summary>
        void OnBaiJinSaiSelected(GameObject button)
        {
            RewardItemID = 307;
            BtnHuangJinSai.transform.Find("Selected").gameObject.SetActive(false);
            BtnBaiJinSai.transform.Find("Selected").gameObject.SetActive(true);
            ResetRewardList();
        }

        /// <summary>
        /// 选中时长
        /// </summary>
        void OnPlayMinuteSelected(GameObject button)
        {
            // Every Selected marker in the list is cleared first, so only the clicked option stays
            // highlighted.
            foreach (Transform eachBtn in PlayMinute)
            {
                eachBtn.Find("Selected").gameObject.SetActive(false);
            }

            button.transform.Find("Selected").gameObject.SetActive(true);
            // The value is read back from the clicked button's label rather than from the config
            // array; the minutes suffix added in Start is removed so int.Parse gets just the
            // number.
            Singleton<FriendlyMatchModel>.Instance.PlayMinute = int.Parse(button.transform.Find("Num").GetComponent<UILabel>().text.Replace("分钟", string.Empty));
        }

        /// <summary>
        /// 选中目标分数
        /// </summary>
        void OnTargetScoreSelected(GameObject button)
        {
            foreach (Transform eachBtn in TargetScore)
            {
                eachBtn.Find("Selected").gameObject.SetActive(false);
            }

            button.transform.Find("Selected").gameObject.SetActive(true);
            // Target-score labels carry no suffix, so the text parses directly.
            Singleton<FriendlyMatchModel>.Instance.TargetScore = int.Parse(button.transform.Find("Num").GetComponent<UILabel>().text);
        }

        /// <summary>
        /// 选中人数
        /// </summary>
        void OnPlayerNumSelected(GameObject button)
        {
            foreach (Transform eachBtn in PlayerNum)
            {
                eachBtn.Find("Selected").gameObject.SetActive(false);
            }

            button.transform.Find("Selected").gameObject.SetActive(true);
            // The model is updated before ResetRewardList because that method reads PlayerNum to
            // decide how many prize rows to show.
            Singleton<FriendlyMatchModel>.Instance.PlayerNum = int.Parse(button.transform.Find("Num").GetComponent<UILabel>().text);
            //重置奖品列表
            ResetRewardList();
        }

        /// <summary>
        /// 重置奖品列表
        /// </summary>
        void ResetRewardList()
        {
            // Shows one prize row per participant. With PlayerNum 3 and four rows, rows 0 to 2 are
            // reset to the placeholder text and the current item sprite and shown, and row 3 is
            // hidden.
            int curIndex = 0;
            foreach (Transform eachReward in RewardList)
            {
                if (curIndex < Singleton<FriendlyMatchModel>.Instance.PlayerNum)
                {
                    eachReward.Find("Input").GetComponent<UIInput>().value = "输入数量";
                    eachReward.Find("Sprite").GetComponent<UISprite>().spriteName = RewardItemID.ToString();
                    eachReward.gameObject.SetActive(true);
                }
                else
                {
                    eachReward.gameObject.SetActive(false);
                }
                curIndex++;
            }
        }

        /// <summary>
        /// 判断奖品数量是否合法(有没有输入奖品数量)
        /// </summary>
        bool IsRewardNumOk()
        {
            //置空
            RewardNum = string.Empty;

            // Walks the prize rows in order and appends each valid amount to RewardNum. Reaching
            // the row at index PlayerNum means every needed row was valid. A blank, placeholder or
            // non-positive amount clears RewardNum and fails. Example: PlayerNum 2 with amounts 5
            // and 3 gives "|5|3" and returns true at row 2.
            bool result = false;
            int curIndex = 0;
            foreach (Transform eachReward in RewardList)
            {
                if (curIndex < Singleton<FriendlyMatchModel>.Instance.PlayerNum)
                {
                    // The input's label text is read, not the UIInput value; after ResetRewardList
                    // it holds the placeholder, which counts as not entered.
                    string rewardNum = eachReward.Find("Input/Label").GetComponent<UILabel>().text;
                    //没输入奖品数量
                    if (rewardNum.Equals(string.Empty) || rewardNum.Equals("输入数量"))
                    {
                        result = false;
                        RewardNum = string.Empty;
                        break;
                    }
                    //输入奖品数量小于或者等于0
                    int theRewardNum = int.Parse(rewardNum);
                    // int.Parse on the line above throws for text that is not a whole number, so
                    // only numeric input reaches this check.
                    if (theRewardNum <= 0)
                    {
                        result = false;
                        RewardNum = string.Empty;
                        break;
                    }
                    //拼接奖品数量
                    RewardNum += "|" + theRewardNum; 
                }
                else
                {
                    result = true;
                    break;
                }
                curIndex++;
            }

            //所有奖品数量都已输入
            if (curIndex == maxRewardNum)
            {
                // When PlayerNum is at least the row count, the early-success branch is never
                // taken. The method then succeeds only if the loop ran past every row and the
                // count equals maxRewardNum; for example, PlayerNum 4 with four valid amounts ends
                // with curIndex 4. A failing row breaks early, so curIndex stays lower and the
                // result stays false.
                result = true;
            }

            return result;
        }
    }
}
