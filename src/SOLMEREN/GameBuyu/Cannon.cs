/*
 * Runs one player's cannon seat in the fish scene: the barrel angle, the firing flash and recoil,
 * the spine cannon animations, the money labels, the multiple buttons, the wings and the skill
 * states. Each frame, Update aims the barrel at a locked fish, at the local press point or at the
 * last fired angle. It then advances the flash started by Fire, refreshes the local player's
 * labels and calls FireWaitingListBullet to replay queued ReportFire bullets at the firing rate.
 * SendFireCMD is the local firing gate: it checks bullet limits, skill state, the multiple and the
 * mode's money rules, deducts the cost locally, and only then creates the bullet and sends the
 * fire request. setSkill and the showKuangBao/showSuoDing methods set the owner's lock flags, post
 * the prepare events that PlayKuangBaoAnim and PlaySuoDingAnim consume, and schedule timed resets
 * on GlobalTaskQueue; OnDestroy cancels those task ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using SOLMEREN.DaoDanDuoBao;
using SOLMEREN.FriendlyMatch;
using SOLMEREN.GameBuyu;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Lib;
using SOLMEREN.Lobby;
using SOLMEREN.NewPaTa;
using SOLMEREN.ShenHaiXunBao;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;
using Msg;
using Spine.Unity;
using UnityEngine;
using GalveDor;
using SOLMEREN.LongJing;
using Random = System.Random;


namespace SOLMEREN.GameBuyu
{
    /// <summary>
    /// One component per seat object. Many methods use its inspector references (pao, paoSprite,
    /// huo, the labels, the ShaoBing slots) with no null check, so those references must be
    /// assigned on every seat prefab.
    /// </summary>
    public class Cannon : MonoBehaviour
    {
        /// <summary>
        /// Static map keyed by user id that ClearUserPao empties; the lookups in this class go
        /// through Director.GotUserPit, not through this map.
        /// </summary>
        public static Dictionary<uint, Cannon> UserPaoMap = new Dictionary<uint, Cannon>();

        public GameObject FunctionButton;
        public GameObject panelPaoMenu; //弹出菜单（切换炮座、炮管、快捷聊天等面板）

        #region  子弹、瞄准线相关 变量

        const int maxBulletCount = 20; //屏幕上最多子弹数
        const int maxUserBulletCount = 20; //每个玩家最大子弹数

        #endregion

        public UILabel labelCurrGold; //金币数
        public Transform GoldAnimTransform;
        public UILabel labelCurrZuan; //钻石数

        public GameObject buttonChongZhi;

        public GameObject buttonAddCannonBullet;
        public GameObject buttonDecCannonBullet;

        public GameObject pochan;
        public UISprite huo;

        /// <summary>
        /// Skin id that picks the sprites, the spine prefab and the bullet type. Id 222 switches to
        /// Bullet_222 bullets with levels, and ids 211 and 212 get their own flash sprite names.
        /// SetSkin only stores it, so ChangePaoSprite must be called afterwards to refresh the
        /// visuals.
        /// </summary>
        public int cannonId;
        public int skinId;

        public WidgetVip widgetVip;
        public UILabel labelNick;
        public UISprite spriteAvatar;
        public UISprite spriteTitle;

        /// <summary>
        /// User sitting at this seat; null while the seat is empty, which Update,
        /// FireWaitingListBullet, AddWaitingBullet and setSkill check before touching user state.
        /// </summary>
        public User owner;
        /// <summary>
        /// Compared with User.Role.Pit in Update to tell whether this seat belongs to the local
        /// player.
        /// </summary>
        public int paoSeat;
        /// <summary>
        /// PitX and PitY are the origin for every angle computed here (Update, getHuduByPos);
        /// AdjustPaoPos sets them from the seat tables.
        /// </summary>
        public int PitX;
        public int PitY;

        /// <summary>
        /// Set by Fire and cleared by Update once the flash index wraps back to 0, so each shot
        /// plays one flash cycle.
        /// </summary>
        bool isFiring;
        /// <summary>
        /// Seconds since the current shot began; reset to 0 when the cycle ends.
        /// </summary>
        float time;
        /// <summary>
        /// Flash frames per second, recomputed as bullets per second times spriteHuoNum; at 5
        /// bullets per second that gives 25, so the five flash frames fill exactly one shot
        /// interval.
        /// </summary>
        int huoFramePerSec = 25;
        int spriteNum = 2;
        int spriteHuoNum = 5;

        /// <summary>
        /// Barrel angle in radians measured from +x; Update turns it into degrees for the z
        /// rotation, so π/2 gives 90°.
        /// </summary>
        public float RotationHudu;
        float rz;

        private const int MaxCannonType = 8;

        public GameObject pao;
        public UISprite spritePaotai;
        public UISprite paoSprite;
        [HideInInspector]
        public GameObject spinePao;//特殊炮台
        /// <summary>
        /// Separate spine barrel; ShowSpinePao sets it only for the aim-controller spine cannon
        /// with id 222, so every use is guarded.
        /// </summary>
        private SpineCannonFire SpinePaoGuan;
        public UISprite paoBuffSprite;
        public GameObject paoBuffBottom;

        /// <summary>
        /// Set true when a special spine cannon is built, and set false when a skill or the
        /// loading-close event starts its aim animation for the local player.
        /// </summary>
        public bool IsStartAimPlayEnd = false;//记录炮台进场动作播放完毕 

        public UISprite ZhuanPaneTip;//转盘炮提示
        public Transform scorePanelPos;
        public Transform fxPos;

        public GameObject PaoUnlockSprite, ZhanWei;
        public bool basicInfoIsShow;
        private GameObject basicInfo;
        public UISprite GoldIcon;
        public Transform ShenTouCoinPrent;
        /// <summary>
        /// Facing sign (+1 or −1) taken from the barrel's initial rotation in Start and handed to
        /// the ShenTou coin animation.
        /// </summary>
        private int dir;
        /// <summary>
        /// Size and x offset of the barrel sprite for one flash frame; the recoil look comes from
        /// swapping these values per frame.
        /// </summary>
        private struct paoXingBianInfo
        {
            public int width;
            public int height;
            public int xPos;
            public float alpha;

            public paoXingBianInfo(int w, int h, int x, int a = 0)
            {
                width = w;
                height = h;
                xPos = x;
                alpha = a;
            }
        }

        /// <summary>
        /// Slot transforms; a slot is taken when it carries a GameObjectData that holds an id, and
        /// free when it has none.
        /// </summary>
        public Transform[] ShaoBing;
        public Transform ShaoBingChaoXiang;
        public Transform fishChaoXiang;
        int ShaoBingIndex = 0;
        int fxDirection;

        private GameObject m_wingObj = null;
        private int m_preWingId = 0;

        /// <summary>
        /// Indexed by flash frame 0 to 4 in Update. Entry 0 is the rest pose (270×320 at x 100);
        /// frame 1 pulls the barrel in to x 60, and frames 2 to 4 step back toward 100.
        /// </summary>
        private List<paoXingBianInfo> paoInfoArray = new List<paoXingBianInfo>()
        {
            new paoXingBianInfo(270, 320, 100),
            new paoXingBianInfo(203, 280, 60),
            new paoXingBianInfo(220, 330, 70),
            new paoXingBianInfo(237, 328, 80),
            new paoXingBianInfo(254, 324, 90)
        };

        /// <summary>
        /// Same frame indexing as paoInfoArray, applied to the buff overlay so it follows the
        /// barrel during recoil.
        /// </summary>
        private List<paoXingBianInfo> paoBuffInfoArray = new List<paoXingBianInfo>()
        {
            new paoXingBianInfo(270, 230, 126),
            new paoXingBianInfo(202, 202, 85),
            new paoXingBianInfo(220, 238, 95),
            new paoXingBianInfo(237, 236, 105),
            new paoXingBianInfo(254, 233, 115)
        };

        /// <summary>
        /// Tracked state of the popup menu; HidePaoMenu and OpenPaoMenu preset it so that the
        /// toggle lands on the wanted state.
        /// </summary>
        bool isPanelPaoMenuShow = false;
        private GameObject scaleGO = null;
        private int tmpVipLevel = 0;
        /// <summary>
        /// Shared throttle timestamp in DateTime ticks for both the too-many-bullets toast and the
        /// not-enough-gold toast.
        /// </summary>
        private long lastCheckTicks = 0;
        /// <summary>
        /// Only ever keyed by owner.Id; SendFireCMD resets the count to 0 and recounts it on each
        /// check.
        /// </summary>
        private Dictionary<int, int> userBulletCount = new Dictionary<int, int>();

        /// <summary>
        /// Returns null when no local role exists, or when its seat isn't found.
        /// </summary>
        public static Cannon GetRolePao()
        {
            if (User.Role == null)
            {
                return null;
            }
            else
            {
                return GetUserPao((uint) User.Role.Id);
            }
        }

        /// <summary>
        /// Finds the seat object through Director and reads its Cannon component; returns null for
        /// a user with no seat.
        /// </summary>
        public static Cannon GetUserPao(uint userId)
        {
            if (Director.GotUserPit(userId) != null)
            {
                return Director.GotUserPit(userId).GetComponent<Cannon>();
            }
            else
            {
                return null;
            }
        }

        public static void ClearUserPao()
        {
            UserPaoMap.Clear();
        }

        /// <summary>
        /// Hooks up buttons and event listeners and sets the first visuals. ChangePaoSprite runs
        /// here only if SetOwner already ran before Start.
        /// </summary>
        void Start()
        {
            // In the boss mode of this tower game, the gold and diamond labels are swapped for
            // differently named labels found three levels up the hierarchy.
            if (Game.GetOne().GetGameType() == GameType.NewPaTa_BossModel)
            {
                labelCurrGold = Global.FindChild<UILabel>(labelCurrGold.transform.parent.parent.parent.transform,
                    "BossModel_GoldLabel");
                labelCurrZuan = Global.FindChild<UILabel>(labelCurrGold.transform.parent.parent.parent.transform,
                    "BossModel_DiamondLabel");
            }

            if (FunctionButton != null)
            {
                UIEventListener.Get(FunctionButton).onClick = TogglePaoMenu;
            }

            // Keeps the flash speed tied to the current fire rate so one flash cycle fits one
            // shot.
            huoFramePerSec = MousePos.bulletPerSec * spriteHuoNum;

            if (pochan != null)
            {
                pochan.SetActive(false);
            }

            if (owner != null)
            {
                ChangePaoSprite();
                ChangeHuoSprite();
            }

            if ((buttonAddCannonBullet != null) && (buttonDecCannonBullet != null))
            {
                UIEventListener.Get(buttonAddCannonBullet).onClick = OnAddCannonBullet;
                UIEventListener.Get(buttonDecCannonBullet).onClick = OnDecCannonBullet;
            }

            if (buttonChongZhi != null)
            {
                UIEventListener.Get(buttonChongZhi).onClick = OnChongZhi;
            }

            if (PaoUnlockSprite)
            {
                UIEventListener.Get(PaoUnlockSprite).onClick = Showunlock;
            }

            // Starts with the buff overlay hidden; SetPaoSturt or the skill effects show it again.
            ShowPaoBuff(false);

            if (GoldIcon)
            {
                if (Game.GetOne().isPlayingJuLong())
                {
                    GoldIcon.spriteName = "7";
                }

                if (Game.GetOne().isPlayingShenMi())
                {
                    GoldIcon.spriteName = "8";
                }
            }

            // UnlockCannonSuccess has two listeners here: the static multiple update and
            // SetLockActivite. Only SetLockActivite is removed in OnDestroy.
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UnlockCannonSuccess, updateMaxCannonMulti);
            // Sign of the rotation quaternion's z component; a zero z counts as −1.
            dir = pao.transform.localRotation.z > 0 ? 1 : -1;
            fxDirection = pao.transform.localRotation.z > 0 ? 1 : -1;
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserVipLevelUp, VipLevelUp);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UnlockCannonSuccess, SetLockActivite);
        }

        /// <summary>
        /// The VIP copy is deferred through DelayedTask together with a predicate on owner, so it
        /// doesn't dereference a seat with no owner; only the local user's VIP is refreshed.
        /// </summary>
        private void VipLevelUp(object o)
        {
            DelayedTask.Instance.AddDelayedTask(delegate
                {
                    if (owner.Id == UserInfoModel.Instance.Id)
                    {
                        owner.Vip = UserInfoModel.Instance.UserInfo.Vip;
                    }
                }, () => { return owner != null; });
        }

        /// <summary>
        /// Claims the first free slot by tagging it with the id and returns it; returns null when
        /// all slots are taken.
        /// </summary>
        public Transform GetShaoBingPos(int id)
        {
            for (int i = 0; i < ShaoBing.Length; i++)
            {
                if (ShaoBing[i].GetComponent<GameObjectData>() == null)
                {
                    // Adding the component is what marks the slot as taken; IsShaoBingPos and
                    // SetShaoBingPos read the id back from it.
                    ShaoBing[i].gameObject.AddComponent<GameObjectData>().SetValue(id);
                    return ShaoBing[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Releases every slot tagged with the id; several slots with the same id are all freed.
        /// </summary>
        public void SetShaoBingPos(int id)
        {
            for (int i = 0; i < ShaoBing.Length; i++)
            {
                if (null != ShaoBing[i].GetComponent<GameObjectData>() &&
                    id == (int) ShaoBing[i].GetComponent<GameObjectData>().Data)
                {
                    // Unity runs Destroy after the current update loop, so within this frame the
                    // slot still reads as taken.
                    UnityEngine.Object.Destroy(ShaoBing[i].GetComponent<GameObjectData>());
                    ShaoBingIndex--;
                }
            }
        }

        /// <summary>
        /// True if the fish's id is stored in any slot.
        /// </summary>
        public bool IsShaoBingPos(FishBase pos)
        {
            for (int i = 0; i < ShaoBing.Length; i++)
            {
                if ((null != ShaoBing[i].GetComponent<GameObjectData>()) &&
                    (pos.Data.id == (int) ShaoBing[i].GetComponent<GameObjectData>().Data))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes listeners and cancels the pending skill timers so none of them runs against a
        /// destroyed cannon.
        /// </summary>
        private void OnDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.IsFire, PlayPaoFireAnim);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.KuangBaoPrepare, PlayKuangBaoAnim);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.SuoDingPrepare, PlaySuoDingAnim);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.LoadingPanelClose, PlayStart);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.UserVipLevelUp, VipLevelUp);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.UnlockCannonSuccess, SetLockActivite);
            GlobalTaskQueue.RemoveTask(lastSuoDingDelayTask);
            GlobalTaskQueue.RemoveTask(lastKuangBao1DelayTask);
            GlobalTaskQueue.RemoveTask(lastKuangBao2DelayTask);
            GlobalTaskQueue.RemoveTask(lastBeiDongKuangBaoDelayTask);
        }

        /// <summary>
        /// Starts the entry aim animation only when the id passed in is this seat's owner;
        /// Director.ComeInSceneID is passed from SetSpecialSpinePaoSturt.
        /// </summary>
        public IEnumerator PlayMyPaoStartAnim(int id)
        {
            if (!spinePao)
            {
                yield break;
            }

            if (id != owner.Id) //这里是用户id
            {
                yield break;
            }

            spinePao.GetComponent<SpineCannonAimController>().StartAim();
        }

        /// <summary>
        /// Listener for the loading panel closing. It reveals a spine cannon that ShowSpinePao left
        /// hidden and plays its idle aim; a cannon already shown is left alone.
        /// </summary>
        private void PlayStart(object o)
        {
            if (spinePao != null && spinePao.GetComponent<MeshRenderer>().enabled == false)
            {
                spinePao.GetComponent<MeshRenderer>().enabled = true;
                spinePao.GetComponent<SkeletonAnimation>().enabled = true;
                spinePao.GetComponent<SpineCannonAimController>().PlayIdelAim();
                if (owner.Id == UserInfoModel.Instance.Id)
                {
                    IsStartAimPlayEnd = false;
                }
            }
        }

       

        /// <summary>
        /// The payload is "flag_userId": flag 1 means firing and any other flag means idle. Events
        /// for other users and for non-type-1 spine cannons are ignored.
        /// </summary>
        private void PlayPaoFireAnim(object o)
        {
            if (int.Parse(o.ToString().Split('_')[1]) != owner.Id) return;
            if (CannonModel.Instance.IsSpineCannon(cannonId) != 1) return;
            if (int.Parse(o.ToString().Split('_')[0]) == 1)
            {
                var now =  System.DateTime.Now.Ticks;
                // DateTime ticks are 100 ns, so 10,000,000 is one second. oldTime is refreshed on
                // every flag-1 event, so the fire animation restarts only after a gap of more than
                // a second since the last one.
                if(oldTime == 0 || now - oldTime > 10000000)
                    spinePao.GetComponent<SpinePuTongCannon>().PlayKaiPaoAnimation();
                oldTime = System.DateTime.Now.Ticks;
            }
            else
            {
                spinePao.GetComponent<SpinePuTongCannon>().PlayIdelAnimation();
            }
        }

        /// <summary>
        /// Same "flag_userId" payload. Flag 1 plays the KuangBao fire animation and shows the spine
        /// barrel; any other flag plays the aim animation backwards.
        /// </summary>
        private void PlayKuangBaoAnim(object o)
        {
            if (int.Parse(o.ToString().Split('_')[1]) != owner.Id) return;
            if (!spinePao) return;
            // A repeated start while already in KUANGBAO status is dropped; a flag of 0 always
            // passes, so the reverse animation is never blocked.
            if (spinePao.GetComponent<SpineCannonAimController>().NowStatus == SpineAimStatus.KUANGBAO &&
                int.Parse(o.ToString().Split('_')[0]) != 0)
            {
                return;
            }

            if (int.Parse(o.ToString().Split('_')[0]) == 1)
            {
                spinePao.GetComponent<SpineCannonAimController>().FireAnim("KuangBao");
                if (SpinePaoGuan)
                {
                    SpinePaoGuan.gameObject.SetActive(true);
                    SpinePaoGuan.GetComponent<MeshRenderer>().enabled = true;
                    SpinePaoGuan.GetComponent<SkeletonAnimation>().enabled = true;
                    SpinePaoGuan.SetDaiJi();
                }
            }
            else
            {
                spinePao.GetComponent<SpineCannonAimController>().BackwardsPlay();
            }
        }

        /// <summary>
        /// Mirrors PlayKuangBaoAnim for SuoDing, except that a flag other than 1 goes back to the
        /// idle aim instead of reversing.
        /// </summary>
        private void PlaySuoDingAnim(object o)
        {
            if (int.Parse(o.ToString().Split('_')[1]) != owner.Id) return;
            if (!spinePao) return;
            if (spinePao.GetComponent<SpineCannonAimController>().NowStatus == SpineAimStatus.SUODING &&
                int.Parse(o.ToString().Split('_')[0]) != 0)
            {
                return;
            }

            if (int.Parse(o.ToString().Split('_')[0]) == 1)
            {
                spinePao.GetComponent<SpineCannonAimController>().FireAnim("SuoDing");
                if (SpinePaoGuan)
                {
                    SpinePaoGuan.gameObject.SetActive(true);
                    SpinePaoGuan.GetComponent<MeshRenderer>().enabled = true;
                    SpinePaoGuan.GetComponent<SkeletonAnimation>().enabled = true;
                    SpinePaoGuan.SetDaiJi();
                }
            }
            else
            {
                spinePao.GetComponent<SpineCannonAimController>().PlayIdelAim();
            }
        }

        /// <summary>
        /// Copies the unlocked multiple into the role's max and shows it on the local cannon's
        /// label; it assumes a local role and its cannon exist.
        /// </summary>
        public static void updateMaxCannonMulti(object o)
        {
            User.Role.MaxCannonMul = UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple;
            GetRolePao().UpdateBulletTypeScore(UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple);
        }

        /// <summary>
        /// Type 1 or 2 picks the sprite "paoBuff1" or "paoBuff2"; aim-controller spine cannons
        /// (type 2) never show the overlay.
        /// </summary>
        private void ShowPaoBuff(bool isShow = true, int type = 1)
        {
            if (CannonModel.Instance.IsSpineCannon(cannonId) == 2) return;
            paoBuffSprite.spriteName = "paoBuff" + type;
            paoBuffSprite.gameObject.SetActive(isShow);
            paoBuffBottom.SetActive(isShow);
        }

        /// <summary>
        /// button is null when HidePaoMenu or OpenPaoMenu calls this, and a real object when the
        /// function button is clicked.
        /// </summary>
        private void TogglePaoMenu(GameObject button)
        {
            // A stunned player in the tower mode can't open the menu.
            if (Game.GetOne().IsPlayNewPaTa() &&
                PlayerStatus.GetPlayerStatus((uint) owner.Id).IsDizziness)
            {
                return;
            }

            // In this mode a click opens the change-cannon panel directly instead of the menu, and
            // programmatic calls with a null button do nothing.
            if (Game.GetOne().isPlayBaiGuiYeXing())
            {
                if (button == null)
                {
                    return;
                }

                panelPaoMenu.transform.Find("changePao").GetComponent<ChangePaoButton>().OnOpenPanel(null);
                return;
            }

            if (panelPaoMenu != null)
            {
                isPanelPaoMenuShow = !isPanelPaoMenuShow;

                // The chat entry is shown only outside story and boss modes, when chat is enabled
                // and for a cps id other than 1087; this is re-checked on every toggle.
                panelPaoMenu.transform.Find("Chat").gameObject.SetActive(!(Game.GetOne().IsPlay_JuQingOrBoss()) &&
                                                                         FunctionMenu.isOpenChat() &&
                                                                         ProductSetting.cpsId != 1087);
                panelPaoMenu.SetActive(isPanelPaoMenuShow);
            }
        }
        
        /// <summary>
        /// Presets the flag to true so the toggle flips it to false and hides the menu whatever its
        /// state was.
        /// </summary>
        public void HidePaoMenu()
        {
            isPanelPaoMenuShow = true;
            TogglePaoMenu(null);
        }
        
        /// <summary>
        /// Presets the flag to false so the toggle flips it to true and shows the menu.
        /// </summary>
        public void OpenPaoMenu()
        {
            isPanelPaoMenuShow = false;
            TogglePaoMenu(null);
        }

        /// <summary>
        /// ZhanWei is shown only while this seat is disabled; OnEnable hides it again.
        /// </summary>
        void OnDisable()
        {
            if (ZhanWei != null)
                ZhanWei.SetActive(true);
        }

        void OnEnable()
        {
            if (ZhanWei != null)
                ZhanWei.SetActive(false);
            MousePos.isPosFire = true;
        }

        /// <summary>
        /// At a multiple of 1000 or more, the player gets a toast pointing to forging; below that,
        /// the unlock panel opens. Both paths first step the multiple back down.
        /// </summary>
        void Showunlock(GameObject go)
        {
            if (UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple >= 1000)
            {
                MessageToast.Show("请到大厅【锻造】更高炮倍");
                OnDecCannonBullet(null);
            }
            else
            {
                OnDecCannonBullet(null);
                SOLMEREN.Forge.ForgeController.Instance.ShowunlockPanel();
            }
        }

        /// <summary>
        /// The newbie guide blocks the shop. In the JuLong and ShenMi modes the button does
        /// nothing; elsewhere it opens the gold mall.
        /// </summary>
        private void OnChongZhi(GameObject go)
        {
            if (SOLMEREN.Newbie.NewbieGuide.newbieTips())
            {
                return;
            }

            if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingShenMi())
            {
            }
            else
            {
                ShoppingMallController.Instance.ShowNormalMallPanel(MallType.Gold);
            }
        }

        /// <summary>
        /// Steps the local role's multiple up. The menu is hidden and the switch animation and
        /// sound play before the mode checks, so they run even when no change follows.
        /// </summary>
        public void OnAddCannonBullet(GameObject button)
        {
            if (SOLMEREN.Newbie.NewbieGuide.newbieTips())
            {
                return;
            }

            if (Game.GetOne().isPlayingShenHaiXunBaoSai())
            {
                return;
            }

            HidePaoMenu();
            showQieHuan();
            SoundCommon.PlayChangeCannon();

            // In DaJiang modes, when the next multiple would be below 1000, it goes to 1000 if the
            // player has unlocked at least 1000; otherwise the click changes nothing.
            if (Game.GetOne().isPlayingDaJiangType())
            {
                if (CannonModel.Instance.GetNextMul(User.Role.CurrCannonMul) < 1000)
                {
                    if (UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple >= 1000)
                    {
                        User.Role.CurrCannonMul = 1000;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    User.Role.CurrCannonMul = CannonModel.Instance.GetNextMul(User.Role.CurrCannonMul);
                }
            }
            else
            {
                User.Role.CurrCannonMul = CannonModel.Instance.GetNextMul(User.Role.CurrCannonMul);
            }

            // Refreshes the label and the owner's multiple, then shows the lock icon if the new
            // multiple is above the unlocked one.
            UpdateBulletTypeScore(User.Role.CurrCannonMul);
            SetLockActivite(null);
            ClickMonitor.recordClick(ClickMonitorType.pao_mutil_add);
        }

        /// <summary>
        /// The lock icon is visible only while the current multiple exceeds the unlocked multiple;
        /// for example, current 500 with 300 unlocked shows it.
        /// </summary>
        public void SetLockActivite(object o)
        {
            if (PaoUnlockSprite)
            {
                PaoUnlockSprite.SetActive(User.Role.CurrCannonMul > UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple);
            }
        }

        /// <summary>
        /// Steps the multiple down, with the same guards and effects as OnAddCannonBullet.
        /// </summary>
        public void OnDecCannonBullet(GameObject button)
        {
            if (SOLMEREN.Newbie.NewbieGuide.newbieTips())
            {
                return;
            }

            if (Game.GetOne().isPlayingShenHaiXunBaoSai())
            {
                return;
            }

            HidePaoMenu();
            showQieHuan();
            SoundCommon.PlayChangeCannon();
            // In DaJiang modes, a step that would go below 1000 jumps to the player's unlocked
            // multiple, but only if that is at least 1000; otherwise the multiple stays.
            if (Game.GetOne().isPlayingDaJiangType())
            {
                if (CannonModel.Instance.GetLastMul(User.Role.CurrCannonMul, false) < 1000)
                {
                    if (UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple >= 1000)
                    {
                        User.Role.CurrCannonMul = UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple;
                    }
                }
                else
                {
                    User.Role.CurrCannonMul = CannonModel.Instance.GetLastMul(User.Role.CurrCannonMul, false);
                }
            }
            else
            {
                User.Role.CurrCannonMul = CannonModel.Instance.GetLastMul(User.Role.CurrCannonMul, false);
            }

            UpdateBulletTypeScore(User.Role.CurrCannonMul);
            // Stepping down always hides the lock icon without the comparison SetLockActivite
            // makes.
            PaoUnlockSprite.SetActive(false);
            ClickMonitor.recordClick(ClickMonitorType.pao_mutil_del);
        }

        /// <summary>
        /// Over 0.1 s the barrel shrinks to half size while the multiple label grows to 1.5×; a
        /// queued task then reverses both after 0.1 s.
        /// </summary>
        public void showQieHuan()
        {
            GameObject labelScore = transform.Find("paoTypeScore").gameObject;
            TweenUtil.TweenScale(pao, Vector3.one, Vector3.one * 0.5f, 0.1f, 0, UITweener.Style.Once);
            TweenUtil.TweenScale(labelScore,
                Vector3.one,
                Vector3.one * 1.5f, 0.1f, 0, UITweener.Style.Once);
            GlobalTaskQueue.AddTask(delegate
            {
                TweenUtil.TweenScale(pao, Vector3.one * 0.5f, Vector3.one, 0.1f, 0,
                    UITweener.Style.Once);
                TweenUtil.TweenScale(labelScore,
                    Vector3.one * 1.5f,
                    Vector3.one, 0.1f, 0, UITweener.Style.Once);
            }, 0.1f);
        }

        // Update is called once per frame
        void Update()
        {
            // While the owner holds a lock skill and the locked fish still exists, the barrel aims
            // at that fish and the lock line is drawn; otherwise the line is hidden unless the
            // newbie guide holds its own lock.
            if (owner != null && owner.IsLocked && FishManager.Instance.fishMap.ContainsKey(owner.lockFishId))
            {
                var mousePos = FishManager.Instance.GetFish(owner.lockFishId).GetFishPos();
                var fishPos = FishManager.Instance.GetFish(owner.lockFishId).GetFishPos();
                float X = mousePos.x - PitX;
                float Y = mousePos.y - PitY;

                // atan gives −π/2 to π/2, so adding π when the target is to the left keeps the
                // true direction; for X = −100 and Y = 100, atan(−1) = −π/4 becomes 3π/4 (135°).
                RotationHudu = Mathf.Atan(Y / X);
                if (X < 0)
                {
                    RotationHudu = RotationHudu + Mathf.PI;
                }

                ShowPaopao(fishPos);
            }
            else if (!Newbie.NewbieGuide.isLocked)
            {
                HidePaopao();
            }

            // Runs every frame, so the barrel follows whichever angle was set last by lock aim,
            // press aim, Fire or the hotkeys.
            rz = RotationHudu * 180 / Mathf.PI;
            pao.transform.localEulerAngles = new Vector3(0, 0, rz);

            if (isFiring)
            {
                // For the local seat, while firing and not firing by space bar, the barrel follows
                // the press point converted to default screen coordinates, except during the
                // newbie guide.
                if (User.Role != null && paoSeat == User.Role.Pit && !MousePos.GetOne().isSpaceFire)
                {
                    if (!Newbie.NewbieGuide.GetNewbieState())
                    {
                        Vector3 pressPos = MousePos.GetOne().getPressPos();
                        pressPos = PositionUtil.RealPos2Default(pressPos);
                        RotationHudu = getHuduByPos(pressPos);
                    }
                }

                time = time + Time.deltaTime;
                huoFramePerSec = MousePos.bulletPerSec * spriteHuoNum;
                // With 25 frames per second, 0.1 s into the shot gives frame 2 before the shift
                // below.
                int spriteIndex = (int) (time * huoFramePerSec);
                // The +1 shift makes the first frame after firing show flash 1. Passing the last
                // flash gives 0: the flash cycle is over and firing stops. At 25 frames per
                // second that happens at 0.16 s.
                spriteIndex = (spriteIndex + 1 >= spriteHuoNum) ? 0 : spriteIndex + 1;
                if (huo != null && cannonId != 222)
                {
                    ChangeHuoSprite(spriteIndex);
                }

                if (spriteIndex == 0)
                {
                    isFiring = false;
                    time = 0;
                }

                // Sprite cannons show recoil by resizing and moving the barrel and buff sprites to
                // the frame's entry in the two tables.
                if (spinePao == null)
                {
                    paoSprite.width = paoInfoArray[spriteIndex].width;
                    paoSprite.height = paoInfoArray[spriteIndex].height;
                    paoSprite.transform.localPosition =
                        new Vector3(paoInfoArray[spriteIndex].xPos, 0, 0);

                    paoBuffSprite.width = paoBuffInfoArray[spriteIndex].width;
                    paoBuffSprite.height = paoBuffInfoArray[spriteIndex].height;
                    paoBuffSprite.transform.localPosition =
                        new Vector3(paoBuffInfoArray[spriteIndex].xPos, 0, 0);
                }
                else
                {
                    // Spine cannons play their fire animation instead; type 1 uses the basic
                    // cannon component.
                    if (CannonModel.Instance.IsSpineCannon(cannonId) == 1)
                    {
                        spinePao.GetComponent<SpinePuTongCannon>().PlayKaiPaoAnimation();
                    }

                    // The spine barrel picks its fire style from the skill state, with KuangBao
                    // taking priority over SuoDing and both over normal.
                    if (SpinePaoGuan)
                    {
                        SpinePaoGuan.KaiPao(Singleton<SkillModel>.Instance.isKuangBao
                            ? FireType.KuangBao
                            : Singleton<SkillModel>.Instance.isSuoDing
                                ? FireType.SuoDing
                                : FireType.PuTong);
                    }
                }

                lastFireTick = ServerTime.GetOne().GetLocalTimeTick();
            }

            // Everything below up to the VIP check only runs for the local player's seat.
            if (null != owner && owner.Id == User.Role.Id)
            {
                // A balance of exactly 0 shows the bankrupt marker; SetPoChan skips the work when
                // the state hasn't changed.
                if (User.Role.Money1 == 0)
                {
                    SetPoChan();
                }
                else
                {
                    SetPoChan(false);
                }

                // Gold shown depends on the mode: the score in friendly matches and DaoDanDuoBao,
                // bullet count as the diamond value in DaoDanDuoBao, and in JuLong/ShenMi the
                // balance minus OutsideGold floored at 0 (Money1 500 with OutsideGold 800 shows
                // 0).
                long showGold = User.Role.GetShowGold();
                long showDiamond = User.Role.GetShowMoney2();
                if (Game.GetOne().isPlayingFriendlyMatch())
                {
                    showGold = User.Role.UserScore;
                }
                else if (Game.GetOne().isPlayingDaoDanDuoBao())
                {
                    showGold = User.Role.UserScore;
                    showDiamond = User.Role.BulletCounts;
                }
                else if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingShenMi())
                {
                    showGold = Math.Max(0, User.Role.Money1 - User.Role.OutsideGold);
                }

                labelCurrGold.text = showGold.ToString();
                UpdateDiamond(showDiamond);
                if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingShenMi())
                {
                    LongJingModel.Instance.LongJingNum = showGold;
                }
            }

            // tmpVipLevel caches the last VIP level drawn, so the widget is only updated when the
            // owner's level changes.
            if (null != owner && tmpVipLevel != owner.Vip && widgetVip != null)
            {
                widgetVip.setVipLv(owner.Vip);
                widgetVip.gameObject.SetActive(true);
                tmpVipLevel = owner.Vip;
            }

            // Runs for every seat, local or not, after the local labels are set.
            FireWaitingListBullet();
        }

        public GameObject lockPaopao;
        public GameObject lockGuang;

        /// <summary>
        /// Pulses the gold label up to 1.2× over 0.5 s, then ScaleToMin brings it back.
        /// </summary>
        public void GoldScaleAnimate()
        {
            scaleGO = labelCurrGold.gameObject;
            Hashtable ht = new Hashtable();
            ht.Add("scale", Vector3.one * 1.2f);
            ht.Add("time", 0.5f);
            ht.Add("easeType", iTween.EaseType.easeInElastic);
            // iTween calls the complete handler by its name on this gameObject, so renaming
            // ScaleToMin would silently stop the shrink back.
            ht.Add("oncomplete", "ScaleToMin");
            ht.Add("oncompletetarget", this.gameObject);
            ht.Add("oncompleteparams", scaleGO);
            iTween.ScaleTo(scaleGO, ht);
        }

        public void ScaleToMin(GameObject go)
        {
            Hashtable ht = new Hashtable();
            ht.Add("scale", Vector3.one);
            ht.Add("time", 0.5f);
            ht.Add("easeType", iTween.EaseType.easeInElastic);
            iTween.ScaleTo(go, ht);
        }

        /// <summary>
        /// Hotkey turn in 0.1 rad steps. The bounds are checked before the step, so the angle can
        /// end one step past them; 3.15 turning left becomes 3.25.
        /// </summary>
        public void HotKeyRotation(bool isLeft)
        {
            if (!isLeft && RotationHudu <= 0)
            {
                return;
            }
            else if (isLeft && RotationHudu >= 3.2)
            {
                return;
            }

            if (isLeft)
            {
                RotationHudu += 0.1f;
            }
            else
            {
                RotationHudu -= 0.1f;
            }
        }

        /// <summary>
        /// Records the shot angle and starts the flash cycle that Update plays.
        /// </summary>
        public void Fire(float rotation)
        {
            RotationHudu = rotation;
            isFiring = true;
        }

        /// <summary>
        /// Plays the base fire sound only for the local player's own cannon.
        /// </summary>
        public void FireSound()
        {
            if (User.Role != null && owner != null && owner.Id == User.Role.Id)
            {
                SoundCommon.PlayPaoBase();
            }
        }

        /// <summary>
        /// Turns a press position into a barrel angle from this seat's origin, clamped to between
        /// 5° and 175°.
        /// </summary>
        public float getHuduByPos(Vector3 pos)
        {
            // A (0,0) position keeps the current angle instead of computing one.
            if (pos.x == 0 && pos.y == 0)
            {
                return RotationHudu;
            }

            float X = pos.x - PitX;
            float Y = pos.y - PitY;

            // A target straight above or below gives X = 0, so Y/X is ±infinity and atan returns
            // ±π/2.
            float rotationHudu = Mathf.Atan(Y / X);

            if (X < 0)
            {
                rotationHudu = rotationHudu + Mathf.PI;
            }

            // The clamp keeps the barrel above the horizontal: a target at 200° is held at 175°,
            // and one at −30° is held at 5°.
            float maxHudu = PositionUtil.Jiaodu2Hudu(175);
            if (rotationHudu > maxHudu)
            {
                rotationHudu = maxHudu;
            }

            float minHudu = PositionUtil.Jiaodu2Hudu(5);
            if (rotationHudu < minHudu)
            {
                rotationHudu = minHudu;
            }

            return rotationHudu;
        }

        /// <summary>
        /// Local fire gate. It returns false without spending anything when a check fails;
        /// otherwise it deducts the cost from Money1 before the request is sent.
        /// </summary>
        public bool SendFireCMD(Vector3 pos)
        {
            // The per-player count is only taken when more than 20 bullets exist on screen; it
            // counts this owner's Bullet or Bullet_222 objects.
            if (Bullet.bulletMap.Count > maxBulletCount)
            {
                userBulletCount[owner.Id] = 0;
                foreach (KeyValuePair<int, GameObject> bulletPair in Bullet.bulletMap)
                {
                    if (bulletPair.Value.GetComponent<Bullet>() != null)
                    {
                        if (bulletPair.Value.GetComponent<Bullet>().ownerId == owner.Id)
                        {
                            userBulletCount[owner.Id]++;
                        }
                    }
                    else
                    {
                        // A map entry with no Bullet component is read as a Bullet_222.
                        if (bulletPair.Value.GetComponent<Bullet_222>().ownerId == owner.Id)
                        {
                            userBulletCount[owner.Id]++;
                        }
                    }
                }

                if (userBulletCount[owner.Id] > maxUserBulletCount)
                {
                    if (DateTime.Now.Ticks > lastCheckTicks + 100000000) //up to 10s
                    {
                        lastCheckTicks = DateTime.Now.Ticks;
                        MessageToast.Show("屏幕内出现子弹数量过多，请休息一下");
                    }

                    return false;
                }
            }

            // While a warhead skill waits for a target, a click clears the lock target and no
            // bullet is fired.
            if (Singleton<SkillModel>.Instance.isDanTouReady)
            {
                if (User.Role != null)
                {
                    User.Role.lockFishId = 0;
                }

                YLog.Log("处于弹头准备状态，请选择一个黄金鱼");
                return false;
            }

            // Outside DaoDanDuoBao, a current multiple above the unlocked max is refused.
            if (!Game.GetOne().isPlayingDaoDanDuoBao())
            {
                if (User.Role.CurrCannonMul > User.Role.MaxCannonMul)
                {
                    return false;
                }
            }

            // Base cost is the current multiple. KuangBao 2 triples it and KuangBao 1 doubles it,
            // so multiple 100 under KuangBao 1 costs 200.
            int cost = User.Role.CurrCannonMul;
            if (Game.GetOne().isPlayingJingDianType())
            {
                // At zero gold with fewer than 1 bullet left, the bankrupt event is posted and the
                // shop opens automatically unless relief funds are pending; the shot is still
                // judged by the checks below.
                if (User.Role.Money1 == 0)
                {
                    if (User.Role.getBulletNum() < 1)
                    {
                        MessageCenter.Instance.PostEvent(eGameLogicEventType.PoChan);
                        if (!SOLMEREN.JiuJiJin.JiuJiJinController.Instance.hasJiuJiJinWaiting)
                        {
                            ShoppingMallController.Instance.AutoShow();
                        }
                    }
                }

                long consumeGold = 0;
                if (User.Role.isBigLocked2)
                {
                    consumeGold = 3 * cost;
                }
                else if (User.Role.isBigLocked)
                {
                    consumeGold = 2 * cost;
                }
                else
                {
                    consumeGold = cost;
                }

                // With more gold than the scene's minimum multiple but a cost below it (minimum
                // 50, cost 10, gold 1000), the auto-change panel opens and the shot is refused.
                int minCannonNum = Singleton<CfgModel>.Instance.GetCfgScene((int) Game.GetOne().GetGameType()).MinCannon;
                if (User.Role.Money1 > minCannonNum && cost < minCannonNum)
                {
                    AutoChangePaoPanel.Show();
                    return false;
                }

                // When the shot costs more than the balance, auto fire and lock auto fire are
                // turned off; the change panel only opens if some gold remains.
                if (consumeGold > User.Role.Money1)
                {
                    if (User.Role.Money1 != 0)
                    {
                        AutoChangePaoPanel.Show();
                    }

                    MousePos.SetAutoFire(false);
                    MousePos.SetLockAutoFire(false);
                    return false;
                }

                // The deduction repeats the multiplier choice made above for consumeGold.
                if (User.Role.isBigLocked2)
                {
                    User.Role.Money1 = User.Role.Money1 - 3 * cost;
                }
                else if (User.Role.isBigLocked)
                {
                    User.Role.Money1 = User.Role.Money1 - 2 * cost;
                }
                else
                {
                    User.Role.Money1 = User.Role.Money1 - cost;
                }
            }
            else if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingShenMi())
            {
                // JuLong and ShenMi use the same multipliers. A shot they can't pay for stops auto
                // fire and shows a mode-specific error toast at most once every 3 seconds
                // (30,000,000 ticks).
                long consumeGold = 0;
                if (User.Role.isBigLocked2)
                {
                    consumeGold = 3 * cost;
                }
                else if (User.Role.isBigLocked)
                {
                    consumeGold = 2 * cost;
                }
                else
                {
                    consumeGold = cost;
                }

                if (User.Role.Money1 < consumeGold)
                {
                    MousePos.SetAutoFire(false);
                    MousePos.SetLockAutoFire(false);

                    if (DateTime.Now.Ticks > lastCheckTicks + 30000000)
                    {
                        lastCheckTicks = DateTime.Now.Ticks;
                        if (Game.GetOne().isPlayingJuLong())
                        {
                            MessageToast.Show(CfgModel.Instance.GetErrMsg(17000027));
                        }
                        else
                        {
                            MessageToast.Show(CfgModel.Instance.GetErrMsg(17000028));
                        }
                    }

                    return false;
                }
                else
                {
                    User.Role.Money1 = User.Role.Money1 - consumeGold;
                }
            }
            else if (Game.GetOne().isPlayingFriendlyMatch())
            {
                // Friendly matches cost nothing here; firing only stops once the match has ended.
                if (FriendlyMatchModel.Instance.isGameEnd)
                {
                    MousePos.SetAutoFire(false);
                    MousePos.SetLockAutoFire(false);
                    return false;
                }
            }
            else if (Game.GetOne().isPlayingDaoDanDuoBao())
            {
                // DaoDanDuoBao also costs nothing here; its model decides whether firing is
                // allowed.
                if (!DaoDanDuoBaoModel.Instance.isCanFire)
                {
                    MousePos.SetAutoFire(false);
                    MousePos.SetLockAutoFire(false);
                    return false;
                }
            }
            else
            {
                // Default modes charge the same multiplied cost. If it can't be paid, the shop
                // opens and auto fire stops.
                if ((User.Role.isBigLocked2 ? 3 * cost : User.Role.isBigLocked ? 2 * cost : cost) > User.Role.Money1)
                {
                    ShoppingMallController.Instance.AutoShow();
                    MousePos.SetAutoFire(false);
                    MousePos.SetLockAutoFire(false);
                    return false;
                }

                // In DaJiangSai and ShenHaiXunBao contests, a shot with no bullets remaining is
                // refused, even though gold passed the check above.
                if (BuyuDaJiangSaiScene.Instance != null
                    && DaJiangSaiUserModel.Instance.DaJiaSaiUserInfo.RemainBullet <= 0)
                {
                    return false;
                }

                if (ShenHaiXunBaoController.Instance.ShenHaiXunBaoSaiSceneInstance != null
                    && ShenHaiXunBaoModel.Instance.GameStartInfoData.RemainBullet <= 0)
                {
                    return false;
                }

                if (User.Role.isBigLocked2)
                {
                    User.Role.Money1 = User.Role.Money1 - 3 * cost;
                }
                else if (User.Role.isBigLocked)
                {
                    User.Role.Money1 = User.Role.Money1 - 2 * cost;
                }
                else
                {
                    User.Role.Money1 = User.Role.Money1 - cost;
                }
            }

            // Cannon 222 creates a leveled Bullet_222 from the current multiple; all others create
            // a plain Bullet. Both use the clamped angle and the server time.
            int bulletId = cannonId == 222
                ? Bullet_222.Create(User.Role.Id,
                    getHuduByPos(pos),
                    ServerTime.GetOne().GetServerTimeTick(),
                    GetBulletLevel(User.Role.CurrCannonMul))
                : Bullet.Create(User.Role.Id,
                    getHuduByPos(pos),
                    ServerTime.GetOne().GetServerTimeTick());

            // A returned id of −1 means no bullet was created, so no request or shot event is
            // sent.
            if (bulletId != -1)
            {
                GamePuTongNet.Instance.SendFireReq(bulletId, getHuduByPos(pos));
                MessageCenter.Instance.PostEvent(eGameLogicEventType.CannonShot);
            }

            return true;
        }

        /// <summary>
        /// Reads "a|b" from cannon 222's config. With 100|1000, multiple 50 gives level 1, 500
        /// gives 2 and 5000 gives 3; a multiple of 0 or less also falls through to 3.
        /// </summary>
        private int GetBulletLevel(int mul)
        {
            int level = 1;
            var mulsection = CfgModel.Instance.GetCfg_Cannons(222).CannonMulSection;
            var Shendan = int.Parse(mulsection.Split('|')[0]);
            var JiaoyingDan = int.Parse(mulsection.Split('|')[1]);

            level = (mul > 0 && mul <= Shendan) ? 1 : (mul > Shendan && mul <= JiaoyingDan) ? 2 : 3;

            // Passive KuangBao forces level 3 whatever the multiple.
            return owner.isBeiDongKuangBao ? 3 : level;
        }

        /// <summary>
        /// Checks in priority order: cannon 222, then the per-cannon KuangBao name for special
        /// cannons, then KuangBao_2 before KuangBao_1, then Energy, and finally the plain cannon
        /// id.
        /// </summary>
        public string GetCurrentBulletName()
        {
            if (cannonId == 222)
            {
                return cannonId.ToString();
            }

            if (owner != null)
            {
                if (CannonModel.Instance.IsSpecialKuangBao(cannonId))
                {
                    if (owner.isBigLocked2 || owner.isBigLocked)
                    {
                        return "KuangBao_" + cannonId;
                    }
                }
            }

            if (owner != null && owner.isBigLocked2)
            {
                return "KuangBao_2";
            }

            if (owner != null && owner.isBigLocked)
            {
                return "KuangBao_1";
            }

            if (owner != null && owner.isBeiDongKuangBao)
            {
                return "Energy";
            }

            return cannonId.ToString();
        }

        /// <summary>
        /// Returns this so a call can be chained into ChangePaoSprite, as InitAll does.
        /// </summary>
        public Cannon SetSkin(int cId)
        {
            cannonId = cId;

            return this;
        }

        public int GetSkinId()
        {
            return cannonId;
        }

        /// <summary>
        /// Builds names such as "huo_3", or "huo_211_3" for cannons 211 and 212; frame 0 is the one
        /// shown at rest.
        /// </summary>
        public void ChangeHuoSprite(int spriteIndex = 0)
        {
            string cannonKeyStr = String.Empty;
            if (cannonId == 211 || cannonId == 212)
            {
                cannonKeyStr = cannonId + "_";
            }

            huo.spriteName = "huo_" + cannonKeyStr + spriteIndex;
        }

        /// <summary>
        /// Rebuilds the cannon visuals for cannonId. Type 0 uses sprites, type 1 a basic spine
        /// cannon, and type 2 an aim-controller spine cannon with skill animations.
        /// </summary>
        public void ChangePaoSprite()
        {
            string cannonKeyStr = String.Empty;
            if (owner == null)
            {
                cannonKeyStr = "cannon_200";
            }

            cannonKeyStr = "cannon_" + cannonId;

            // Both sprites are hidden first and only re-enabled for the sprite type, so spine
            // cannons never show the flat sprites underneath.
            spritePaotai.gameObject.SetActive(false);
            paoSprite.gameObject.SetActive(false);

            // Switching back to a sprite cannon destroys the spine object's parent, which removes
            // the whole instantiated prefab.
            if (CannonModel.Instance.IsSpineCannon(cannonId) == 0)
            {
                spritePaotai.gameObject.SetActive(true);
                paoSprite.gameObject.SetActive(true);

                if (spinePao)
                {
                    Destroy(spinePao.transform.parent.gameObject);
                    spinePao = null;
                }

                paoSprite.spriteName = cannonKeyStr;

                spritePaotai.spriteName = "bottom_" + cannonId;
                SetPaoSturt();
            }
            else
            {
                // A spine cannon already built for the same id is kept and the method returns
                // early, skipping the setup and listener registration below.
                if (spinePao)
                {
                    int ID = (int) SOLMEREN.Lib.GameObjectData.Get(spinePao).GetValue();
                    if (ID == cannonId) return;
                    Destroy(spinePao.transform.parent.gameObject);
                    spinePao = null;
                }

                ShowSpinePao(cannonId);
                if (spinePao)
                {

                    // Type 1 listens for fire events. Type 2 starts in its entry state and listens
                    // for the skill prepare events and the loading panel close.
                    if (CannonModel.Instance.IsSpineCannon(cannonId) == 1)
                    {
                        SetPaoSturt();
                        MessageCenter.Instance.AddEventListener(eGameLogicEventType.IsFire, PlayPaoFireAnim);
                    }
                    else
                    {
                        IsStartAimPlayEnd = true;
                        SetSpecialSpinePaoSturt();
                        MessageCenter.Instance.AddEventListener(eGameLogicEventType.KuangBaoPrepare, PlayKuangBaoAnim);
                        MessageCenter.Instance.AddEventListener(eGameLogicEventType.SuoDingPrepare, PlaySuoDingAnim);
                        MessageCenter.Instance.AddEventListener(eGameLogicEventType.LoadingPanelClose, PlayStart);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the buff overlay matching the owner's active KuangBao level; KuangBao 2 wins when
        /// both flags are set.
        /// </summary>
        private void SetPaoSturt()
        {
            if (CannonModel.Instance.IsSpineCannon(cannonId) == 2) return;
            if (owner.isBigLocked || owner.isBigLocked2)
            {
                ShowPaoBuff(true, owner.isBigLocked2 ? 2 : 1);
            }
        }

        /// <summary>
        /// Loads the prefab for the skin from Resources and parents it to the barrel, offset 40
        /// along x, at unit scale with no rotation.
        /// </summary>
        private void ShowSpinePao(int id)
        {
            GameObject spine = (GameObject) Instantiate(Resources.Load("Prefab/SpineCannon/SpineCannon_" + id));
            spine.transform.parent = pao.transform;
            spine.transform.localPosition = new Vector3(40, 0, 0);
            spine.transform.localScale = Vector3.one;
            spine.transform.localEulerAngles = Vector3.zero;
            if (CannonModel.Instance.IsSpineCannon(cannonId) == 1)
            {
                spinePao = spine.GetComponentInChildren<SpinePuTongCannon>().gameObject;
                SOLMEREN.Lib.GameObjectData.Get(spinePao).SetValue(id);
            }
            else if (CannonModel.Instance.IsSpineCannon(cannonId) == 2)
            {
                spinePao = spine.GetComponentInChildren<SpineCannonAimController>().gameObject;
                SOLMEREN.Lib.GameObjectData.Get(spinePao).SetValue(id);
                // Aim-controller cannons start hidden and stay invisible until PlayStart or a
                // skill state in SetSpecialSpinePaoSturt enables them.
                spinePao.GetComponent<SkeletonAnimation>().enabled = false;
                spinePao.GetComponent<MeshRenderer>().enabled = false;
                if (id == 222)
                {
                    SpinePaoGuan = spine.GetComponentInChildren<SpineCannonFire>();
                    SpinePaoGuan.gameObject.SetActive(false);
                }
            }

            // Undoes the skeleton asset's import scale so the spine cannon matches UI size; an
            // asset scale of 0.01 gives a local scale of 100.
            if (spinePao && spinePao.GetComponent<SkeletonAnimation>().skeletonDataAsset.scale > 0)
            {
                spinePao.transform.localScale = Vector3.one / spinePao.GetComponent<SkeletonAnimation>().skeletonDataAsset.scale;
            }


        }

        /// <summary>
        /// Resets the aim status to NULL so the prepare events below aren't dropped as repeats. It
        /// then picks the entry animation: KuangBao (active or ready) first, then SuoDing,
        /// otherwise the normal entry coroutine.
        /// </summary>
        public void SetSpecialSpinePaoSturt()
        {
            spinePao.GetComponent<SpineCannonAimController>().NowStatus = SpineAimStatus.NULL;
            if (Singleton<SkillModel>.Instance.isKuangBao || Singleton<SkillModel>.Instance.isKuangBaoReady)
            {
                paoBuffSprite.gameObject.SetActive(false);
                paoBuffBottom.SetActive(false);
                spinePao.GetComponent<MeshRenderer>().enabled = true;
                spinePao.GetComponent<SkeletonAnimation>().enabled = true;
                // This posts the event that PlayKuangBaoAnim on this cannon receives, with flag 1
                // and this owner's id.
                MessageCenter.Instance.PostEvent(eGameLogicEventType.KuangBaoPrepare, 1 + "_" + owner.Id);
                IsStartAimPlayEnd = false; 
            }
            else if (Singleton<SkillModel>.Instance.isSuoDing || Singleton<SkillModel>.Instance.isSuoDingReady)
            {
                spinePao.GetComponent<MeshRenderer>().enabled = true;
                spinePao.GetComponent<SkeletonAnimation>().enabled = true;
                MessageCenter.Instance.PostEvent(eGameLogicEventType.SuoDingPrepare, 1 + "_" + owner.Id);
                IsStartAimPlayEnd = false;
            }
            else 
            {
                StartCoroutine(PlayMyPaoStartAnim(Director.ComeInSceneID));
            }
        }


        /// <summary>
        /// Writes the gold label directly, and in JuLong and ShenMi also stores the value as the
        /// LongJing count.
        /// </summary>
        public void UpdateScore(long currScore)
        {
            labelCurrGold.text = currScore.ToString();
            if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingShenMi())
            {
                LongJingModel.Instance.LongJingNum = currScore;
            }
        }

        /// <summary>
        /// Starts at −1 so the first UpdateDiamond call always writes the label.
        /// </summary>
        private long lastDiamond = -1;

        public void UpdateDiamond(long currDiamond)
        {
            if (currDiamond != lastDiamond)
            {
                lastDiamond = currDiamond;
                if (labelCurrZuan != null)
                {
                    labelCurrZuan.text = currDiamond.ToString();
                }
            }
        }

        public void SetUserAvatar()
        {
            if (spriteAvatar != null)
            {
                spriteAvatar.spriteName = owner.AvatarId.ToString();
            }
        }

        public void SetUserTitle()
        {
            if (spriteTitle != null)
            {
                spriteTitle.spriteName = "userTitle_" + owner.TitleId;
            }
        }

        /// <summary>
        /// Sets the shown and stored multiple. ShenHaiXunBao contests force the scene's minimum
        /// multiple and DaoDanDuoBao forces 10000, whatever value is passed.
        /// </summary>
        public void UpdateBulletTypeScore(int bulletType)
        {
            bool isShenHaiXunBao = Game.GetOne().isPlayingShenHaiXunBaoSai();
            if (isShenHaiXunBao)
            {
                bulletType = Singleton<CfgModel>.Instance.GetCfgScene((int) Game.GetOne().GetGameType()).MinCannon;
            }
            else if (Game.GetOne().isPlayingDaoDanDuoBao())
            {
                bulletType = 10000;
            }

            if (owner != null)
            {
                owner.CurrCannonMul = bulletType;
                // The local role's multiple is only overwritten when this owner is the local user
                // and the user has a seat.
                if (owner.Id == UserInfoModel.Instance.Id && GetUserPao((uint) owner.Id) != null)
                {
                    User.Role.CurrCannonMul = bulletType;
                }
            }

            transform.Find("paoTypeScore").GetComponent<UILabel>().SetText(bulletType.ToString());
        }

        public void SetBigLock(bool isBigLock)
        {
            ShowPaoBuff(isBigLock, 1);
        }

        public void SetBigLock2(bool isBigLock)
        {
            ShowPaoBuff(isBigLock, 2);
        }

        /// <summary>
        /// Score popups appear at this seat's score anchor plus the seat position, in the parent's
        /// local space.
        /// </summary>
        public void ShowScorePanel(long score, string fishName, int level = 0)
        {
            ScorePanel.GetOne(owner.Id, scorePanelPos.localPosition + transform.localPosition, score, fishName, level);
        }

        public void ShowItemPanel(string fishName, int itemId)
        {
            ScorePanel.GetOne(owner.Id, scorePanelPos.localPosition + transform.localPosition, 0, fishName, 1, itemId);
        }

        public Vector3 GetPaoPos()
        {
            return transform.localPosition;
        }

        public Vector3 GetPaoUpPos()
        {
            return scorePanelPos.localPosition + transform.localPosition;
        }

        /// <summary>
        /// Moves the score anchor 150 toward the screen centre along y; an anchor at y 200 becomes
        /// 50, and one at −200 becomes −50.
        /// </summary>
        public Vector3 GetPaoNearUpPos()
        {
            Vector3 paoUpPos = scorePanelPos.localPosition;
            Vector3 paoNearUpPos = new Vector3(paoUpPos.x, paoUpPos.y, 0);
            if (paoUpPos.y > 0)
            {
                paoNearUpPos = new Vector3(paoUpPos.x, paoUpPos.y - 150, 0);
            }
            else
            {
                paoNearUpPos = new Vector3(paoUpPos.x, paoUpPos.y + 150, 0);
            }

            Vector3 paoPos = paoNearUpPos + transform.localPosition;
            return paoPos;
        }

        public Vector3 GetFxPos()
        {
            return fxPos.localPosition + transform.localPosition;
        }

        /// <summary>
        /// Resets every known user's cannon to skin 0 and multiple 0; each user must have a seat,
        /// since the result is used without a null check.
        /// </summary>
        public static void InitAll()
        {
            foreach (var user in UserData.UserMap.Values)
            {
                Cannon pao = GetUserPao((uint) user.Id);
                //炮台初始化
                pao.SetSkin(0).ChangePaoSprite();
                pao.UpdateBulletTypeScore(0);
            }
        }

        /// <summary>
        /// A null user only clears owner; the labels, the info panel and the wing are set up only
        /// for a real user.
        /// </summary>
        public void SetOwner(User user)
        {
            owner = user;
            //vip 等级
            if (user != null && null != widgetVip)
            {
                if (user.Vip > 0)
                {
                    widgetVip.gameObject.SetActive(true);
                    widgetVip.setVipLv(user.Vip);
                }
                else
                {
                    widgetVip.gameObject.SetActive(false);
                }

                //炮台昵称
                labelNick.text = user.NickName;
                // For other players in the listed modes, the nick and info panel start collapsed
                // and a tap on the barrel toggles them, showing VIP level, max multiple and skin
                // name.
                if (owner.Id != User.Role.Id)
                {
                    if (Game.GetOne().isPlayingJingDianType() || Game.GetOne().isPlayingJuLong() ||
                        Game.GetOne().isPlayingShenMi() || Game.GetOne().isPlayingDaJiangType() ||
                        Game.GetOne().isPlayingShenHaiXunBaoSai() ||
                        Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen ||
                        Game.GetOne().isPlayingFriendlyMatch() || Game.GetOne().isPlayingDaoDanDuoBao() ||
                        Game.GetOne().isPlayBaiGuiYeXing())
                    {
                        //隐藏显示炮台信息
                        basicInfo = labelNick.gameObject.transform.parent.gameObject;

                        UIEventListener.Get(pao).onClick = clickHideBasicInfo;
                        basicInfoIsShow = false;
                        hideBasicInfo();

                        Global.FindChild<UILabel>(basicInfo.transform, "LabelLv")
                            .SetText(YLanguage.Translate("贵族") + owner.Vip);
                        basicInfo.transform.Find("Info/LabelMulti").GetComponent<UILabel>()
                            .SetText(owner.MaxCannonMul.ToString());
                        basicInfo.transform.Find("Info/LabelCannon").GetComponent<UILabel>()
                            .SetText(CfgModel.Instance.GetCfgItem(owner.CannonSkin).ItemName);
                    }
                }

                CreateWing(user.wingId, user.Pit);
            }
        }

        //添加翅膀
        public void CreateWing(int id, int pit)
        {
            // Requesting the same wing id again does nothing; a different id destroys the current
            // wing first, and ids of 0 or below leave none attached.
            if (m_preWingId == id)
            {
                return;
            }

            if (m_wingObj != null)
            {
                Destroy(m_wingObj);
            }

            if (id > 0)
            {
                Cfg_Wing cfg = CfgModel.Instance.GetCfg_Wings(id);
                var res = ResManager.Load((ResPrefabEnum) Enum.Parse(typeof(ResPrefabEnum), cfg.PrefabName));
                GameObject wingObj = Instantiate(res) as GameObject;
                wingObj.transform.SetParent(pao.transform, false);
                wingObj.transform.localPosition = new Vector3(40, 0, 0);
                if (wingObj.GetComponent<Renderer>())
                {
                    wingObj.GetComponent<Renderer>().sortingOrder = 195;
                }

                // Seats 1 and 2 are the top-row positions in the seat tables, so their wing is
                // mirrored on y and turned +90° instead of −90°.
                if (pit == 1 || pit == 2)
                {
                    wingObj.transform.localScale = new Vector3(1.5f, -1.5f, 1f);
                    wingObj.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
                }
                else
                {
                    wingObj.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
                    wingObj.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
                }

                m_wingObj = wingObj;
                m_preWingId = id;
            }
        }

        /// <summary>
        /// Coin fly-to targets indexed by owner.Pit (0 to 3); GetCoinPositon returns Vector3.zero
        /// when the lookup throws, for example with no owner or a seat out of range.
        /// </summary>
        List<Vector3> coinPosList = new List<Vector3>()
        {
            new Vector3(1649, 93, 0),
            new Vector3(1651, 1051, 0),
            new Vector3(32, 1051, 0),
            new Vector3(35, 95, 0)
        };

        Vector3 juQingCoinPos = new Vector3(1510,55,-20);
            

        public Vector3 GetCoinPositon()
        {
            try
            {
                // In story mode of the tower game, every seat uses the single juQingCoinPos.
                return Game.GetOne().GetGameType() == GameType.NewPaTa_JuQing ? juQingCoinPos : coinPosList[owner.Pit];
            }
            catch (Exception)
            {
                return Vector3.zero;
            }
        }

        /// <summary>
        /// Shell targets per seat, with the same exception fallback to zero in GetShellPositon.
        /// </summary>
        List<Vector3> shellPosList = new List<Vector3>()
        {
            new Vector3(1647, 28, 0),
            new Vector3(1651, 990, 0),
            new Vector3(35, 986, 0),
            new Vector3(32, 29, 0)
        };

        public Vector3 GetShellPositon()
        {
            try
            {
                return shellPosList[owner.Pit];
            }
            catch (Exception)
            {
                return Vector3.zero;
            }
        }

        /// <summary>
        /// Draws the lock line from the barrel to the target. The target is moved into this seat's
        /// local space and the sprite is centred at the midpoint of the two points.
        /// </summary>
        public void ShowPaopao(Vector3 endPos)
        {
            Vector3 startPos = pao.transform.localPosition;
            endPos -= transform.localPosition;
            lockPaopao.SetActive(true);
            lockGuang.SetActive(true);
            float X = endPos.x - startPos.x;
            float Y = endPos.y - startPos.y;
            float dist = Mathf.Sqrt(X * X + Y * Y);
            // Width is cut down to a multiple of 31, so a distance of 100 gives 93, presumably so
            // the tiled sprite ends on a whole tile.
            int width = ((int) dist) / 31 * 31;
            float xPos = startPos.x + X / 2;
            float yPos = startPos.y + Y / 2;
            // atan without a quadrant fix can be off by 180°, which for a segment centred at its
            // midpoint spans the same points.
            float ang = Mathf.Atan(Y / X) * 180 / Mathf.PI;
            lockPaopao.transform.localEulerAngles = new Vector3(0, 0, ang);
            lockPaopao.transform.localPosition = new Vector3(xPos, yPos);
            lockPaopao.GetComponent<UISprite>().width = width;

            isPaopaoShow = true;
        }


        /// <summary>
        /// Lets HidePaopao skip the SetActive calls when nothing is shown.
        /// </summary>
        bool isPaopaoShow = false;

        public void HidePaopao()
        {
            if (isPaopaoShow)
            {
                lockPaopao.SetActive(false);
                lockGuang.SetActive(false);
                isPaopaoShow = false;
            }
        }

        public bool spriteIsPochan = false;

        /// <summary>
        /// Caches the shown state so the marker only toggles on change; in JuLong and ShenMi it is
        /// never shown.
        /// </summary>
        public void SetPoChan(bool isPochan = true)
        {
            if (pochan != null && spriteIsPochan != isPochan)
            {
                if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingShenMi()) return;
                pochan.SetActive(isPochan);
                spriteIsPochan = isPochan;
            }
        }

        Dictionary<string, int> map = new Dictionary<string, int>()
        {
            {"100", 0},
            {"200", 1},
            {"300", 2},
            {"400", 3},
            {"500", 4},
            {"600", 5},
            {"700", 6},
            {"800", 7},
            {"900", 8},
            {"Skin_84", 9},
            {"Skin_85", 10}
        };

        /// <summary>
        /// Plays the coin-gain animation from a fixed screen point into GoldAnimTransform.
        /// </summary>
        public void SetGainCoin(long coin = 0)
        {
            GainCoinAnimation.GetOne(new Vector3(1780, 80, 0), GoldAnimTransform, coin);
        }

        private long lastFireTick = 0;

        //record the special pao fire animation,resolving the same pao fire animation errors issue.
        private long oldTime = 0;

        /// <summary>
        /// Queues a fire report for FireWaitingListBullet. For spine cannons it also posts the fire
        /// animation event, but only while no skill has taken SkillPosEventLock.
        /// </summary>
        public void AddWaitingBullet(ReportFire bullet)
        {
            if (owner == null)
            {
                return;
            }

            owner.WaitingBulletList.Add(bullet);
            if (SkillPosEventLock && spinePao)
            {
                MessageCenter.Instance.PostEvent(eGameLogicEventType.IsFire, 1 + "_" + bullet.UserId);
            }
        }

        /// <summary>
        /// Local time tick of the last replayed bullet, used to pace the queue.
        /// </summary>
        public long lastSendBulletTick = 0;
        long tmpLastGOld = 0;
        long tmpLastBullets = 0;
        long tmpLastScore = 0;

        /// <summary>
        /// Replays at most one queued bullet per call, then refreshes this seat's gold or score and
        /// bullet labels only when their values changed.
        /// </summary>
        void FireWaitingListBullet()
        {
            long tmpTime = ServerTime.GetOne().GetLocalTimeTick() - lastSendBulletTick;
            // The 333,333 tick head start lets the next bullet go out slightly before a full
            // interval has passed.
            tmpTime += 333333;
            if (owner != null && owner.WaitingBulletList.Count > 0)
            {
                int bulletCountPerSec = MousePos.bulletPerSec;

                // Passive KuangBao replays at a fixed 10 bullets per second whatever the local
                // fire rate.
                if (owner.isBeiDongKuangBao)
                {
                    bulletCountPerSec = 10;
                }

                // At 5 bullets per second the interval is 2,000,000 ticks, so with the head start
                // a bullet leaves once 1,666,667 ticks have passed.
                if (tmpTime > 1.0f / bulletCountPerSec * 10000000)
                {
                    ReportFire bullet = owner.WaitingBulletList[0];
                    // The bullet type follows this seat's skin, and the server angle is converted
                    // to the local frame; Bullet_222 level comes from the reported multiple.
                    if (cannonId == 222)
                    {
                        Bullet_222.Create(bullet.UserId,
                            PositionUtil.HuduTransform2Local(PositionUtil.RotationServer2Local(bullet.Angle)),
                            ServerTime.GetOne().GetServerTimeTick(),
                            GetBulletLevel(bullet.Mul));
                    }
                    else
                    {
                        Bullet.Create(bullet.UserId,
                            PositionUtil.HuduTransform2Local(PositionUtil.RotationServer2Local(bullet.Angle)),
                            ServerTime.GetOne().GetServerTimeTick());
                    }

                    owner.WaitingBulletList.RemoveAt(0);
                    lastSendBulletTick = ServerTime.GetOne().GetLocalTimeTick();
                }
            }

            if (owner == null)
            {
                return;
            }

            if (owner.GetShowGold() != tmpLastGOld || owner.UserScore != tmpLastScore)
            {
                // && binds tighter than ||, so the score is shown for other players in DaJiang or
                // ShenHaiXunBao contests, and for everyone in friendly matches and DaoDanDuoBao;
                // gold is shown everywhere else.
                if ((Game.GetOne().isPlayingDaJiangType() || Game.GetOne().isPlayingShenHaiXunBaoSai()) &&
                    owner.Id != UserInfoModel.Instance.Id || Game.GetOne().isPlayingFriendlyMatch() ||
                    Game.GetOne().isPlayingDaoDanDuoBao())
                {
                    tmpLastScore = owner.UserScore;
                    labelCurrGold.SetText(tmpLastScore.ToString());
                }
                else
                {
                    tmpLastGOld = owner.GetShowGold();
                    labelCurrGold.SetText(tmpLastGOld.ToString());
                }
            }

            // Bullet counts are shown in the diamond label only for other players, and only in
            // DaJiang, ShenHaiXunBao or DaoDanDuoBao.
            if (owner.BulletCounts != tmpLastBullets && owner.Id != UserInfoModel.Instance.Id)
            {
                if (Game.GetOne().isPlayingDaJiangType() ||
                    Game.GetOne().isPlayingShenHaiXunBaoSai()
                    || Game.GetOne().isPlayingDaoDanDuoBao())
                {
                    tmpLastBullets = owner.BulletCounts;
                    labelCurrZuan.SetText(tmpLastBullets.ToString());
                }
            }
        }

        /// <summary>
        /// A real click flips the wanted state; a null call just applies the current state.
        /// </summary>
        void clickHideBasicInfo(GameObject go)
        {
            if (go)
            {
                basicInfoIsShow = !basicInfoIsShow;
            }

            hideBasicInfo();
        }

        /// <summary>
        /// Only calls SetActive when the panel's state differs; basicInfo is only assigned for
        /// other players in SetOwner.
        /// </summary>
        void hideBasicInfo()
        {
            if (basicInfo.activeInHierarchy != basicInfoIsShow)
            {
                basicInfo.SetActive(basicInfoIsShow);
            }
        }

        /// <summary>
        /// Collapses every open info panel belonging to other players.
        /// </summary>
        public static void hideBasicInfoAll()
        {
            foreach (var user in UserData.UserMap.Values)
            {
                Cannon pao = GetUserPao((uint) user.Id);
                if (user.Id != User.Role.Id && pao.basicInfoIsShow)
                {
                    pao.basicInfoIsShow = false;
                    pao.hideBasicInfo();
                }
            }
        }

        /// <summary>
        /// Ids of the queued skill-end tasks; each skill removes its previous task before adding a
        /// new one, so a refresh replaces the timer instead of stacking it.
        /// </summary>
        private long lockedTaskId = 0;
        private long kuangbaoTaskId = 0;
        private long kuangbao2TaskId = 0;
        /// <summary>
        /// Skill id from the last setSkill call; a different incoming id re-arms SkillPosEventLock.
        /// </summary>
        int SkillID = 0;
        /// <summary>
        /// While true, the next skill or fire event may post its prepare animation; posting clears
        /// it, and the KuangBao end timers set it again.
        /// </summary>
        bool SkillPosEventLock = true;
        private long lastSuoDingDelayTask = 0;
        private long lastKuangBao1DelayTask = 0;
        private long lastKuangBao2DelayTask = 0;
        private long lastBeiDongKuangBaoDelayTask = 0;

        /// <summary>
        /// Applies a skill reported for this seat's owner. 301 sets the lock, 308 sets lock and
        /// KuangBao 1, 309 sets lock and KuangBao 2, and any other id clears all three.
        /// </summary>
        public void setSkill(int skillId, int USERID, int fishId, int skillLastTime = 0)
        {
            if (owner == null)
            {
                YLog.Log("此炮台没有玩家");
                return;
            }

            //处理炮的人
            float lastTime = skillLastTime * 0.001f;
            // skillLastTime is in milliseconds and lastTime in seconds, so 5000 becomes 5.0; with
            // no duration the flags are set but no end timer is queued.
            if (skillId == 301)
            {
                owner.IsLocked = true;
                if (lastTime > 0)
                {
                    if (SkillID != skillId)
                    {
                        SkillPosEventLock = true;
                    }

                    // The prepare event is only posted for other players' spine cannons; the local
                    // player's animation is driven elsewhere.
                    if (SkillPosEventLock && spinePao &&
                        USERID != UserInfoModel.Instance.Id)
                    {
                        SkillPosEventLock = false;
                        MessageCenter.Instance.PostEvent(eGameLogicEventType.SuoDingPrepare, 1 + "_" + USERID);
                    }

                    // When the lock runs out, the flag is cleared and this owner's aim marker is
                    // hidden.
                    GlobalTaskQueue.RemoveTask(lockedTaskId);
                    lockedTaskId = GlobalTaskQueue.AddTask(delegate
                        {
                            owner.IsLocked = false;
                            AimManager.HideUserAim(owner.Id);
                        },
                        lastTime);
                }
            }
            else if (skillId == 308)
            {
                owner.IsLocked = true;
                owner.isBigLocked = true;
                if (lastTime > 0)
                {
                    if (SkillID != skillId)
                    {
                        SkillPosEventLock = true;
                    }

                    if (SkillPosEventLock && spinePao &&
                        USERID != UserInfoModel.Instance.Id)
                    {
                        SkillPosEventLock = false;
                        MessageCenter.Instance.PostEvent(eGameLogicEventType.KuangBaoPrepare, 1 + "_" + USERID);
                    }

                    // The effect receives the duration cut to whole seconds, so 5.5 s becomes 5,
                    // while the flag reset below uses the full 5.5.
                    showKuangBao1Effect(skillId, (int) lastTime);
                    GlobalTaskQueue.RemoveTask(kuangbaoTaskId);
                    kuangbaoTaskId = GlobalTaskQueue.AddTask(delegate
                        {
                            owner.IsLocked = false;
                            owner.isBigLocked = false;
                            AimManager.HideUserAim(owner.Id);
                        },
                        lastTime);
                }
            }
            else if (skillId == 309)
            {
                // KuangBao 2 clears the level-1 flag so the cost and bullet name use the 3× level
                // only.
                owner.IsLocked = true;
                owner.isBigLocked = false;
                owner.isBigLocked2 = true;

                if (lastTime > 0)
                {
                    if (SkillID != skillId)
                    {
                        SkillPosEventLock = true;
                    }

                    if (SkillPosEventLock && spinePao &&
                        USERID != UserInfoModel.Instance.Id)
                    {
                        SkillPosEventLock = false;
                        MessageCenter.Instance.PostEvent(eGameLogicEventType.KuangBaoPrepare, 1 + "_" + USERID);
                    }

                    showKuangBao2Effect(skillId, (int) lastTime);
                    GlobalTaskQueue.RemoveTask(kuangbao2TaskId);
                    kuangbao2TaskId = GlobalTaskQueue.AddTask(delegate
                        {
                            owner.IsLocked = false;
                            owner.isBigLocked2 = false;
                            AimManager.HideUserAim(owner.Id);
                        },
                        lastTime);
                }
            }
            else
            {
                // Any other skill id ends all lock states and, for other players' spine cannons,
                // posts a flag-0 SuoDing event so PlaySuoDingAnim returns to idle.
                owner.IsLocked = false;
                owner.isBigLocked = false;
                owner.isBigLocked2 = false;
                if (spinePao && USERID != UserInfoModel.Instance.Id)
                {
                    MessageCenter.Instance.PostEvent(eGameLogicEventType.SuoDingPrepare, 0 + "_" + USERID);
                }
            }

            // A new target is adopted only if the fish exists and isn't a boss HD fish; the aim
            // marker is then shown on whatever lockFishId holds.
            if (owner.lockFishId != fishId)
            {
                FishBase tmpFish = FishManager.Instance.GetFish(fishId);
                if (tmpFish != null)
                {
                    if (!tmpFish.IsBossHD)
                    {
                        owner.lockFishId = fishId;
                    }
                }

                AimManager.ShowUserAim(owner.Id, owner.lockFishId);
            }

            SkillID = skillId;
        }

        /// <summary>
        /// Queues the lock's end, replacing any earlier one; at the end it clears the lock and
        /// hides the lock line.
        /// </summary>
        public void showSuoDingEffect(long delayTime)
        {
            GlobalTaskQueue.RemoveTask(lastSuoDingDelayTask);
            lastSuoDingDelayTask = GlobalTaskQueue.AddTask(delegate
                {
                    if (owner != null)
                    {
                        owner.IsLocked = false;
                    }

                    HidePaopao();
                    Debug.Log((owner != null ? "用户 " + owner.Id : String.Empty) + " 沒有发射子弹的情况下：锁定结束");
                },
                delayTime);
        }

        /// <summary>
        /// Shows the KuangBao 1 buff and cancels any pending lock end, so the lock isn't cut off
        /// during the burst. At the end it clears the flag, re-arms SkillPosEventLock and posts a
        /// flag-0 event to reverse the spine animation.
        /// </summary>
        public void showKuangBao1Effect(int skillId, long delayTime)
        {
            SetBigLock(true);
            GlobalTaskQueue.RemoveTask(lastSuoDingDelayTask);
            GlobalTaskQueue.RemoveTask(lastKuangBao1DelayTask);
            lastKuangBao1DelayTask = GlobalTaskQueue.AddTask(delegate
                {
                    if (owner != null)
                    {
                        owner.isBigLocked = false;
                    }

                    SetBigLock(false);
                    Debug.Log((owner != null ? "用户 " + owner.Id : String.Empty) + " 沒有发射子弹的情况下：狂暴1结束");
                    SkillPosEventLock = true;
                    if (spinePao)
                        MessageCenter.Instance.PostEvent(eGameLogicEventType.KuangBaoPrepare, 0 + "_" + owner.Id);
                },
                delayTime);
        }

        /// <summary>
        /// Same as showKuangBao1Effect for level 2, but it also cancels a pending level-1 end and
        /// clears both level flags when it finishes.
        /// </summary>
        public void showKuangBao2Effect(int skillId, long delayTime)
        {
            SetBigLock2(true);
            GlobalTaskQueue.RemoveTask(lastSuoDingDelayTask);
            GlobalTaskQueue.RemoveTask(lastKuangBao1DelayTask);
            GlobalTaskQueue.RemoveTask(lastKuangBao2DelayTask);
            lastKuangBao2DelayTask = GlobalTaskQueue.AddTask(delegate
                {
                    if (owner != null)
                    {
                        owner.isBigLocked = false;
                        owner.isBigLocked2 = false;
                    }

                    SetBigLock2(false);
                    Debug.Log((owner != null ? "用户 " + owner.Id : String.Empty) + " 沒有发射子弹的情况下：狂暴2结束");
                    SkillPosEventLock = true;
                    if (spinePao)
                        MessageCenter.Instance.PostEvent(eGameLogicEventType.KuangBaoPrepare, 0 + "_" + owner.Id);
                },
                delayTime);
        }

        /// <summary>
        /// Passive KuangBao forces bullet level 3 and a 10-per-second replay rate until its timer
        /// clears it; a new call restarts the timer.
        /// </summary>
        public void showKuangBaoBeiDongEffect(long delayTime)
        {
            if (owner == null)
            {
                return;
            }

            owner.isBeiDongKuangBao = true;
            GlobalTaskQueue.RemoveTask(lastBeiDongKuangBaoDelayTask);
            lastBeiDongKuangBaoDelayTask = GlobalTaskQueue.AddTask(delegate
                {
                    if (owner != null)
                    {
                        owner.isBeiDongKuangBao = false;
                    }

                    Debug.Log((owner != null ? "用户 " + owner.Id : String.Empty) + " 被动狂暴结束");
                },
                delayTime);
        }

        /// <summary>
        /// Only in the tower modes: it resets the player status entry for this owner and hides the
        /// buff overlay.
        /// </summary>
        public void SetNewPaTaUserStatus(User user = null)
        {
            if (!Game.GetOne().IsPlayNewPaTa())
            {
                return;
            }

            var player = PlayerStatus.GetPlayerStatus((uint) owner.Id);
            player.Init(user, owner.Id);
            ShowPaoBuff(false);
        }

        public int GetFxDirection()
        {
            return fxDirection;
        }

        /// <summary>
        /// Seat positions for normal play, indexed 0 to 3; seats 1 and 2 sit at the top (y 1010).
        /// </summary>
        Vector3[] pitPuTongVector3s = new[]
        {
            new Vector3(1430, 70, 0),
            new Vector3(1430, 1010, 0),
            new Vector3(490, 1010, 0),
            new Vector3(490, 70, 0)
        };

        /// <summary>
        /// Story-instance variants, with the y values moved 35 and 30 toward the centre.
        /// </summary>
        Vector3[] pitFuBenVector3s = new[]
        {
            new Vector3(1430, 105, 0),
            new Vector3(1430, 980, 0),
            new Vector3(490, 980, 0),
            new Vector3(490, 105, 0)
        };

        /// <summary>
        /// In story instances the object stays at the normal position while the aim origin
        /// PitX/PitY uses the instance table, and the multiple label sits at y 11.
        /// </summary>
        public void AdjustPaoPos(int i)
        {
            if (StoryModeController.Instance.IsFuBen)
            {
                PitX = (int) pitFuBenVector3s[i].x;
                PitY = (int) pitFuBenVector3s[i].y;
                transform.localPosition = pitPuTongVector3s[i];
                transform.Find("paoTypeScore").localPosition = new Vector3(0, 11, 0);
            }
            else
            {
                transform.localPosition = pitPuTongVector3s[i];
                PitX = (int) pitPuTongVector3s[i].x;
                PitY = (int) pitPuTongVector3s[i].y;
                // Outside instances the multiple label sits 41 above the cannon, except at seat 3
                // where it sits 41 below.
                transform.Find("paoTypeScore").localPosition = new Vector3(0, i == 3 ? -41 : 41, 0);
            }
        }
        
        
        /// <summary>
        /// Plays the coin animation facing dir, then adds the amount to the owner's gold and shows
        /// the new total on the label.
        /// </summary>
        public void ShowShenTouCoinAim(long num)
        {
            ShenTouCoinAnimation.Show(ShenTouCoinPrent,num,dir);
            owner.Money1 += num;
            UpdateScore(owner.Money1);
        }
    }
}
