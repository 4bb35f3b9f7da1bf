/*
 * In-match ranking sidebar for a friendly match. Start sets HallController.needShowPanel to
 * FriendlyMatch, clears the game-end flag, publishes itself as the static Instance and runs the
 * toggle once. When the loading panel closes, SetUserRank ranks every entry in UserData.UserMap.
 * Rows are cloned from the Item template, tagged with user ids through FriendyMatchRankItem, and
 * reused on later calls. The toggle button moves Left between x = 0 and x = 360 and shows BgObj
 * while Left is at 360.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GalveDor;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Lib;
using SOLMEREN.GameBuyu;
using SOLMEREN;

namespace SOLMEREN.FriendlyMatch
{
    public class FriendyMatchRankPanel : MonoBehaviour
    {
        // Use this for initialization

        public GameObject Btn_Toggle;
        public GameObject Left;
        public GameObject Btn_Setting;
        public GameObject Btu_GuiZe;
        public GameObject GuiZe;
        public UILabel mTargetScore;
        public UIGrid MGrid;

        public GameObject Item;
        /// <summary>
        /// True when the next toggle click moves Left to x = 360. It flips after every click.
        /// </summary>
        private bool IsToRight;

        public static FriendyMatchRankPanel Instance;
        public GameObject BgObj;

        static ArrayHelperUtil.SelectHandler<FriendyMatchRank, int> aoh;
        /// <summary>
        /// Row objects, created once per new user id and rebound in rank order on every refresh.
        /// </summary>
        List<GameObject> iteList = new List<GameObject>();
        List<FriendyMatchRank> RankList = new List<FriendyMatchRank>();

        void Start()
        {
            HallController.needShowPanel = ShowPanel.FriendlyMatch;
            FriendlyMatchModel.Instance.isGameEnd = false;
            Instance = this;
            this.IsToRight = true;
            UIEventListener.Get(Btn_Toggle).onClick = OnclickBtn_Toggle;
            UIEventListener.Get(Btn_Setting).onClick = OnclickBtn_Setting;
            mTargetScore.text = FriendlyMatchModel.Instance.TargetScore.ToString();
            UIEventListener.Get(Btu_GuiZe).onClick = this.ShowGuiZe;
            // This call runs with IsToRight true, so the panel starts with Left at x = 360 and
            // BgObj shown, and the first click moves Left back.
            this.OnclickBtn_Toggle(null);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.LoadingPanelClose, SetStartUserRank);
        }

        void OnDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.LoadingPanelClose, SetStartUserRank);
        }

        void SetStartUserRank(object o)
        {
            SetUserRank();
        }

        public void ShowGuiZe(GameObject btu)
        {
            this.GuiZe.SetActive(true);
        }

        //设置个人排行
        public void SetUserRank()
        {
            this.RankList.Clear();
            foreach (KeyValuePair<uint, User> kvp in UserData.UserMap)
            {
                FriendyMatchRank firendyRank = new FriendyMatchRank();
                firendyRank.UserId = kvp.Key;
                firendyRank.Name = kvp.Value.NickName;
                firendyRank.Score = (int)kvp.Value.UserScore;
                this.RankList.Add(firendyRank);
            }
            //显示时按照积分排序
            ArrayHelperUtil.OrderBy5<FriendyMatchRank, int>(RankList, t => t.Score);
            // Rank numbers are assigned by position after the sort and this Reverse, starting at
            // 1.
            this.RankList.Reverse();

            for (int i = 0; i < RankList.Count; i++)
            {
                // The entry is copied, given its Rank and stored back. Storing it back keeps the
                // rank if FriendyMatchRank is a value type.
                FriendyMatchRank data = RankList[i];
                data.Rank = i + 1;
                RankList[i] = data;
                // A new row is made only for an id that no row holds yet, and rows added earlier
                // in this loop count too. Each user therefore matches a distinct row, so there are
                // never fewer rows than users.
                if (!this.ContainsGameObject(RankList[i].UserId))
                {
                    GameObject obj = GameObject.Instantiate<GameObject>(this.Item);
                    obj.transform.parent = this.Item.transform.parent;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localEulerAngles = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    obj.GetComponent<FriendyMatchRankItem>().SetData(RankList[i]);
                    obj.SetActive(true);
                    this.iteList.Add(obj);
                }
            }

            for (int i = 0; i < iteList.Count; ++i)
            {
                // Rows are rebound by position, not by user: row i shows the i-th ranked user.
                // Rows beyond the user count are hidden but keep their old id.
                iteList[i].SetActive(i < RankList.Count);
                if (i < RankList.Count)
                    iteList[i].GetComponent<FriendyMatchRankItem>().SetData(RankList[i]);
            }
            MGrid.repositionNow = true;
        }

        bool ContainsGameObject(uint id)
        {
            for (int i = 0; i < iteList.Count; i++)
            {
                // The stored id is read back as text, parsed as an int and cast to uint for the
                // comparison.
                if ((uint)(int.Parse(GameObjectData.Get(iteList[i]).Data.ToString())) == id)
                {
                    return true;
                }
            }
            return false;
        }


        private void OnclickBtn_Toggle(GameObject go)
        {
            if (IsToRight)
            {
                this.BgObj.SetActive(true);
                // BgObj appears at once on the way out but is hidden only after the return move
                // finishes.
                TweenUtil.TweenMove(this.Left, Vector3.zero, new Vector3(360f, 0f, 0f), 0.3f);
                this.Btn_Toggle.GetComponent<UISprite>().spriteName = "anxiaanniu-dizuoyoula";
                ShowOthers(false);
            }
            else
            {
                // The return move to x = 0 eases in and out, and OnTweenComplete hides BgObj when
                // it ends.
                TweenUtil.TweenMove(Left, new Vector3(360f, 0f, 0f), Vector3.zero, 0.3f, 0f, UITweener.Style.Once,  UITweener.Method.EaseInOut , this.OnTweenComplete);
                Btn_Toggle.GetComponent<UISprite>().spriteName = "anniu-dizuoyoula";
                ShowOthers(true);
            }
            IsToRight = !IsToRight;
        }
        private void OnTweenComplete()
        {
            this.BgObj.SetActive(false);
        }
        private void OnclickBtn_Setting(GameObject go)
        {
            UIManager.GetInstance.PushPanel(UIPanelTypeEnum.SetPanel, true);
        }

        void ShowOthers(bool isShow = false)
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
