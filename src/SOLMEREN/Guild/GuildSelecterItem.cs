/*
 * One row of the guild list. UpItemData stores the rank entry, the parent panel and the row index,
 * then fills the labels. It works out whether the player may apply and arranges the row for the
 * parent's current tab: an application column for type 2, and rank medals or numbers for type 1.
 * Clicking the row asks the parent to show its details. The join button sends an application only
 * when the computed state allows it.
 */
using UnityEngine;

namespace SOLMEREN.Guild
{
    public class GuildSelecterItem : MonoBehaviour
    {

        public UISprite LevelIcon;
        public UILabel GuildNick;
        public UILabel GuildId;
        public UILabel GuildPlayerNum;
        public UILabel VipMax;
        public UILabel PaoBeiMax;
        public UISprite SelectState;
        public GameObject InfoWidget;
        public GameObject ApplyWidget;
        public UISprite RankMark;
        public UILabel RankNum;

        public UISprite JoinBtn;
        public UISprite UnJoinBtn;
        public UILabel UnJoinBtnLabel;
        GuildSelecterPanel parentPanel;
        Msg.GuildRankInfo rankInfoData;
        int dataCid;
        /// <summary>
        /// 0 means the player may apply; 1 to 5 are the blocking cases set by UpJoinState.
        /// </summary>
        int joinState = 0;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(gameObject).onClick = ShowGuildInfo;
            UIEventListener.Get(JoinBtn.gameObject).onClick = OnJoinGuild;
        }

        void UpJoinState()
        {
            string text = string.Empty;
            // The checks run in a fixed order and the first match wins: the player already has a
            // guild, applications are closed, the guild is full, the cannon multiple is too low,
            // or the VIP level is too low.
            if (GuildModel.Instance.guildInfoRep.GuildId > 0)
            {
                joinState = 1;
                text = "加入";
            }
            else if (!rankInfoData.AllowApply)
            {
                joinState = 2;
                text = "关闭加入";
            }
            else if (rankInfoData.MaxPlayerNum <= rankInfoData.PlayerNum)
            {
                joinState = 3;
                text = "人数已满";
            }
            else if (rankInfoData.ApplyMul > SOLMEREN.UserInfo.UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple)
            {
                joinState = 4;
                text = "炮倍不足";
            }
            else if (rankInfoData.ApplyVip > SOLMEREN.UserInfo.UserInfoModel.Instance.UserInfo.Vip)
            {
                joinState = 5;
                text = "等级不足";
            }
            else
            {
                joinState = 0;
            }
            JoinBtn.gameObject.SetActive(joinState == 0);
            UnJoinBtn.gameObject.SetActive(joinState != 0);
            UnJoinBtnLabel.text = text;
        }

        public void UpItemData(Msg.GuildRankInfo data, GuildSelecterPanel pPanel, int cid)
        {
            rankInfoData = data;
            parentPanel = pPanel;
            dataCid = cid;
            // Only the first row starts highlighted.
            UpSeelctState(dataCid == 0);
            LevelIcon.spriteName = "icon_gh_gognhuidengji" + data.GuildLevel;
            GuildNick.text = data.GuildName;
            GuildId.text = data.GuildId.ToString();
            GuildPlayerNum.text = data.PlayerNum + "/" + data.MaxPlayerNum;
            VipMax.text = data.ApplyVip.ToString();
            PaoBeiMax.text = data.ApplyMul.ToString();
            UpJoinState();
            if (parentPanel.nowSelectType == 2)
            {
                // Type 2 moves the info left, shows the application column and hides the rank
                // marks.
                InfoWidget.transform.localPosition = new Vector3(-250, 0, 0);
                GuildPlayerNum.transform.localPosition = new Vector3(210, 4, 0);
                ApplyWidget.SetActive(true);
                RankMark.gameObject.SetActive(false);
                RankNum.text = string.Empty;
            }
            else if (parentPanel.nowSelectType == 1)
            {
                InfoWidget.transform.localPosition = new Vector3(-90, 0, 0);
                GuildPlayerNum.transform.localPosition = new Vector3(280, 4, 0);
                ApplyWidget.SetActive(false);
                // The first three rows get medal sprites image_rank_1 to image_rank_3. Later rows
                // show their 1-based rank, so cid 4 shows "5".
                if (cid < 3)
                {
                    RankMark.spriteName = "image_rank_" + ( cid + 1 );
                    RankMark.gameObject.SetActive(true);
                    RankNum.text = string.Empty;
                } 
                else
                {
                    RankMark.gameObject.SetActive(false);
                    RankNum.text = ( cid + 1 ).ToString();
                    RankNum.gameObject.SetActive(true);
                }
            }
        }

        public void UpSeelctState(bool show)
        {
            SelectState.gameObject.SetActive(show);
        }

        private void ShowGuildInfo(GameObject obj)
        {
            parentPanel.OnShowGiuldInfo(dataCid, rankInfoData);
        }
        private void OnJoinGuild(GameObject obj)
        {
            // Sends only in state 0, the state in which UpJoinState shows this button.
            if (joinState == 0)
            {
                Msg.GuildApplyReq data = new Msg.GuildApplyReq();
                data.GuildId = rankInfoData.GuildId;
                GuildNet.Instance.Send_CMD_GUILD_APPLY_REQ(data);
            }
         }

    }
}
