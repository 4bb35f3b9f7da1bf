/*
 * Singleton holding lobby state: red-dot flags per lobby button, two countdown values, and saved
 * colors for greying out and restoring UI trees. The constructor binds one handler per red-dot
 * event on MessageCenter, and each handler turns the payload into a bool, stores it in
 * RedShowStatus and pushes it to LobbyController's FunctionMenu when one exists. The countdowns
 * are DOTween tweens that run a field down to zero, ping LobbyController on every update and
 * reload the field from another model at the end. Scene checks compare the user's VIP, cannon
 * multiple and gold against a scene config.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SOLMEREN.Lobby;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.UserInfo;
using SOLMEREN.FirstBuyRecharge;

namespace SOLMEREN.Lobby
{
    /// <summary>
    /// 大厅数据层
    /// </summary>
    public class LobbyModel : Singleton<LobbyModel>
    {
        /// <summary>
        /// Last red-dot value received per button. Each handler writes it even when no FunctionMenu
        /// exists, and ClearRedShow empties it.
        /// </summary>
        public Dictionary<Btns, bool> RedShowStatus = new Dictionary<Btns, bool>();

        /// <summary>
        /// 首冲结束时间
        /// </summary>
        public long FirstBuyRechargeTime;

        /// <summary>
        /// 幸运礼包结束时间
        /// </summary>
        public long LuckyBagRemainTime;

        /// <summary>
        /// Tween counting FirstBuyRechargeTime down to zero; each SetFirstBuyRechargeTime call
        /// replaces it.
        /// </summary>
        private Tweener FirstBuyRechargedt;

        /// <summary>
        /// Tween counting LuckyBagRemainTime down to zero; each SetLuckyBagRemainTime call replaces
        /// it.
        /// </summary>
        private Tweener LuckyBagRemaindt;

        /// <summary>
        /// Each event type is bound to one handler. Every payload is unboxed as int, where 1 means
        /// show, except TouZi's, which is unboxed as bool, so publishing a different boxed type
        /// makes that handler throw InvalidCastException.
        /// </summary>
        public LobbyModel()
        {
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.TomorrowRedDotStatusChange, TomorrowchangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.SevenRedDotStatusChange, SevenchangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.FirstChargeBackRedDotStatusChange, FirstChargeBackchangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.FirstChargeGiftRedDotStatusChange, FirstChargeGiftchangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.DailyLibaoRedDotStatusChange, DailyLibaochangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.PlayGiftRedDotStatusChange, PlayGiftchangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.LuckyBagRedDotStatusChange, LuckyBagchangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.ActivityRedDotStatusChange, ActivitychangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.ChatRedDotStatusChange, ChatchangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.MonthCardRedDotStatusChange, MonthCardchangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.MailRedDotStatusChange, MailchangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.TaskRedDotStatusChange, TaskchangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.BagRedDotStatusChange, BagchangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.FriendRedDotStatusChange, FriendchangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.GuildRedDotStatusChange, GuildchangRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.ShakeRedDotStatusChange, YaoYiYaoChangeRedStatus);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.SignInRedDotStatusChange, SignInRedDotStatusChange);
			MessageCenter.Instance.AddEventListener(eGameLogicEventType.TouZiRedDotStatusChange, TouZiRedDotStatusChange);

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.ContinuitySevenRedDotStatusChange, ContinuitySevenRedDotStatusChange);

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.WeekCardRedDotStatusChange, WeekCardchangRedStatus);
        }

        /// <summary>
        /// Original colors keyed by the UISprite, UILabel or SkeletonAnimation they came from. The
        /// grey and reset helpers only touch components that have an entry here, and nothing in
        /// this class removes entries.
        /// </summary>
        private Dictionary<UnityEngine.Object, Color> SourceColor = new Dictionary<UnityEngine.Object, Color>();

        #region 倒计时

        public void SetFirstBuyRechargeTime()
        {
            // Stops the running countdown first so two tweens never write FirstBuyRechargeTime at
            // the same time.
            FirstBuyRechargedt.Kill();
            FirstBuyRechargedt = null;
            // The current value doubles as the tween length in seconds, so with the linear ease
            // the field drops by about one per second: 90 reaches 0 after 90 seconds and is about
            // 45 at the halfway point.
            long duration = FirstBuyRechargeTime;
            // Always true after the reset above, so every call builds a fresh tween.
            if (FirstBuyRechargedt == null)
            {
                FirstBuyRechargedt = DOTween.To(() => FirstBuyRechargeTime, x => FirstBuyRechargeTime = x, 0, duration).SetEase(Ease.Linear);
                FirstBuyRechargedt.OnUpdate(() =>
                {
                    // The long is truncated to int. The callee does not use the argument; it only
                    // asks LobbyController to refresh.
                    UpdateFirstBuyRechargeTime((int)FirstBuyRechargeTime);
                });
                // At zero the field is reloaded from FirstBuyRechargeModel, but no new tween
                // starts, so counting resumes only when SetFirstBuyRechargeTime is called again.
                FirstBuyRechargedt.onComplete = GetFirstBuyRechargeTime;
            }
        }

        public void GetFirstBuyRechargeTime()
        {
            // Copies the remaining seconds from the first-buy model. It does not start a countdown
            // by itself.
            FirstBuyRechargeTime = FirstBuyRechargeModel.Instance.FirstBuyRechargeRestSeconds;
        }

        public void UpdateFirstBuyRechargeTime(int times)
        {
            // The times argument is not used here.
            LobbyController.Instance.UpdataFirstBuyRechargeTime();
        }

        public void SetLuckyBagRemainTime()
        {
            // Same countdown scheme as SetFirstBuyRechargeTime, applied to LuckyBagRemainTime: for
            // example, a value of 60 runs linearly to 0 over 60 seconds.
            LuckyBagRemaindt.Kill();
            LuckyBagRemaindt = null;
            long duration = LuckyBagRemainTime;
            if (LuckyBagRemaindt == null)
            {
                LuckyBagRemaindt = DOTween.To(() => LuckyBagRemainTime, x => LuckyBagRemainTime = x, 0, duration).SetEase(Ease.Linear);
                LuckyBagRemaindt.OnUpdate(() =>
                {
                    // The truncated value is passed on but not used by the callee.
                    UpdateLuckyBagRemainTime((int)LuckyBagRemainTime);
                });
                // At zero the field is reloaded from LuckyBagModel without starting another tween.
                LuckyBagRemaindt.onComplete = GetLuckyBagRemainTime;
            }
        }

        public void GetLuckyBagRemainTime()
        {
            LuckyBagRemainTime = SOLMEREN.LuckyBag.LuckyBagModel.Instance.LuckyBagRemainTime;
        }

        public void UpdateLuckyBagRemainTime(int times)
        {
            LobbyController.Instance.UpdataLuckyBagRemainTime();
        }

        #endregion

        /// <summary>
        /// 清理红点控制
        /// </summary>
        public void ClearRedShow()
        {
            // Only the stored flags are dropped; dots already shown on the FunctionMenu are not
            // changed here.
            RedShowStatus.Clear();
        }

        private void FriendchangRedStatus(object _data)
        {
            // Only a boxed int equal to 1 shows the dot; 0, 2 or any other int hides it.
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.Friend] = bshow;
            // When GetFunctionMenu returns null, only the stored flag changes.
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.Friend, bshow);
        }

        private void YaoYiYaoChangeRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.YaoYiYao] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.YaoYiYao, bshow);
        }

        private void TouZiRedDotStatusChange(object _data)
        {
            // Unlike the other handlers, this payload must be a boxed bool, not an int.
            bool bshow = (bool)_data;
            RedShowStatus[Btns.TouZi] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.TouZi, bshow);
        }

        //新增持续7天充值红点
        private void ContinuitySevenRedDotStatusChange(object _data)
        {
            // Same int-to-bool rule as the other handlers: only 1 shows the dot.
            bool bshow = (int) _data == 1 ? true:false;
            RedShowStatus[Btns.continuitySeven] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.continuitySeven, bshow);
        }

        private void GuildchangRedStatus (object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.BtnGuild] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.BtnGuild, bshow);
        }

        public void BagchangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.Bag] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.Bag, bshow);
        }

        public void TaskchangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.Task] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.Task, bshow);
        }

        public void MailchangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.Mail] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.Mail, bshow);
        }

        public void ChatchangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.Chat] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.Chat, bshow);
        }

        public void ActivitychangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.Acticity] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.Acticity, bshow);
        }

        public void LuckyBagchangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.LuckBag] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.LuckBag, bshow);
        }

        public void PlayGiftchangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.PlayGift] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.PlayGift, bshow);
        }

        public void FirstChargeGiftchangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.FirstChargeGift] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.FirstChargeGift, bshow);
        }

        public void DailyLibaochangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.DailyLiBao] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.DailyLiBao, bshow);
        }

        public void FirstChargeBackchangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.FirstChargeRecharge] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.FirstChargeRecharge, bshow);
        }

        public void MonthCardchangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.Monthcard] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.Monthcard, bshow);
        }

        public void WeekCardchangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.Weekcard] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
                fMenu.SetRedShow(Btns.Weekcard, bshow);
        }

        public void SevenchangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.Happy7] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
            {
                fMenu.SetRedShow(Btns.Happy7, bshow);
                // After setting its own dot, the menu also recomputes its free-gift dot; the
                // Tomorrow and MonthSignIn handlers do the same.
                fMenu.FreeGiftChangeRedStatus();
            }
        }

        public void TomorrowchangRedStatus(object _data)
        {
            bool bshow = (int)_data == 1 ? true : false;
            RedShowStatus[Btns.Tomorrow] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu != null)
            {
                fMenu.SetRedShow(Btns.Tomorrow, bshow);
                // Runs after the Tomorrow dot is set, so the free-gift dot is recomputed with the
                // new value.
                fMenu.FreeGiftChangeRedStatus();
            }
        }

        //每月签到-红点改变
        private void SignInRedDotStatusChange(object _data)
        {
            bool bshow = (int) _data == 1 ? true : false;
            RedShowStatus[Btns.MonthSignIn] = bshow;
            FunctionMenu fMenu = LobbyController.Instance.GetFunctionMenu();
            if (fMenu !=null)
            {
                fMenu.SetRedShow(Btns.MonthSignIn, bshow);
                // Runs after the MonthSignIn dot is set, like the Happy7 and Tomorrow handlers.
                fMenu.FreeGiftChangeRedStatus();
            }
        }

        public bool IsShowSceneSuoLian(int SenceId)
        {
            // Result is false only when both the VIP and the minimum-cannon requirement are met.
            // For example, MinVip 3 and EnterMinCannon 100 with Vip 3 and CurMultiple 50 gives
            // true. Max cannon and gold limits are not checked here.
            bool states = true;
            Cfg_Scene mCfg_Scene = CfgModel.Instance.GetCfgScene(SenceId);
            UserInfoRep UserInfo = UserInfoModel.Instance.GetUserInfo();
            UserMoreInfoRep UserMoreInfo = UserInfoMoreModel.Instance.UserMoreInfo;
            if (UserInfo.Vip >= mCfg_Scene.MinVip && UserMoreInfo.CurMultiple >= mCfg_Scene.EnterMinCannon)
            {
                states = false;
            }
            else
            {
                states = true;
            }
            return states;
        }

        /// <summary>
        /// 进入场景的条件线（金额，vip，倍率）是否大于玩家身上的线，获取改场景的锁状态
        /// </summary>
        public bool GetSenceStates(int SenceId)
        {
            // Checks run in order and the first failing one makes the result false; the result is
            // true only if all five limits pass.
            bool states =false;
            Cfg_Scene mCfg_Scene = CfgModel.Instance.GetCfgScene(SenceId);
            UserInfoRep UserInfo = UserInfoModel.Instance.GetUserInfo();
            UserMoreInfoRep UserMoreInfo = UserInfoMoreModel.Instance.UserMoreInfo;
            if (UserInfo.Vip < mCfg_Scene.MinVip)
            {
                states = false;
            }
            else if (UserMoreInfo.CurMultiple < mCfg_Scene.EnterMinCannon)
            {
                states = false;
            }
            else if (UserMoreInfo.CurMultiple > mCfg_Scene.EnterMaxCannon && mCfg_Scene.EnterMaxCannon != 0)
            {
                // Reached only when CurMultiple exceeds a non-zero EnterMaxCannon; an
                // EnterMaxCannon of 0 means no upper multiple limit.
                states = false;
            }
            else if (UserInfo.Money1 < mCfg_Scene.MinGold)
            {
                // Gold is read from Money1: MinGold 1000 with Money1 500 locks the scene.
                states = false;
            }
            else if (UserInfo.Money1 > mCfg_Scene.MaxGold && mCfg_Scene.MaxGold != 0)
            {
                // A MaxGold of 0 disables the upper gold limit, so Money1 50000 with MaxGold 0
                // passes this check.
                states = false;
            }
            else
            {
                states = true;
            }
            return states;
        }

        /// <summary>
        /// 保存原始的颜色
        /// </summary>
        public void RSaveSourceColor(Transform t)
        {
            // Only the first matching component type per Transform is saved, in the order
            // UISprite, UILabel, SkeletonAnimation, so an object with both a sprite and a label
            // keeps only the sprite color.
            if (t.GetComponent<UISprite>())
            {
                SourceColor[t.GetComponent<UISprite>()] = t.GetComponent<UISprite>().color;
            }
            else if (t.GetComponent<UILabel>())
            {
                SourceColor[t.GetComponent<UILabel>()] = t.GetComponent<UILabel>().color;
            }
            else if (t.GetComponent<Spine.Unity.SkeletonAnimation>())
            {
                // The Spine color is read from the MeshRenderer material's _Color but keyed by the
                // SkeletonAnimation, matching how the reset and grey helpers look it up.
                SourceColor[t.GetComponent<Spine.Unity.SkeletonAnimation>()] = t.GetComponent<MeshRenderer>().material.GetColor("_Color");
            }

            // Walks every descendant depth-first, so one call on a root saves the whole subtree.
            // Calling it again overwrites entries with the colors current at that time, so calling
            // it on a greyed tree would record the grey colors.
            if (t.childCount > 0)
            {
                for (int i = 0; i < t.childCount; i++)
                {
                    Transform g = t.transform.GetChild(i);
                    RSaveSourceColor(g);
                }
            }
        }

        /// <summary>
        /// 重置为原始的颜色
        /// </summary>
        public void RResetSourceColor(Transform t)
        {
            if (t.GetComponent<UISprite>())
            {
                // A component with no saved entry keeps its current color.
                if (SourceColor.ContainsKey(t.GetComponent<UISprite>()))
                {
                    t.GetComponent<UISprite>().color = SourceColor[t.GetComponent<UISprite>()];
                }
            }
            else if (t.GetComponent<UILabel>())
            {
                if (SourceColor.ContainsKey(t.GetComponent<UILabel>()))
                {
                    t.GetComponent<UILabel>().color = SourceColor[t.GetComponent<UILabel>()];
                }
            }
            else if (t.GetComponent<Spine.Unity.SkeletonAnimation>())
            {
                if (SourceColor.ContainsKey(t.GetComponent<Spine.Unity.SkeletonAnimation>()))
                {
                    // The Spine color is restored through a MaterialPropertyBlock on the renderer
                    // rather than by editing the material; SetPropertyBlock replaces the
                    // renderer's whole block.
                    MaterialPropertyBlock _propertyBlock = new MaterialPropertyBlock();
                    _propertyBlock.SetColor("_Color", SourceColor[t.GetComponent<Spine.Unity.SkeletonAnimation>()]);
                    t.GetComponent<MeshRenderer>().SetPropertyBlock(_propertyBlock);
                }
            }
            if (t.childCount > 0)
            {
                for (int i = 0; i < t.childCount; i++)
                {
                    Transform g = t.transform.GetChild(i);
                    // Restores the whole subtree with the same per-type rules.
                    RResetSourceColor(g);
                }
            }
        }

        /// <summary>
        /// 设置置灰颜色
        /// </summary>
        public void RChangeColor(Transform t, float DuskDepth = 0.7f)
        {
            if (t.GetComponent<UISprite>())
            {
                // Darkening always starts from the saved color, not the current one, so repeated
                // calls do not compound: a saved (1, 0.5, 0.2, 1) with DuskDepth 0.7 gives (0.7,
                // 0.35, 0.14, 1) every time.
                if (SourceColor.ContainsKey(t.GetComponent<UISprite>()))
                {
                    // Alpha is kept unchanged. A DuskDepth of 1 gives back the saved color, and 0
                    // gives black.
                    t.GetComponent<UISprite>().color = new Color(SourceColor[t.GetComponent<UISprite>()].r * DuskDepth, SourceColor[t.GetComponent<UISprite>()].g * DuskDepth, SourceColor[t.GetComponent<UISprite>()].b * DuskDepth, SourceColor[t.GetComponent<UISprite>()].a);
                }
            }
            else if (t.GetComponent<UILabel>())
            {
                if (SourceColor.ContainsKey(t.GetComponent<UILabel>()))
                {
                    t.GetComponent<UILabel>().color = new Color(SourceColor[t.GetComponent<UILabel>()].r * DuskDepth, SourceColor[t.GetComponent<UILabel>()].g * DuskDepth, SourceColor[t.GetComponent<UILabel>()].b * DuskDepth, SourceColor[t.GetComponent<UILabel>()].a);
                }
            }
            else if (t.GetComponent<Spine.Unity.SkeletonAnimation>())
            {
                if (SourceColor.ContainsKey(t.GetComponent<Spine.Unity.SkeletonAnimation>()))
                {
                    // Spine greying goes through a fresh property block, just as RResetSourceColor
                    // restores it, so a later reset replaces this block.
                    MaterialPropertyBlock _propertyBlock = new MaterialPropertyBlock();
                    _propertyBlock.SetColor("_Color", new Color(SourceColor[t.GetComponent<Spine.Unity.SkeletonAnimation>()].r * DuskDepth, SourceColor[t.GetComponent<Spine.Unity.SkeletonAnimation>()].g * DuskDepth, SourceColor[t.GetComponent<Spine.Unity.SkeletonAnimation>()].b * DuskDepth, SourceColor[t.GetComponent<Spine.Unity.SkeletonAnimation>()].a));
                    t.GetComponent<MeshRenderer>().SetPropertyBlock(_propertyBlock);
                }
            }
            if (t.childCount > 0)
            {
                for (int i = 0; i < t.childCount; i++)
                {
                    Transform g = t.transform.GetChild(i);
                    // DuskDepth is passed down, so the whole subtree is darkened by the same
                    // factor.
                    RChangeColor(g, DuskDepth);
                }
            }
        }

    }
}
