/*
 * Drives the deep-sea treasure mode's client views. It picks a scene ID and sends the start
 * request, builds the room-choice panel from an asset bundle, and later rebuilds the UI Root
 * layout around the match panel. ShowSHXBChooseRoomPanel keeps a bundle copy in
 * ShenHaiXunBaoModel.abSourceSave, and CreateShenHaiXunBaoPanelToSmallGameScene clones that copy,
 * so the choice panel has to be shown first. The other public methods pass network results to the
 * scene object and do nothing while it is null, so calls made before it is assigned are dropped.
 */
using System;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
using SOLMEREN.Lobby;
using SOLMEREN.GameBuyu;
using SOLMEREN.UserInfo;
using SOLMEREN.Bag;

namespace SOLMEREN.ShenHaiXunBao
{
    public class ShenHaiXunBaoController : Singleton<ShenHaiXunBaoController>
    {
        #region 字段

        /// <summary>
        /// m深海寻宝场景
        /// </summary>
        private ShenHaiXunBaoSaiScene shenHaiXunBaoSaiSceneInstance;

        /// <summary>
        /// 选择场景界面
        /// </summary>
        private SHXBChooseRoomPanel sHXBChooseRoomPanelInstance;

        #endregion

        #region 属性

        public ShenHaiXunBaoSaiScene ShenHaiXunBaoSaiSceneInstance
        {
            get { return shenHaiXunBaoSaiSceneInstance; }
            set { shenHaiXunBaoSaiSceneInstance = value; }
        }

        public SHXBChooseRoomPanel SHXBChooseRoomPanelInstance
        {
            get { return sHXBChooseRoomPanelInstance; }
            set { sHXBChooseRoomPanelInstance = value; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 发送通用深海寻宝信息（去掉进入场景中介的那一步）
        /// </summary>
        public void SendShenHaiXunBaoStartInfoReqWithSelectScene()
        {
            // A scene ID saved per user under this key overrides the automatic choice. A value of
            // 0, which is the default when nothing is stored, means one is picked below.
            int sceneID = PlayerPrefs.GetInt("SHXBHaveEnterSceneIDWithID" + UserInfoModel.Instance.Id, 0);
            if (sceneID == 0)
            {
                //判断选择哪个场景
                Msg.UserMoreInfoRep userMoreInfoRepdata = UserInfoMoreModel.Instance.UserMoreInfo;
                // The choice starts at 14. It becomes 15 if that switch is on and the cannon
                // multiple is strictly above scene 15's EnterMinCannon, and then 16 under the same
                // test, so a later match overrides an earlier one. Example: with minimums of 100
                // and 1000, a multiple of 500 gives 15, a multiple of 1200 gives 16, and a
                // multiple of exactly 100 stays at 14.
                sceneID = 14;//默认签约深海寻宝
                if (SwitchStatusModel.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSaiM))
                {
                    Cfg_Scene cfg_SceneInfo_S = CfgModel.Instance.GetCfgScene(15);
                    if (userMoreInfoRepdata.CurMultiple > cfg_SceneInfo_S.EnterMinCannon)
                    {
                        sceneID = 15;
                    }
                }
                if (SwitchStatusModel.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSaiH))
                {
                    Cfg_Scene cfg_SceneInfo_M = CfgModel.Instance.GetCfgScene(16);
                    if (userMoreInfoRepdata.CurMultiple > cfg_SceneInfo_M.EnterMinCannon)
                    {
                        sceneID = 16;
                    }
                }
            }

            // The reply comes back through ShenHaiXunBaoNet to
            // ShenHaiXunBaoModel.ProcShenHaiXunBaoStartInfoRep, which shows or refreshes the
            // choice panel.
            ShenHaiXunBaoNet.Instance.SendShenHaiXunBaoStartInfoReq_ID(sceneID);
        }

