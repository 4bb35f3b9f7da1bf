/*
 * Runs the client side of the world boss event. WorldBossNet passes each server reply to one of
 * its methods, and these update shared state (mIsHasBoss, timeRemaining, totalTime, IsHunDun,
 * rank) and drive the effects. A notify reply fades the background toward the boss scene. A come
 * reply shows the reward label and title, creates the model and portal after 3 seconds, and 3.2
 * seconds later starts the health bar, shield, repeating speech and movement. HP and hit replies
 * update the bar, the gold and the coin effects. A leave reply stops the speech and, by its type,
 * removes the boss and may restore the background.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DevelopEngine;
using SOLMEREN.GameBuyu;
using SOLMEREN.Common;
using LitJson;
using System;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.GameBuyu.Model;

namespace SOLMEREN.WorldBoss
{
    /// <summary>
    /// 世界Boss
    /// </summary>
    public class WorldBossController : MonoSingleton<WorldBossController>
    {
        /// <summary>
        /// 任鱼王后模型
        /// </summary>
        public GameObject mRenYuMoXing;
        /// <summary>
        /// 是否有Boss
        /// </summary>
        public static bool mIsHasBoss = false;

        /// <summary>
        /// References from the last push of each panel; the Set…UI helpers skip the update while
        /// these are null.
        /// </summary>
        WorldBossPanel worldBossPanel;
        WorldBossRankPanel worldBossRankPanel;
        GameObject go;

        /// <summary>
        /// boss离开剩余时间(秒)
        /// </summary>
        public long timeRemaining;
        public long totalTime;
        /// <summary>
        /// Final ranking entries, which GetWorldBossFinal only ever appends to.
        /// </summary>
        public List<Msg.WorldBossRankInfo> rank = new List<Msg.WorldBossRankInfo>();
        /// <summary>
        /// True while the shield is shown. WorldBossCome sets it from CurHP, and PoDunBack clears
        /// it.
        /// </summary>
        public bool IsHunDun = true;
        /// <summary>
        /// Interval in seconds that BossShow passes to InvokeRepeating; ShowBossSpeech sets it
        /// again to 40–60.
        /// </summary>
        int second = 40;

        /// <summary>
        /// 有世界Boss世界广播
        /// </summary>
        /// <param name="data"></param>
        public void WorldBossComeNotify(Msg.WorldBossComeNotifyRep data)
        {
            // IsHasBoss arrives as an integer, and only 1 counts as a boss being present.
            mIsHasBoss = (data.IsHasBoss == 1);
            totalTime = data.TTLForIn;
            YLog.Log("世界Boss即将到来!");
            WorldBossTitle.Show(data);
            SetBackground();
        }

        /// <summary>
        /// boss到来
        /// </summary>
        /// <param name="data"></param>
        public void WorldBossCome(Msg.WorldBossComeRep data)
        {
            YLog.Log("世界Boss到来!");
            timeRemaining = data.Seconds;
            mIsHasBoss = true;            
            ShowRenYuWangHouPanel(data.RewardRate);           
            // CurHP of 0 or below starts with IsHunDun false; any positive value sets it true.
            if(data.CurHP <= 0)
            {
                IsHunDun = false;
            }
            else
            {
                IsHunDun = true;
            }
            WorldBossTitle.Show(data);
            // BossShow runs 3 seconds later with the same reply, after the title has been shown.
            GlobalTaskQueue.AddTask(() =>
            {
                BossShow(data);
            }, 3.0f);
        }

        /// <summary>
        /// Boss展示
        /// </summary>
        public void BossShow(Msg.WorldBossComeRep data)
        {
            RenYuHuangHou.Create();
            // The shield child is hidden during the entrance and turned on again after the delay
            // only if CurHP is above 0.
            var go = Global.FindChild(mRenYuMoXing.transform, "Renyuwanghou-Dun");
            go.SetActive(false);
            ShowChuanSongMen();
            mRenYuMoXing.GetComponent<TweenScale>().PlayForward();
            mRenYuMoXing.GetComponent<TweenScale>().ResetToBeginning();
            GlobalTaskQueue.AddTask(() =>
            {
                // The delayed step runs only if the model still exists and mIsHasBoss is still
                // true. A leave reply within the 3.2 seconds (except type 4) clears mIsHasBoss and
                // cancels the step.
                if (mRenYuMoXing != null && mIsHasBoss)
                {
                    ShowXueTiao(data.TotalHP, data.CurHP);
                    if (data.CurHP > 0)
                    {
                        go.SetActive(true);
                    }      
                    // Speech starts at once and repeats at the value of second read here, which is
                    // 40 on the first appearance.
                    InvokeRepeating("ShowBossSpeech", 0.0f, (float)second);
                    mRenYuMoXing.GetComponent<RenYuHuangHou>().Move();
                }
            }, 3.2f);
        }

        /// <summary>
        /// 传送门展示
        /// </summary>
        public void ShowChuanSongMen()
        {
            var prefab = ResManager.Load(ResPrefabEnum.ChuanSongMenPanel);
            var go = UnityEngine.Object.Instantiate(prefab);
            go.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
            // The portal is placed at z 600 under the UI root and destroyed 3 seconds later if it
            // still exists.
            go.transform.localPosition = new Vector3(0, 0, 600);
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            YLog.Log("显示传送门    " + go.name);
            GlobalTaskQueue.AddTask(() =>
            {
                if (go != null)
                {
                    Destroy(go);
                }
            }, 3.0f);
        }

        /// <summary>
        /// boss信息界面
        /// </summary>
        public void BossInfoShow()
        {
            // The panel is pushed first so SetBossInfoUI has a reference; if the cast result is
            // null, the info step is skipped.
            worldBossPanel = (WorldBossPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.WorldBossPanel, true, false);
            SetBossInfoUI();
        }

        void SetBossInfoUI()
        {
            if (worldBossPanel != null)
            {
                worldBossPanel.SetInfo();
            }
        }

        /// <summary>
        /// boss排行榜界面
        /// </summary>
        public void BossRankShow(List<Msg.WorldBossRankInfo> rankInfo, int type)
        {
            // Type is passed through to the rank panel unchanged; WorldBossNet uses 1 for the
            // last-rank reply.
            worldBossRankPanel = (WorldBossRankPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.WorldBossRankPanel, true, true);
            SetBossRankUI(rankInfo, type);
        }
        void SetBossRankUI(List<Msg.WorldBossRankInfo> rankInfo, int type)
        {
            if (worldBossRankPanel != null)
            {
                worldBossRankPanel.SetInfo(rankInfo, type);
            }
        }

        /// <summary>
        /// 动效
        /// </summary>
        void SetBackground()
        {
            // Every child of backgroundParent fades from alpha 1 to 0 over 3 seconds.
            // WordBossbackground is found as one of those children, so it is activated, given a
            // start color and given a second tween from 0 to 1 over the same 3 seconds.
            HuanTuQiPaoPanel.Show();
            var parent = GameObject.Find("backgroundParent");
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                TweenUtil.TweenAlpha(parent.transform.GetChild(i).gameObject, 1f, 0f, 3.0f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
            }
            var go = parent.transform.Find("WordBossbackground").gameObject;
            go.SetActive(true);
            go.GetComponent<UITexture>().color = ColorUtil.GetColorByString("FFFFFF01");
            TweenUtil.TweenAlpha(go, 0f, 1f, 3.0f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
        }

        public void StopBoss()
        {
            // Cancels the repeating speech started in BossShow; WorldBossLeave calls this for
            // every leave type.
            CancelInvoke("ShowBossSpeech");
        }

        /// <summary>
        /// Boss离开2-Boss逃跑
        /// </summary>
        public void WorldBossLeave(Msg.ReportWorldBossLeave data)
        {
            YLog.Error(" =============世界Boss离场====================   " + System.DateTime.Now + "     " + data.Type);
            // Every leave type posts BossLaixiEnd and stops the speech. Type 4 keeps mIsHasBoss
            // and shows no title.
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.BossLaixiEnd);      
            StopBoss();
            if(data.Type != 4)
            {
                WorldBossTitle.Show(data);
                mIsHasBoss = false;            
            }

            // Type 5 plays Dead on the model. Types other than 4 and 5 play XiaoShi with the type
            // number. Type 4 leaves the model untouched. All of these branches need mRenYuMoXing
            // to be set.
            if (data.Type == 5)  //启动场景删除boss
            {
                mRenYuMoXing.GetComponent<RenYuHuangHou>().Dead();
            }            
            else if (data.Type != 4) //死亡不执行跑
            {
                YLog.Log("快点跑++++++++++++++++++++++++++++++++++    " + (int)data.Type);
                mRenYuMoXing.GetComponent<RenYuHuangHou>().XiaoShi((int)data.Type);
            }

            // When a bar exists, type 4 drops it to 0 and keeps it open; every other type closes
            // it.
            if(XueTiaoPanel.GetOne() != null)
            {
                if (data.Type == 4)
                {
                    XueTiaoPanel.GetOne().SetXueTiaoNum(0);
                }
                else
                {
                    XueTiaoPanel.GetOne().Close();
                }
            }
            
            // Type 3 fades all background children out and brings the normal Background back in,
            // using the same steps SetBackground uses for the boss background.
            if(data.Type == 3)
            {
                // 结算要切换回之前的背景
                HuanTuQiPaoPanel.Show();
                var parent = GameObject.Find("backgroundParent");                
                for (int i = 0; i < parent.transform.childCount; i++)
                {
                    TweenUtil.TweenAlpha(parent.transform.GetChild(i).gameObject, 1f, 0f, 3.0f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                }
                var go = parent.transform.Find("Background").gameObject;
                go.SetActive(true);
                go.GetComponent<UITexture>().color = ColorUtil.GetColorByString("FFFFFF01");
                TweenUtil.TweenAlpha(go, 0f, 1f, 3.0f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
            }
        }

        /// <summary>
        /// 获取世界Boss结算信息，展示boss排行榜
        /// </summary>
        /// <param name="data"></param>
        public void GetWorldBossFinal(Msg.ReportWorldBossFinalCount data)
        {
            // Tag 1 appends the reply's entries to rank; any other tag shows a toast with the
            // error text for MsgID and MsgParam.
            if(data.Tag == 1)
            {
                foreach (var item in data.LstWorldBossRankInfo)
                {
                    rank.Add(item);
                }                               
            }
            else
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg((int)data.MsgID, data.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
        /// 设置魔星
        /// </summary>
        /// <param name="go"></param>
        public void SetMoXing(GameObject go)
        {
            // Sets the boss model that BossShow, WorldBossLeave, PoDunBack, PoDunReward and
            // ShowDiaoXue act on.
            mRenYuMoXing = go;
        }

        /// <summary>
        /// 血条初始化
        /// </summary>
        /// <param name="totalHP"></param>
        public void ShowXueTiao(long totalHP, long curHP)
        {
            XueTiaoPanel.Show(totalHP, curHP);
        }

        /// <summary>
        /// 设置血条数值
        /// </summary>
        public void SetXueTiaoNum(Msg.ReportWorldBossHP num)
        {
            // HP updates are dropped while no health bar exists.
            if (XueTiaoPanel.GetOne() != null)
            {
                XueTiaoPanel.GetOne().SetXueTiaoNum(num.CurHP);
            }
        }

        /// <summary>
        /// 世界Boss结束
        /// </summary>
        /// <param name="type">结束类型1，渡劫成功，2.boss被击杀，3.boss逃跑</param>
        public void ShowWorldBossLeave(int type)
        {
            WorldBossLeavePanel.Show(type);
        }

        /// <summary>
        /// 转饭乐
        /// </summary>
        public void ShowZhuanFanLe(long num)
        {
            ZhuanFanLePanel.Show(num);
        }

        /// <summary>
        /// 显示王者标签
        /// </summary>
        public void ShowRenYuWangHouPanel(long num)
        {
            RenYuWangHouPanel.Show(num);
        }

        /// <summary>
        /// boss说话
        /// </summary>
        void ShowBossSpeech()
        {
            // Does nothing once mIsHasBoss is false, but the repeating call keeps running until
            // StopBoss cancels it.
            if(mIsHasBoss)
            {
                var ra = new System.Random();
                // Next has an exclusive upper bound, so second becomes 40 to 60 and num becomes 0
                // to 8.
                second = ra.Next(40, 61);
                var num = ra.Next(0, 9);
                WordBossSpeechPanel.Show(num);
            }
        }
        /// <summary>
        /// 破盾返回
        /// </summary>
        public void PoDunBack()
        {
            // Unity's object check means nothing happens if the model was never set or has been
            // destroyed. Otherwise the shield is hidden and Puosui is shown for 3 seconds.
            if (mRenYuMoXing)
            {
                IsHunDun = false;
                Global.FindChild(mRenYuMoXing.transform, "Renyuwanghou-Dun").SetActive(false);
                Global.FindChild(mRenYuMoXing.transform, "Puosui").SetActive(true);
                GlobalTaskQueue.AddTask(() =>
                {
                    Global.FindChild(mRenYuMoXing.transform, "Puosui").SetActive(false);
                }, 3f);
            }
        }
        /// <summary>
        /// 破盾奖励
        /// </summary>
        /// <param name="data"></param>
        public void PoDunReward(Msg.ReportWorldBossHitHP data)
        {
            // Only the local player's cannon has its gold set. The damage effect, coin animation
            // and coins flying to the hitting user's cannon run for every report.
            if (data.UserID == User.Role.Id)
            {
                Cannon.GetRolePao().SetGainCoin(data.CurGold);
            }
            ShowDiaoXue();
            CoinAnimation.GetOne(mRenYuMoXing.transform.localPosition, data.CurGold, true);
            CoinManager.showCoin(mRenYuMoXing.transform.localPosition, Cannon.GetUserPao((uint)data.UserID).GetCoinPositon(), 4, CoinType.JinBi, true);
        }
        /// <summary>
        /// 任鱼王后掉血爆炸特效
        /// </summary>
        public void ShowDiaoXue()
        {
            if (mRenYuMoXing)
            {
                var prefab = ResManager.Load(ResPrefabEnum.Diaoxue);
                var go = UnityEngine.Object.Instantiate(prefab);
                // The effect goes under the model's DiaoXuePrent child with zeroed local position
                // and rotation and unit scale.
                go.transform.parent = mRenYuMoXing.transform.Find("DiaoXuePrent");
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
            }
            
        }
    }
}
