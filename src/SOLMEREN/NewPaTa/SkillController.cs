/*
 * Runs the tower-mode skills of the fishing game, from target picking through the server request
 * to the visual and HP effects on player cannons and fish. TargetChoose finds a player or buff
 * fish near a world point, and ReadySkill sends the use request and marks the skill as pending.
 * RoleSkillDeploy handles the reply and, on success, SkillCallBack creates or reuses effect
 * objects stored on the target's PlayerStatus and updates HP and shield. Server reports about fish
 * skills, HP loss, deaths and debuffs each arrive at their own handler here. The two GetPos
 * overloads compute line–circle and line–sphere intersection points.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
    /// <summary>
    /// A single scene instance reached through the singleton base. Its own state is the click
    /// counter, the one-shot flag and the two pick radii; everything else is read from other
    /// singletons.
    /// </summary>
    public class SkillController : SingletonMonoBehaviour<SkillController>
    {
        /// <summary>
        /// Counts clicks toward the threshold of 20 in CancelUserDebuff and goes back to 0 when the
        /// request is sent.
        /// </summary>
        public int ClickNum = 0;         //元宝驱散技能点击数
        /// <summary>
        /// Cleared by CancelUserDebuff once its request is sent; nothing in this class sets it back
        /// to true.
        /// </summary>
        public bool OnceClick = true;    //每局元宝驱散可点击一次  

        /// <summary>
        /// 玩家技能生成需要的最小距离
        /// </summary>
        public float minUserDistance = 0.4f;

        /// <summary>
        /// 鱼生成需要的最小距离
        /// </summary>
        public float minFishDistance = 0.4f;

        //当玩家选择好目标或者技能释放方向后，发送该请求生效技能
        /// <summary>
        /// type(1.治疗 2.护盾 3.静滞立场)
        /// userid(type为1,2时有效,玩家id)
        /// fishid(type为3时有效,对应鱼Id)
        /// </summary>
        /// <param name="Type"></param>
		public void ReadySkill(PaTaSkillPrefab Type, int userID, int fishID = 0)
        {
            // A request with no user but a fish id is sent as FishPataJH whatever Type was passed.
            // For example, ReadySkill(PataJH, 0, 42) sends Type FishPataJH, FishID 42 and UserID
            // 0.
            Msg.UsePataSkillReq Quest = new Msg.UsePataSkillReq();
            Quest.Type = userID == 0 && fishID != 0 ? (int)PaTaSkillPrefab.FishPataJH : (int)Type;
            Quest.FishID = fishID;
            Quest.UserID = userID;
            SkillNet.Instance.Send_UsePataSkillReq(Quest);
            // The pending flag is set for the Type passed in, not the type sent. RoleSkillDeploy
            // maps FishPataJH back to PataJH so the same panel button is affected.
            SkillPanel.Instance.SetSkillCD(Type, true);
        }

        //使用塔罗技能
        public void RoleSkillDeploy(Msg.UsePataSkillRep data)
        {
            // Tag 1 is handled as success; any other tag goes to the failure branch and shows an
            // error toast.
            if (data.Tag == 1)
            {
                SkillCallBack(data);
                // Effects are shown for every player's successful skill, but the cooldown starts
                // only for the local player's own cast.
                if (data.UserID == UserInfoModel.Instance.Id)
                {
                    SkillPanel.Instance.StartSkillCD(
                    data.Type == (int)PaTaSkillPrefab.FishPataJH ? PaTaSkillPrefab.PataJH : (PaTaSkillPrefab)data.Type);
                }
            }
            else
            {
                if (data.UserID == UserInfoModel.Instance.Id)
                {
                    // On failure, the local pending flag is cleared only when the panel reports no
                    // running cooldown, or during story or boss play.
                    if (!SkillPanel.Instance.GetIsCD() || Game.GetOne().IsPlay_JuQingOrBoss())
                    {
                        SkillPanel.Instance.SetSkillCD(data.Type == (int)PaTaSkillPrefab.FishPataJH ? PaTaSkillPrefab.PataJH : (PaTaSkillPrefab)data.Type, isTrue: false);
                    }
                }
                // The toast is shown for every failure reply, whichever player it concerns.
                MessageToast.Show(CfgModel.Instance.GetErrMsg(data.MsgId, data.MsgParam));
            }
        }

        //使用技能回调
        private void SkillCallBack(Msg.UsePataSkillRep data)
        {
            // A reply naming no user, fish or target has nothing to show.
            if (data.UserID == 0 && data.FishID == 0 && data.TargetUserID == 0)
            {
                return;
            }
            // Looks up the target's status when a target is given, otherwise the caster's. For a
            // fish-targeted purify, TargetUserID is 0, so the caster's status holds the JingHua
            // effect object.
            PlayerStatus Psatus = PlayerStatus.GetPlayerStatus((uint)(data.TargetUserID == 0 ? data.UserID : data.TargetUserID));
            //武将剧情或武将Boss隐藏箭头
            if (Game.GetOne().IsPlay_JuQingOrBoss())
            {
                // During story or boss play, hides all three target pointers on the story panel
                // once a skill lands.
                StoryModeInGame JQ = SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModeInGame.GetComponent<StoryModeInGame>();
                JQ.Pointer_JH.SetActive(false);
                JQ.Pointer_ZL.SetActive(false);
                JQ.Pointer_HD.SetActive(false);
            }
            if (Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen)
            {
                // In multiplayer, the shield pointer is hidden only when the local player cast the
                // skill or was its target.
                if (data.UserID == UserInfoModel.Instance.Id || data.TargetUserID == UserInfoModel.Instance.Id)
                {
                    SingletonMonoBehaviour<StoryModeController>.Instance.mDuoRenPanel.Pointer_HD.SetActive(false);
                }
            }
            // FishID 0 means the skill targets a player; otherwise only the fish-purify type is
            // handled below.
            if (data.FishID == 0)
            {
                switch ((PaTaSkillPrefab)data.Type)
                {
                    case PaTaSkillPrefab.PataZL:
                        // Each effect object is created once per PlayerStatus and kept for reuse.
                        // Passing true makes ShowUserSkillFX flip it by the cannon's direction.
                        if (Psatus.JiaXue == null)
                        {
                            Psatus.JiaXue = ShowUserSkillFX(ResPrefabEnum.JiaXue_effect, Cannon.GetUserPao((uint)data.TargetUserID).GetFxDirection(), true);
                        }
                        // This uses Unity's object truth test, which is false for a missing or
                        // destroyed GameObject.
                        if (Psatus.JiaXue)
                        {
                            Psatus.JiaXue.GetComponent<JiaXue>().Show(Cannon.GetUserPao((uint)data.TargetUserID).transform);
                        }
                        // Applies the healing amount as a change, then sets HP to the server's
                        // current value while keeping the existing shield.
                        Psatus.SetPlayerHP(data.ZhiLiao);
                        Psatus.SynchronizationHP(data.CurHP, Psatus.ShieldHP);
                        break;
                    case PaTaSkillPrefab.PataHD:
                        if (Psatus.HuDun == null)
                        {
                            Psatus.HuDun = ShowUserSkillFX(ResPrefabEnum.PaoTaiHuDun_effect, Cannon.GetUserPao((uint)data.TargetUserID).GetFxDirection(), true);
                        }
                        if (Psatus.HuDun)
                        {
                            Psatus.HuDun.GetComponent<PaoTaiHuDun>().ShowBegin(Cannon.GetUserPao((uint)data.TargetUserID).transform);
                        }
                        // The shield is replaced with the server's value, not added to.
                        Psatus.ShieldHP = data.HD;
                        break;
                    case PaTaSkillPrefab.PataJH:
                        if (Psatus.JingHua == null)
                        {
                            Psatus.JingHua = ShowUserSkillFX(ResPrefabEnum.JingHua_effect);
                        }
                        if (Psatus.JingHua)
                        {
                            Psatus.JingHua.GetComponent<JingHua>().Show(Cannon.GetUserPao((uint)data.TargetUserID).transform);
                        }
                        // HitType lists fish skill type numbers separated by '|'. Blank entries
                        // are skipped by the Trim check, and a non-numeric entry makes int.Parse
                        // throw.
                        string[] HitTypeArr = data.HitType.Split('|');

                        //取消指定持续减血持续时间
                        for (int i = 0; i < HitTypeArr.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(HitTypeArr[i].Trim()))
                            {
                                // Purifying a burn clears the bleed flag and hides the burn
                                // effect. Purifying a self-destruct stun clears dizziness and
                                // hides the stun effect.
                                if (int.Parse(HitTypeArr[i]) == (int)PaTaFishSkillType.ContinueLoseHealth)
                                {
                                    if (Psatus.IsContinueDropBlood)
                                    {
                                        Psatus.IsContinueDropBlood = false;
                                    }
                                    if (Psatus.ZhuoShao)
                                    {
                                        Psatus.ZhuoShao.GetComponent<PaoTaiZhuoShao>().HideXuanYun();
                                    }
                                }
                                else if (int.Parse(HitTypeArr[i]) == (int)PaTaFishSkillType.SelfDestruction)
                                {
                                    if (Psatus.IsDizziness)
                                    {
                                        Psatus.IsDizziness = false;
                                    }
                                    if (Psatus.XuanYun)
                                    {
                                        Psatus.XuanYun.GetComponent<XuanYun>().HideXuanYun();
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            else if (data.Type == (int)PaTaSkillPrefab.FishPataJH)
            {
                // The fish may be gone by the time the reply arrives; in that case nothing is
                // shown.
                FishBase fish = FishManager.Instance.GetFish(data.FishID);
                if (fish == null)
                {
                    return;
                }
                if (Psatus.JingHua == null)
                {
                    Psatus.JingHua = ShowUserSkillFX(ResPrefabEnum.JingHua_effect);
                }
                // The purify effect plays on the fish, then the fish id is passed to
                // FishController.RemoveBuffFish; both happen only when the effect object exists.
                if (Psatus.JingHua)
                {
                    Psatus.JingHua.GetComponent<JingHua>().Show(fish.transform);
                    FishController.Instance.RemoveBuffFish(fish.Data.id);
                }
            }
        }

        //人物属性FX
        public GameObject ShowUserSkillFX(ResPrefabEnum FxType, int fangXiang = 1, bool isTrue = false)
        {
            // Finds a template child of the tower panel whose name is exactly the enum member
            // name, for example JiaXue_effect, and instantiates a copy.
            GameObject Fatherobj = Global.FindChild(NewPaTaController.Instance.mNewPaTaPanel.transform, Enum.GetName(FxType.GetType(), FxType));
            GameObject Fxparent = GameObject.Instantiate(Fatherobj) as GameObject;
            // The copy is parented under 3DGameObject/Water and reset to the local origin. Callers
            // then place it, either through the effect's Show with a cannon transform or by
            // setting its position directly.
            Fxparent.transform.parent = GOManager.getOne().Get("3DGameObject/Water", string.Empty, true).transform;
            Fxparent.transform.localPosition = Vector3.zero;
            Fxparent.transform.localScale = Vector3.one;
            Fxparent.SetActive(true);
            if (isTrue)
            {
                // fangXiang -1 rotates the effect 180° about X; any other value leaves it
                // unrotated. When isTrue is false, fangXiang is ignored.
                Fxparent.transform.localEulerAngles = fangXiang == -1 ? new Vector3(180, 0, 0) : Vector3.zero;
            }
            else
            {
                Fxparent.transform.localEulerAngles = Vector3.zero;
            }
            return Fxparent;
        }

        //鱼属性FX
        public void ShowFishSkillFX(FishBase fish, ResPrefabEnum type)
        {
            // A null or dead fish gets no effect.
            if (fish == null || FishController.Instance.IsFishDaed(fish))
                return;
            // An existing shield or attack-buff object on the fish is reactivated instead of
            // creating a new one.
            if (type == ResPrefabEnum.FishSkill_HuDun && fish.HuDun)
            {
                fish.HuDun.SetActive(true);
                return;
            }
            if (type == ResPrefabEnum.GongJiBuff && fish.DoubleAttackBuff)
            {
                fish.DoubleAttackBuff.SetActive(true);
                return;
            }
            // Any type other than FishSkill_HuDun is treated as GongJiBuff, both for the template
            // name and for the field it is stored in.
            string fxName = type == ResPrefabEnum.FishSkill_HuDun ? "FishSkill_HuDun" : "GongJiBuff";
            GameObject Fatherobj = Global.FindChild(NewPaTaController.Instance.mNewPaTaPanel.transform, fxName);
            GameObject Fxparent = GameObject.Instantiate(Fatherobj) as GameObject;
            // Parenting to the fish makes the effect follow it.
            Fxparent.transform.parent = fish.transform;
            Fxparent.transform.localPosition = Vector3.zero;
            Fxparent.transform.localScale = Vector3.one;
            Fxparent.transform.localEulerAngles = Vector3.zero;
            Fxparent.gameObject.SetActive(true);
            if (type == ResPrefabEnum.FishSkill_HuDun)
                fish.HuDun = Fxparent;
            else
                fish.DoubleAttackBuff = Fxparent;
        }

        //鱼释放技能
        public void FishSkillDeploy(Msg.ReportUserHitted data)
        {
            // UserID lists user ids separated by '|'; only the first entry is used below.
            string[] UserArr = data.UserID.Split('|');
            FishBase fish = FishManager.Instance.GetFish(data.UseSkillFishID);
            if (UserArr.Length > 0 && fish != null)
            {
                // For fish type 1202, a chain is drawn from the fish to the first user's cannon.
                // It is stored as ShanDianLian on that user's status, and BackCancelUserDebuff
                // destroys it when silence ends.
                if (fish.Data.type == 1202)
                {
                    if (PlayerStatus.GetPlayerStatus((uint)int.Parse(UserArr[0])))
                    {
                        // The chain's end point is the cannon's GetPaoPos plus its parent's
                        // localPosition.
                        PlayerStatus.GetPlayerStatus((uint)int.Parse(UserArr[0])).ShanDianLian =
                       TuTengLian.ShowMulti(fish.GetFishPos(), Cannon.GetUserPao((uint)int.Parse(UserArr[0])).GetPaoPos() + Cannon.GetUserPao((uint)int.Parse(UserArr[0])).transform.parent.localPosition);
                        fish.GetComponent<TuTeng>().userID = int.Parse(UserArr[0]);
                    }
                }
                else if (fish.Data.type != 1001 && fish.Data.type != 1004)
                {
                    // Fish types other than 1001 and 1004 turn toward their target. An empty first
                    // user entry is passed as user 0.
                    FishController.Instance.TurnToTage(fish, data.HitType, string.IsNullOrEmpty(UserArr[0]) ? 0 : int.Parse(UserArr[0]), data.TargetFishID);
                    // For buff and shield skills with a target fish, that fish is registered as a
                    // buff fish, which is the set FishTargetChoose searches.
                    if (data.HitType == (int)PaTaFishSkillType.DoubleAttackBuff || data.HitType == (int)PaTaFishSkillType.FishHuDun)
                    {
                        if (data.TargetFishID != 0)
                            FishController.Instance.SetBuffFish(FishManager.Instance.GetFish(data.TargetFishID));
                    }
                }
                else
                {
                    // Types 1001 and 1004 move toward the target instead of turning.
                    FishController.Instance.MoveToTage(fish, data.HitType, string.IsNullOrEmpty(UserArr[0]) ? 0 : int.Parse(UserArr[0]), data.TargetFishID);
                }
            }
        }

        //鱼技能类型FX显示
        public void FishSkill_FX(PaTaFishSkillType type, int user, FishBase fish, FishBase tagetFish = null)
        {
            // Only the attack-buff and fish-shield cases act, and they put the effect on the
            // target fish, not the caster; every other case does nothing here.
            switch (type)
            {
                case PaTaFishSkillType.BasicSkill:
                    break;
                case PaTaFishSkillType.DoubleAttackBuff:
                    ShowFishSkillFX(tagetFish, ResPrefabEnum.GongJiBuff);
                    break;
                case PaTaFishSkillType.FishHuDun:
                    ShowFishSkillFX(tagetFish, ResPrefabEnum.FishSkill_HuDun);
                    break;
                case PaTaFishSkillType.FishAvatar:
                    break;
                case PaTaFishSkillType.KeyStand:
                    break;
                case PaTaFishSkillType.ContinueLoseHealth:
                    break;
                case PaTaFishSkillType.SelfDestruction:
                    break;
                case PaTaFishSkillType.DeathBlow:
                    break;
                case PaTaFishSkillType.Silence:
                    break;
            }
        }

        //移除鱼身上技能表现
        public void RemoveFishSkillFX(FishBase fish)
        {
            if (fish == null)
            {
                return;
            }
            // Effects are hidden, not destroyed, so ShowFishSkillFX can reactivate them later.
            if (fish.DoubleAttackBuff != null && fish.DoubleAttackBuff.activeSelf)
            {
                fish.DoubleAttackBuff.SetActive(false);
            }
            if (fish.HuDun != null && fish.HuDun.activeSelf)
            {
                fish.HuDun.SetActive(false);
            }
            // Removing the fish from BuffFishDic stops FishTargetChoose from picking it.
            if (FishController.Instance.BuffFishDic.ContainsKey(fish.Data.id))
            {
                FishController.Instance.BuffFishDic.Remove(fish.Data.id);
            }
        }

        //用户持续掉血
        public void UserDecHP(Msg.ReportUserDecHP data)
        {
            // Acts only while a story-mode or multiplayer panel exists.
            if (SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModeInGame || SingletonMonoBehaviour<StoryModeController>.Instance.mDuoRenPanel)
            {
                if (PlayerStatus.GetPlayerStatus((uint)data.UserID))
                {
                    PlayerStatus state = PlayerStatus.GetPlayerStatus((uint)data.UserID);
                    // DisShiled 1 breaks the shield: the explosion plays if the shield is visible,
                    // and the shield value is zeroed before HP is updated.
                    if (data.DisShiled == 1)
                    {
                        if (state.HuDun && state.HuDun.activeSelf)
                        {
                            state.HuDun.GetComponent<PaoTaiHuDun>().ShowBaoZha();
                        }
                        state.ShieldHP = 0;
                    }
                    // Applies the loss as a negative change, then syncs to the server's HP and
                    // shield values.
                    state.SetPlayerHP(-data.DecHP);
                    state.SynchronizationHP(data.HP, data.ShiledHP);
                }
            }
        }

        //用户死亡
        public void UserDied(Msg.ReportUserDied data)
        {
            if (SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModeInGame || SingletonMonoBehaviour<StoryModeController>.Instance.mDuoRenPanel)
            {
                if (PlayerStatus.GetPlayerStatus((uint)data.UserID))
                {
                    PlayerStatus psatus = PlayerStatus.GetPlayerStatus((uint)data.UserID);
                    if (psatus)
                    {
                        // Subtracting the current HP takes the displayed HP to zero before the
                        // player is marked dead and their effects are reset.
                        psatus.SetPlayerHP(-(int)psatus.HP);
                        psatus.IsDead = true;
                        psatus.ResetFx();
                        psatus.ZhnWanGameObject.SetActive(true);
                    }
                    // Clears every lock state of the dead player and hides their aim.
                    if (UserData.UserMap.ContainsKey((uint)data.UserID) && UserData.UserMap[(uint)data.UserID] != null)
                    {
                        UserData.UserMap[(uint)data.UserID].IsLocked = false;
                        UserData.UserMap[(uint)data.UserID].isBigLocked = false;
                        UserData.UserMap[(uint)data.UserID].isBigLocked2 = false;
                        UserData.UserMap[(uint)data.UserID].lockFishId = 0;
                        AimManager.HideUserAim(data.UserID);
                    }
                    // For the local player, stops manual fire, auto fire and lock fire, and marks
                    // the controller as settling.
                    if (data.UserID == UserInfoModel.Instance.Id)
                    {
                        SingletonMonoBehaviour<StoryModeController>.Instance.IsFire = false;
                        MousePos.SetAutoFire(false);
                        MousePos.SetLockAutoFire(false);
                        SingletonMonoBehaviour<StoryModeController>.Instance.IsSettleAccounts = true;
                    }
                }
            }
        }

        //鱼对玩家添加Debuff
        public void BackReportUserDebuff(Msg.ReportUserDebuff data)
        {
            PlayerStatus Psatus = PlayerStatus.GetPlayerStatus((uint)data.UserID);
            switch ((PaTaFishSkillType)data.Type)
            {
                // Burn: the effect is created once and then shown on the user's cannon.
                case PaTaFishSkillType.ContinueLoseHealth:
                    if (Psatus.ZhuoShao == null)
                    {
                        Psatus.ZhuoShao = ShowUserSkillFX(ResPrefabEnum.PaoTaiZhuoShao_effect);
                    }
                    if (Psatus.ZhuoShao)
                    {
                        Psatus.ZhuoShao.GetComponent<PaoTaiZhuoShao>().Show(Cannon.GetUserPao((uint)data.UserID).transform);
                    }
                    break;
                case PaTaFishSkillType.SelfDestruction:
                    // Stun from a self-destruct: sets dizziness, shows the effect flipped by
                    // cannon direction, explodes any visible shield and zeroes it.
                    Psatus.IsDizziness = true;
                    if (Psatus.XuanYun == null)
                    {
                        Psatus.XuanYun = ShowUserSkillFX(ResPrefabEnum.XuanYun, Cannon.GetUserPao((uint)data.UserID).GetFxDirection(), true);
                    }
                    if (Psatus.XuanYun)
                    {
                        Psatus.XuanYun.GetComponent<XuanYun>().Show(Cannon.GetUserPao((uint)data.UserID).transform, data.UserID);
                    }
                    if (Psatus.HuDun && Psatus.HuDun.activeSelf)
                    {
                        Psatus.HuDun.GetComponent<PaoTaiHuDun>().ShowBaoZha();
                    }
                    Psatus.ShieldHP = 0;
                    break;
                case PaTaFishSkillType.Silence:
                    // Silence: the effect is placed at the cannon's world position and the silence
                    // flag is set.
                    if (Psatus.ChenMo == null)
                    {
                        Psatus.ChenMo = ShowUserSkillFX(ResPrefabEnum.ChenMoFX);
                    }
                    if (Psatus.ChenMo)
                    {
                        Psatus.ChenMo.transform.position = Cannon.GetUserPao((uint)data.UserID).transform.position;
                    }
                    Psatus.IsSilence = true;
                    break;
            }
        }

        //用户移除Debuff
        public void BackCancelUserDebuff(Msg.CancelUserDebuffRep data)
        {
            // Here HitType is a single number; an empty value means there is nothing to remove.
            if (string.IsNullOrEmpty(data.HitType))
            {
                return;
            }
            PlayerStatus Psatus = PlayerStatus.GetPlayerStatus((uint)data.UserID);

            // A non-numeric HitType makes int.Parse throw.
            switch ((PaTaFishSkillType)int.Parse(data.HitType))
            {
                case PaTaFishSkillType.ContinueLoseHealth:
                    if (Psatus.ZhuoShao)
                    {
                        Psatus.ZhuoShao.GetComponent<PaoTaiZhuoShao>().HideXuanYun();
                    }
                    break;
                case PaTaFishSkillType.SelfDestruction:
                    Psatus.IsDizziness = false;
                    if (Psatus.XuanYun)
                    {
                        Psatus.XuanYun.GetComponent<XuanYun>().HideXuanYun();
                    }
                    break;
                case PaTaFishSkillType.Silence:
                    // Ending silence destroys the chain created by FishSkillDeploy rather than
                    // hiding it, since a new chain is made each time.
                    if (Psatus.ShanDianLian)
                    {
                        GameObject.Destroy(Psatus.ShanDianLian);
                        Psatus.ShanDianLian = null;
                    }
                    if (Psatus.ChenMo)
                    {
                        Psatus.ChenMo.SetActive(false);
                    }
                    Psatus.IsSilence = false;
                    break;
            }
        }

        //取消用户Debuff
        public void CancelUserDebuff()
        {
            // After one request has been sent, further clicks are ignored until OnceClick is set
            // true elsewhere.
            if (!OnceClick)
            {
                return;
            }
            ClickNum++;
            // Clicks 1 to 19 only count; the 20th sends the request and resets the counter.
            if (ClickNum >= 20) //点击20次，发起取消请求
            {
                OnceClick = false;
                ClickNum = 0;
                Msg.CancelUserDebuffReq quest = new Msg.CancelUserDebuffReq();
                // The request always asks to remove the self-destruct stun, the debuff that
                // CancelUserDebuff's click count is meant to clear.
                quest.HitType = (int)PaTaFishSkillType.SelfDestruction;
                SkillNet.Instance.Send_CancelUserDebuffReq(quest);
            }
        }

        //塔罗技能目标选择
        public void TargetChoose(PaTaSkillPrefab Type, Vector3 pos)
        {
            // Both lists are built on every call; the first entry of each wins, in the order of
            // its source collection.
            List<User> UserList = UserTargetChoose(pos);
            List<FishBase> FistList = FishTargetChoose(pos);
            switch (Type)
            {
                // Shield and heal can target only players; with no player near the point, nothing
                // is sent.
                case PaTaSkillPrefab.PataHD:
                case PaTaSkillPrefab.PataZL:
                    if (UserList.Count > 0)
                    {
                        ReadySkill(Type, UserList[0].Id);
                    }
                    break;
                // Purify prefers a player and falls back to a buff fish.
                case PaTaSkillPrefab.PataJH:
                    if (UserList.Count > 0)
                    {
                        ReadySkill(Type, UserList[0].Id);
                    }
                    else if (FistList.Count > 0)
                    {
                        ReadySkill(Type, 0, FistList[0].Data.id);
                    }
                    break;
            }
        }

        //玩家目标选择
        private List<SOLMEREN.GameBuyu.Model.User> UserTargetChoose(Vector3 pos)
        {
            // A user is picked when their cannon's world position is within minUserDistance (0.4
            // by default) of pos.
            List<SOLMEREN.GameBuyu.Model.User> UserList = new List<SOLMEREN.GameBuyu.Model.User>();
            foreach (var item in UserData.UserMap.Values)
            {
                if (Vector3.Distance(Cannon.GetUserPao((uint)item.Id).transform.position, pos) <= minUserDistance)
                {
                    UserList.Add(item);
                }
            }
            return UserList;
        }

        /// 鱼目标选择
        private List<FishBase> FishTargetChoose(Vector3 pos)
        {
            List<FishBase> FishLIst = new List<FishBase>();
            // The point is converted from world to screen space and then to the default coordinate
            // space used by the fish. Only fish in BuffFishDic are tested, against each fish's
            // rotated box with a final argument of 20.
            pos = PositionUtil.RealPos2Default(Camera.main.WorldToScreenPoint(pos));
            foreach (var item in FishController.Instance.BuffFishDic)
            {
                if (CalcUtil.ComputeCollision(item.Value.GetFishPos().x, item.Value.GetFishPos().y, item.Value.getFishWidth(),
                item.Value.getFishHeight(), item.Value.getFishRotation(), pos.x, pos.y, 20))
                {
                    FishLIst.Add(item.Value);
                }
            }
            return FishLIst;
        }


        /// <summary>
        /// Intersects the line through (stx,sty) and (edx,edy) with the circle of centre (cx,cy)
        /// and radius r. The line y = kx + h is substituted into the circle, giving b·x² − c·x + a
        /// = 0, whose roots are (c ± d)/(2b). For centre (0,0), r 1 and the line (−2,0)–(2,0): k=0,
        /// h=0, a=−1, b=1, c=0, d=2, so x1=1, v1=1 and the result is (1,0).
        /// </summary>
        public Vector3 GetPos(float cx, float cy, float r, float stx, float sty, float edx, float edy)
        {
            var Point = new Vector3 { };
            //公式直线
            float k = (edy - sty) / (edx - stx);
            float h = edy - k * edx;
            float a = cx * cx + (h - cy) * (h - cy) - r * r;
            float b = 1 + k * k;
            float c = 2 * cx - 2 * k * (h - cy);
            // When the line misses the circle, the value under the root is negative and Math.Sqrt
            // gives NaN, so the result coordinates are NaN.
            double d = Math.Sqrt(c * c - 4 * b * a);
            //求得点
            double x1 = (c + d) / (2 * b);
            double y1 = k * x1 + h;
            double x2 = (c - d) / (2 * b);
            double y2 = k * x2 + h;
            double v1 = (x1 - cx) * (x1 - cx) + (y1 - cy) * (y1 - cy);
            // The first root is taken only when its squared distance exactly equals r², otherwise
            // the second root is used.
            if (v1 == r * r)
            {
                Point = new Vector3((float)x1, (float)y1);
            }
            else
            {
                Point = new Vector3((float)x2, (float)y2);
            }
            return Point;
        }

        //球体一线段求交点
        public Vector3 GetPos(double par_x, double par_y, double par_z, double par_r, double bpx, double bpy, double bpz, double spx, double spy, double spz)
        {
            // Intersects the line through the bullet point bp and the point sp with the sphere of
            // centre par and radius par_r. It parametrises by the first coordinate that differs
            // between the two points and returns the hit nearer bp.
            double x1, x2;
            double y1, y2;
            double z1, z2;

            //参数方程
            if (bpx != spx)
            {
                // With x varying, y and z are written as linear functions of x and substituted
                // into the sphere equation, giving a·x² + b·x + c = 0. For a unit sphere at the
                // origin, bp (−2,0,0) and sp (2,0,0): a=1, b=0, c=−1, so x=±1, d1=3, d2=1, and
                // (−1,0,0) is returned.
                double k1 = (spy - bpy) / (spx - bpx);
                double b1 = bpy - k1 * bpx;
                double k2 = (spz - bpz) / (spx - bpx);
                double b2 = bpz - k2 * bpx;
                double a = 1 + k1 * k1 + k2 * k2;
                double b = 2 * k1 * (b1 - par_y) + 2 * k2 * (b2 - par_z) - 2 * par_x;
                double c = par_x * par_x + (b1 - par_y) * (b1 - par_y) + (b2 - par_z) * (b2 - par_z) - par_r * par_r;
                //联立求得Z轴两个焦点deltaZ1，deltaZ2；求得x,y轴的点
                x1 = (-b + Math.Sqrt(b * b - 4 * a * c)) / (2 * a);
                y1 = k1 * x1 + b1;
                z1 = k2 * x1 + b2;
                x2 = (-b - Math.Sqrt(b * b - 4 * a * c)) / (2 * a);
                y2 = k1 * x2 + b1;
                z2 = k2 * x2 + b2;
                //比较哪个离子弹近
                float d1 = Vector3.Distance(new Vector3((float)x1, (float)y1, (float)z1), new Vector3((float)bpx, (float)bpy, (float)bpz));
                float d2 = Vector3.Distance(new Vector3((float)x2, (float)y2, (float)z2), new Vector3((float)bpx, (float)bpy, (float)bpz));
                // Ties go to the second root.
                if (d1 < d2)
                {
                    return new Vector3((float)x1, (float)y1, (float)z1);
                }
                else
                {
                    return new Vector3((float)x2, (float)y2, (float)z2);
                }
            }
            else if (bpy != spy)
            {
                // x is constant, so z is written as a linear function of y. Computing b1 from sp
                // gives the same intercept as from bp, since both points lie on the line.
                double k1 = (spz - bpz) / (spy - bpy);
                double b1 = spz - k1 * spy;
                double a = 1 + k1 * k1;
                double b = 2 * k1 * (b1 - par_z) - 2 * par_y;
                double c = par_y * par_y + (b1 - par_z) * (b1 - par_z) + (bpx - par_x) * (bpx - par_x) - par_r * par_r;
                //联立求得Z轴两个焦点deltaZ1，deltaZ2；求得x,y轴的点
                x1 = bpx;
                y1 = (-b + Math.Sqrt(b * b - 4 * a * c)) / (2 * a);
                z1 = k1 * y1 + b1;
                x2 = bpx;
                y2 = (-b - Math.Sqrt(b * b - 4 * a * c)) / (2 * a);
                z2 = k1 * y2 + b1;
                //比较哪个离子弹近
                float d1 = Vector3.Distance(new Vector3((float)x1, (float)y1, (float)z1), new Vector3((float)bpx, (float)bpy, (float)bpz));
                float d2 = Vector3.Distance(new Vector3((float)x2, (float)y2, (float)z2), new Vector3((float)bpx, (float)bpy, (float)bpz));
                if (d1 < d2)
                {
                    return new Vector3((float)x1, (float)y1, (float)z1);
                }
                else
                {
                    return new Vector3((float)x2, (float)y2, (float)z2);
                }
            }
            else if (bpz != spz)
            {
                // Only z varies, so x and y stay at bp and z is par_z plus or minus the remaining
                // root.
                x1 = bpx;
                y1 = bpy;
                z1 = par_z + Math.Sqrt(par_r * par_r - (bpx - par_x) * (bpx - par_x) - (bpy - par_y) * (bpy - par_y));
                x2 = bpx;
                y2 = bpy;
                z2 = par_z - Math.Sqrt(par_r * par_r - (bpx - par_x) * (bpx - par_x) - (bpy - par_y) * (bpy - par_y));
                //比较哪个离子弹近
                float d1 = Vector3.Distance(new Vector3((float)x1, (float)y1, (float)z1), new Vector3((float)bpx, (float)bpy, (float)bpz));
                float d2 = Vector3.Distance(new Vector3((float)x2, (float)y2, (float)z2), new Vector3((float)bpx, (float)bpy, (float)bpz));
                if (d1 < d2)
                {
                    return new Vector3((float)x1, (float)y1, (float)z1);
                }
                else
                {
                    return new Vector3((float)x2, (float)y2, (float)z2);
                }
            }
            // Identical points fall through to Vector3.zero, which cannot be told apart from a
            // real hit at the origin.
            return Vector3.zero;
        }
    }
}