        /// <summary>
        /// 显示深海寻宝选择界面
        /// </summary>
        public void ShowSHXBChooseRoomPanel()
        {
            ABManager _abManager = new Lib.ABManager();
            GameObject _obj = _abManager.loadResource("shenhaixunbao") as GameObject;

            // The model keeps the clone, not the loaded asset. The clone sits under UI Root's
            // parent and is marked DontDestroyOnLoad, so it outlives scene loads and can be cloned
            // again when the match scene is built.
            ShenHaiXunBaoModel.Instance.abSourceSave = UnityEngine.Object
                .Instantiate(_obj) as GameObject;
            ShenHaiXunBaoModel.Instance.abSourceSave.transform.parent = GameObject.Find("UI Root")
                .transform.parent;
            GameObject.DontDestroyOnLoad(ShenHaiXunBaoModel.Instance.abSourceSave);

            //深海寻宝,实例化
            Transform _transform = _obj.transform.Find("SHXBChooseRoomPanel");
            sHXBChooseRoomPanelInstance = _transform.GetComponent<SHXBChooseRoomPanel>();

            //深海寻宝,添加到UI视图中
            _transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            // The local transform is reset so the panel sits at its new parent's origin with unit
            // scale and no rotation.
            _transform.localPosition = Vector3.zero;
            _transform.transform.localScale = Vector3.one;
            _transform.localEulerAngles = Vector3.zero;
            UIManager.GetInstance.OnlyPushBasePanel(_transform.GetComponent<BasePanel>());

            // The panel was moved out of _obj above. Destroying _obj while the panel was still its
            // child would have destroyed the panel too.
            GameObject.Destroy(_obj);
            _transform.gameObject.SetActive(true);

            //深海寻宝选择场景界面初始化
            sHXBChooseRoomPanelInstance.Init();
            // Unity's object bool test treats a destroyed component as false, so the button is
            // re-enabled only while the lobby's small-game selector still exists.
            if (LobbyController.Instance.SeletSmallGame)
            {
                LobbyController.Instance.SeletSmallGame.SetBtuClick(true);
            }
        }

        /// <summary>
        /// 创建玩家的界面添加到小游戏场景中
        /// </summary>
        public void CreateShenHaiXunBaoPanelToSmallGameScene()
        {
            // By the same Unity bool test, the layout is rebuilt while the scene object is unset
            // or destroyed. This method does not assign that field itself.
            if (!shenHaiXunBaoSaiSceneInstance)
            {
                ABManager _abManager = new Lib.ABManager();
                // This needs ShowSHXBChooseRoomPanel to have run, because the source is the bundle
                // copy it stored in the model.
                GameObject _obj = GameObject.Instantiate(ShenHaiXunBaoModel.Instance.abSourceSave) as GameObject;

                Transform resolution = GameObject.Find("UI Root/Resolution").transform;
                //这里由于UI界面有些问题，所以先屏蔽主界面，然后打直接加载场景的Panel
                UnityEngine.Object.Destroy(resolution.Find("2DUI").gameObject);
                UnityEngine.Object.Destroy(resolution.Find("3DGameObject").gameObject);
                // Resolution is tilted 60 degrees about X. The replacement roots placed under it
                // below get identity local rotation, so they inherit this tilt.
                resolution.localRotation = Quaternion.Euler(60, 0, 0);

                // The local prefab supplies the replacement 2DUI and 3DGameObject roots. Its empty
                // shell is destroyed once both roots have been moved out.
                GameObject SceneCache = Resources.Load("Panel/ShenHaiXunBao/LocalSHXBScenePrefab") as GameObject;
                GameObject SceneObject = GameObject.Instantiate(SceneCache) as GameObject;

                Transform uiObject = SceneObject.transform.Find("2DUI");
                Transform _objObject = SceneObject.transform.Find("3DGameObject");

                uiObject.parent = resolution;
                uiObject.localPosition = Vector3.zero;
                uiObject.localScale = Vector3.one;
                uiObject.localEulerAngles = Vector3.zero;

                _objObject.parent = resolution;
                _objObject.localPosition = Vector3.zero;
                _objObject.localScale = Vector3.one;
                _objObject.localEulerAngles = Vector3.zero;
                UnityEngine.Object.Destroy(SceneObject);

                //添加「深海寻宝」到UI视图中
                Transform _transform = _obj.transform.Find("SHXBScenePanel");
                // The match panel is taken from the bundle clone and put inside the new 2DUI
                // before the clone is destroyed; otherwise the destroy would take the panel with
                // it.
                _transform.parent = uiObject;
                _transform.localPosition = Vector3.zero;
                _transform.transform.localScale = Vector3.one;
                _transform.localEulerAngles = Vector3.zero;
                _transform.gameObject.SetActive(true);

                GameObject.Destroy(_obj);
            }
        }

