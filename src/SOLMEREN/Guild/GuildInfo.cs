/*
 * Drives the guild info tab from GuildModel.Instance.guildInfoRep and turns its buttons into
 * GuildNet requests. SetInfoContent chooses the leader or the member layout by comparing
 * LeaderUserId with the player's id, then writes name, member count, Xuanyan and the apply limits
 * into labels. The two limit buttons toggle drop-down lists that are rebuilt from CannonMultiple
 * or CannonVip on each click. Choosing an entry sends its stored value to the server. Exit and
 * disband pass their requests to a MessageBox confirmation instead of sending them directly.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Set;
using SOLMEREN.UserInfo;
using Msg;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.Guild
{
    public class GuildInfo : BasePanel
    {

        public GameObject ContentInfoMember;
        public GameObject ContentInfoLeader;

        public UILabel ContentInfoGuildName;
        public UILabel ContentInfoLeaderNick;
        public UILabel ContentInfoGid;
        public UILabel ContentInfoMemberCount;
        public UILabel ContentInfoXuanYan;
        public UILabel ContentInfoLevel;

        public UIInput ContentInfoInputXuanYan;
        public GameObject ContentInfoBtnSubmitXuanYan;

        public UILabel ContentInfoApplySwitch;
        public UILabel ContentInfoCannonLimitSwitch;
        public UILabel ContentInfoVipLimitSwitch;

        public GameObject VipInputTitle;
        public GameObject VipInputLabel;
        public UILabel VIpLeaderLabel;

        public GameObject ContentInfoBtnApplySwitch;
        public GameObject ContentInfoBtnCannonLimitSwitch;
        public GameObject ContentInfoBtnCannonLimitSwitchMore;
        public GameObject ContentInfoBtnCannonLimitSwitchMoreItem;

        public GameObject ContentInfoBtnVipLimitSwitch;
        public GameObject ContentInfoBtnVipLimitSwitchMore;
        public GameObject ContentInfoBtnVipLimitSwitchMoreItem;

        public GameObject ContentInfoBtnExit;
        public GameObject ContentInfoBtnAllEnd;
        public GameObject ContentInfoBtnInvite;
        public GameObject ContentInfoBtnApplyList;
        public GameObject ContentInfoBtnGuildList;
        public GameObject ContentInfoBtnGuildList2;

        public GameObject BtnUpLevel;

        public GameObject BtnRule;

        //首倍数位300
        List<int> CannonMultiple = new List<int> { 300, 350, 400, 450, 500, 600, 700, 800, 900, 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 5500, 6000, 6500, 7000, 7500, 8000, 8500, 9000, 9500, 10000 };
        /// <summary>
        /// VIP thresholds offered in the VIP drop-down, 0 through 10, in display order.
        /// </summary>
        List<int> CannonVip = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

        /// <summary>
        /// Clones for the multiplier and VIP drop-downs. They are kept so each toggle can destroy
        /// the previous set before making new ones.
        /// </summary>
        private List<GameObject> cloneGameObjectMore = new List<GameObject>();
        private List<GameObject> cloneVipGameObjectMore = new List<GameObject>();
        void Start()
        {
            UIEventListener.Get(ContentInfoBtnApplySwitch).onClick += OnBtnApplySwitch;

            UIEventListener.Get(ContentInfoBtnCannonLimitSwitch).onClick = OnBtnCannonLimitSwitch;
            UIEventListener.Get(ContentInfoBtnVipLimitSwitch).onClick = OnBtnVipLimitSwitch;
            UIEventListener.Get(ContentInfoBtnExit).onClick = OnBtnExit;
            UIEventListener.Get(ContentInfoBtnAllEnd).onClick = OnBtnAllEnd;
            UIEventListener.Get(ContentInfoBtnInvite).onClick = OnBtnInvite;
            UIEventListener.Get(ContentInfoBtnApplyList).onClick = OnBtnApplyList;
            UIEventListener.Get(ContentInfoBtnGuildList).onClick = OnBtnGuildList;
            UIEventListener.Get(ContentInfoBtnGuildList2).onClick = OnBtnGuildList;
            UIEventListener.Get(ContentInfoBtnSubmitXuanYan).onClick = OnSubmitXuanYan;
            UIEventListener.Get(BtnUpLevel).onClick = OnUpLevel;

            UIEventListener.Get(BtnRule).onClick = OnRule;


            // The switch's starting state is taken from AllowApply once, at Start.
            // OnBtnApplySwitch later reads m_bon from this same component.
            ContentInfoBtnApplySwitch.GetComponent<ControlButtonOnOff>().initSwith(GuildModel.Instance.guildInfoRep.AllowApply);
        }

        public void SetInfoContent()
        {
            // The player whose id matches LeaderUserId gets the leader layout, and everyone else
            // gets the member layout. Within the leader layout, IsOpenVipCtl picks the editable
            // VIP input over the read-only VIpLeaderLabel.
            if (GuildModel.Instance.guildInfoRep.LeaderUserId == UserInfoModel.Instance.Id)
            {
                ContentInfoMember.SetActive(false);
                ContentInfoLeader.SetActive(true);
                bool canset = GuildModel.Instance.guildInfoRep.IsOpenVipCtl;
                VipInputLabel.SetActive(canset);
                this.VIpLeaderLabel.gameObject.SetActive(!canset);
            }
            else
            {
                ContentInfoMember.SetActive(true);
                ContentInfoLeader.SetActive(false);
            }

            // Both drop-downs are closed on every refresh, so a list left open is hidden once new
            // data is shown.
            this.ContentInfoBtnCannonLimitSwitchMore.SetActive(false);
            this.ContentInfoBtnVipLimitSwitchMore.SetActive(false);
            ContentInfoGuildName.text = GuildModel.Instance.guildInfoRep.GuildName;
            ContentInfoLeaderNick.text = GuildModel.Instance.guildInfoRep.LeaderNick;
            ContentInfoGid.text = GuildModel.Instance.guildInfoRep.GuildId.ToString();
            // Shown as current over max, so PlayerNum 12 and MaxPlayerNum 30 gives 12/30.
            ContentInfoMemberCount.text = GuildModel.Instance.guildInfoRep.PlayerNum + "/" + GuildModel.Instance.guildInfoRep.MaxPlayerNum;
            ContentInfoXuanYan.text = GuildModel.Instance.guildInfoRep.Xuanyan;
            ContentInfoLevel.text = GuildModel.Instance.guildInfoRep.GuildLevel.ToString();

            ContentInfoInputXuanYan.value = GuildModel.Instance.guildInfoRep.Xuanyan;
            ContentInfoApplySwitch.text = GuildModel.Instance.guildInfoRep.AllowApply == true ? YLanguage.Translate("打开") : YLanguage.Translate("关闭");
            ContentInfoCannonLimitSwitch.text = GuildModel.Instance.guildInfoRep.ApplyMul + YLanguage.Translate("倍");
            ContentInfoVipLimitSwitch.text = GuildModel.Instance.guildInfoRep.ApplyVip.ToString();

            VIpLeaderLabel.text = GuildModel.Instance.guildInfoRep.ApplyVip.ToString();

            // The Off child label on each limit button mirrors the current ApplyMul or ApplyVip
            // value.
            ContentInfoBtnCannonLimitSwitch.transform.Find("Off").GetComponent<UILabel>().text = GuildModel.Instance.guildInfoRep.ApplyMul.ToString();
            ContentInfoBtnVipLimitSwitch.transform.Find("Off").GetComponent<UILabel>().text = GuildModel.Instance.guildInfoRep.ApplyVip.ToString();

            // The Tips children on these two buttons follow the model flags HasNewApply and
            // CanUpLevel.
            ContentInfoBtnApplyList.transform.Find("Tips").gameObject.SetActive(GuildModel.Instance.HasNewApply);
            BtnUpLevel.transform.Find("Tips").gameObject.SetActive(GuildModel.Instance.CanUpLevel);
        }

        void OnBtnApplySwitch(GameObject go)
        {
            // Sends the opposite of the switch's current m_bon, so a switch that reads on sends
            // AllowApply false.
            bool allow = !go.GetComponent<ControlButtonOnOff>().m_bon;

            GuildAllowApplyUpdReq req = new GuildAllowApplyUpdReq();
            req.AllowApply = allow;
            GuildNet.Instance.Send_CMD_GUILD_ALLOWAPPLY_UPD_REQ(req);
        }

        void OnBtnCannonLimitSwitch(GameObject go)
        {
            // Toggles the list and aims the arrow tween at the new state. Opening turns the arrow
            // from -90 to 0 degrees about Z, and closing turns it from 0 to -90.
            this.ContentInfoBtnCannonLimitSwitchMore.SetActive(!this.ContentInfoBtnCannonLimitSwitchMore.activeSelf);

            this.ContentInfoBtnCannonLimitSwitch.transform.Find("Sprite/Sprite").GetComponent<TweenRotation>().from = this.ContentInfoBtnCannonLimitSwitchMore.activeSelf ? new Vector3(0, 0, -90) : Vector3.zero;
            this.ContentInfoBtnCannonLimitSwitch.transform.Find("Sprite/Sprite").GetComponent<TweenRotation>().to = this.ContentInfoBtnCannonLimitSwitchMore.activeSelf ? Vector3.zero : new Vector3(0, 0, -90);

            // ResetToBeginning before PlayForward restarts the tween from its new from value, even
            // if the last run had already finished.
            this.ContentInfoBtnCannonLimitSwitch.transform.Find("Sprite/Sprite").GetComponent<TweenRotation>().ResetToBeginning();
            this.ContentInfoBtnCannonLimitSwitch.transform.Find("Sprite/Sprite").GetComponent<TweenRotation>().PlayForward();
            // The list is rebuilt on both opening and closing. Earlier clones are destroyed first
            // so entries never double up.
            for (int i = 0; i < cloneGameObjectMore.Count; i++)
            {
                GameObject.Destroy(cloneGameObjectMore[i]);
            }
            cloneGameObjectMore.Clear();

            for (int i = 0; i < CannonMultiple.Count; i++)
            {
                GameObject go2 = GameObject.Instantiate(ContentInfoBtnCannonLimitSwitchMoreItem);
                go2.transform.parent = this.ContentInfoBtnCannonLimitSwitchMoreItem.transform.parent;
                go2.transform.localScale = Vector3.one;
                go2.transform.localEulerAngles = Vector3.zero;
                go2.SetActive(true);
                cloneGameObjectMore.Add(go2);
                // Each entry shows its multiplier with a fixed suffix. It also stores the raw int
                // that OnSelectCannonLimit reads back.
                go2.transform.Find("num").GetComponent<UILabel>().text = CannonMultiple[i] + "倍";
                GameObjectData.Get(go2).SetValue(CannonMultiple[i]);
                UIEventListener.Get(go2).onClick = OnSelectCannonLimit;
            }

            // The template is hidden so only the clones appear, and the grid is told to lay them
            // out again.
            ContentInfoBtnCannonLimitSwitchMoreItem.SetActive(false);
            this.ContentInfoBtnCannonLimitSwitchMoreItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

        void OnSelectCannonLimit(GameObject go)
        {
            // The value was stored as an int by OnBtnCannonLimitSwitch, so the unboxing cast
            // matches. Selecting does not close the list, which stays open until SetInfoContent
            // runs or the button is clicked again.
            int applyMul = (int)GameObjectData.Get(go).Data;

            GuildApplyMulUpdReq req = new GuildApplyMulUpdReq();
            req.ApplyMul = applyMul;
            GuildNet.Instance.Send_CMD_GUILD_APPLYMUL_UPD_REQ(req);
        }

        void OnBtnVipLimitSwitch(GameObject go)
        {
            // Uses the same toggle, arrow tween and rebuild as the multiplier list, but builds
            // from CannonVip, giving 11 entries labelled 0 to 10.
            this.ContentInfoBtnVipLimitSwitchMore.SetActive(!this.ContentInfoBtnVipLimitSwitchMore.activeSelf);
            this.ContentInfoBtnVipLimitSwitch.transform.Find("Sprite/Sprite").GetComponent<TweenRotation>().from = this.ContentInfoBtnVipLimitSwitchMore.activeSelf ? new Vector3(0, 0, -90) : Vector3.zero;
            this.ContentInfoBtnVipLimitSwitch.transform.Find("Sprite/Sprite").GetComponent<TweenRotation>().to = this.ContentInfoBtnVipLimitSwitchMore.activeSelf ? Vector3.zero : new Vector3(0, 0, -90);
            this.ContentInfoBtnVipLimitSwitch.transform.Find("Sprite/Sprite").GetComponent<TweenRotation>().ResetToBeginning();
            this.ContentInfoBtnVipLimitSwitch.transform.Find("Sprite/Sprite").GetComponent<TweenRotation>().PlayForward();
            for (int i = 0; i < cloneVipGameObjectMore.Count; i++)
            {
                GameObject.Destroy(cloneVipGameObjectMore[i]);
            }
            cloneVipGameObjectMore.Clear();

            for (int i = 0; i < CannonVip.Count; i++)
            {
                GameObject go2 = GameObject.Instantiate(ContentInfoBtnVipLimitSwitchMoreItem);
                go2.transform.parent = this.ContentInfoBtnVipLimitSwitchMoreItem.transform.parent;
                go2.transform.localScale = Vector3.one;
                go2.transform.localEulerAngles = Vector3.zero;
                go2.SetActive(true);
                cloneVipGameObjectMore.Add(go2);
                go2.transform.Find("num").GetComponent<UILabel>().text = CannonVip[i] + string.Empty;
                GameObjectData.Get(go2).SetValue(CannonVip[i]);
                UIEventListener.Get(go2).onClick = OnSelectVipLimit;
            }

            ContentInfoBtnVipLimitSwitchMoreItem.SetActive(false);
            this.ContentInfoBtnVipLimitSwitchMoreItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

        }

        void OnSelectVipLimit(GameObject go)
        {
            // Reads back the int that OnBtnVipLimitSwitch stored on the entry and sends it as
            // ApplyVip.
            int applyVip = (int)GameObjectData.Get(go).Data;

            GuildApplyVipUpdReq req = new GuildApplyVipUpdReq();
            req.ApplyVip = applyVip;
            GuildNet.Instance.Send_CMD_GUILD_APPLYVIP_UPD_REQ(req);
        }

        void OnBtnExit(GameObject go)
        {
            // The exit request is sent from the delegate handed to MessageBox.Show, so it goes out
            // only when the dialog invokes that delegate.
            MessageBox.Show("确定要退出公会么？", MessageBox.ButtonType.Back_Confirm, MessageBox.Skin.Normal, "取消", null, null, "取消", null, null, "退出", delegate (GameObject g2)
             {
                 GuildNet.Instance.Send_CMD_GUILD_EXIT_REQ();
             }, null);
        }

        void OnBtnAllEnd(GameObject go)
        {
            // Disbanding follows the same pattern: the request waits for the dialog to invoke the
            // delegate.
            MessageBox.Show("确定要解散公会么，解散后仓库中道具会自动销毁，请三思而后行！", MessageBox.ButtonType.Back_Confirm, MessageBox.Skin.Normal, "取消", null, null, "取消", null, null, "解散", delegate (GameObject g2)
            {
                GuildNet.Instance.Send_CMD_GUILD_ALL_END_REQ();
            }, null);
        }
        public static void updateRedPoint()
        {

        }

        void OnRule(GameObject go)
        {
            GuildRule.Show(RuleType.guild);
        }
        void OnUpLevel(GameObject go)
        {
            BtnUpLevel.transform.Find("Tips").gameObject.SetActive(GuildModel.Instance.CanUpLevel);
            // CanUpLevel is cleared before the request, so the next SetInfoContent leaves the Tips
            // dot off unless the model sets the flag again.
            GuildModel.Instance.CanUpLevel = false;
            GuildNet.Instance.Send_GuildUpdLevelInfoReq();
        }

        void OnSubmitXuanYan(GameObject go)
        {
            GuildXuanyanUpdReq req = new GuildXuanyanUpdReq();
            // Sends whatever is in the input field, which SetInfoContent pre-fills with the
            // current Xuanyan.
            req.Xuanyan = this.ContentInfoInputXuanYan.value;
            GuildNet.Instance.Send_CMD_GUILD_XUANYAN_UPD_REQ(req);
        }

        void OnBtnApplyList(GameObject go)
        {
            GuildNet.Instance.Send_CMD_GUILD_APPLYLIST_REQ();
        }

        void OnBtnGuildList(GameObject go)
        {
            // Both guild-list buttons share this handler and send the same argument, 2.
            GuildNet.Instance.Send_CMD_GUILD_RANK_REQ(2);
        }

        void OnBtnInvite(GameObject go)
        {
            GuildInvitedPlayerPanel.Show();
        }
    }
}