        /// <summary>
        /// 初始化Panel上玩家信息
        /// </summary>
        public void InitPanelUserInfo()
        {
            if (shenHaiXunBaoSaiSceneInstance != null)
            {
                // The panel is filled from the model's GameStartInfoData. ShenHaiXunBaoNet waits
                // until the scene object exists before calling this.
                shenHaiXunBaoSaiSceneInstance.InitUserInfo(ShenHaiXunBaoModel.Instance.GameStartInfoData);
            }
        }

        /// <summary>
        /// 设置界面上当前子弹数
        /// </summary>
        /// <param name="BulletNum">子弹数.</param>
        public void SetPanelCurrentBulletNum(int BulletNum)
        {
            if (shenHaiXunBaoSaiSceneInstance != null)
            {
                shenHaiXunBaoSaiSceneInstance.SetCurrentBulletNum(BulletNum);
            }
        }

        /// <summary>
        /// 设置界面上当前玩家分数
        /// </summary>
        /// <param name="CurScore">当前分数.</param>
        public void SetPanelCurrentScore(int CurScore)
        {
            if (shenHaiXunBaoSaiSceneInstance != null)
            {
                shenHaiXunBaoSaiSceneInstance.SetCurrentScore(CurScore);
            }
        }

        /// <summary>
        /// 展示开局表现
        /// </summary>
        public void ShowGameBeginAnim()
        {
            if (shenHaiXunBaoSaiSceneInstance != null)
            {
                shenHaiXunBaoSaiSceneInstance.ShowGameBeginAnim();
            }
        }

        /// <summary>
        /// 展示积分重置确认界面
        /// </summary>
        public void ShowResetInfoPanel()
        {
            if (shenHaiXunBaoSaiSceneInstance != null)
            {
                shenHaiXunBaoSaiSceneInstance.ShowResetPanel();
            }
        }

        /// <summary>
        /// 关闭重置积分界面
        /// </summary>
        public void CloseResetInfoPanel()
        {
            if (shenHaiXunBaoSaiSceneInstance != null)
            {
                shenHaiXunBaoSaiSceneInstance.CloseResetInfoPanel();
            }
        }

        /// <summary>
        /// 展示游戏结算界面
        /// </summary>
        public void ShowGameEndRewardPanel()
        {
            if (shenHaiXunBaoSaiSceneInstance != null)
            {
                shenHaiXunBaoSaiSceneInstance.ShowGameEndRewardPanel();
            }
        }

        public void RotateZhuanPan(int PrizeID)
        {
            if (shenHaiXunBaoSaiSceneInstance != null)
            {
                // The server's prize ID is passed on together with a fixed second argument of
                // 3.0f.
                shenHaiXunBaoSaiSceneInstance.OnRotation(PrizeID, 3.0f);
            }
        }

        /// <summary>
        /// 允许抽奖按钮点击
        /// </summary>
        public void EnableChouJiangBtn()
        {
            if (shenHaiXunBaoSaiSceneInstance != null)
            {
                shenHaiXunBaoSaiSceneInstance.EnableChouJiangBtn();
            }
        }

        #endregion
    }
}
