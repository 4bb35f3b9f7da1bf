/*
 * Sets up the small-game scene. Start maps the running game type into the static smallGameType,
 * which SceneManager later reads to pick a loading skin and then resets. InitGame then launches
 * the matching mode: it sends a start request, loads a bundle, or downloads a cached asset bundle
 * before showing panels. Static helpers also read an effect text file into dic and use it to set
 * particle burst counts on a GameObject's particle systems.
 */
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.NewPaTa;
using SOLMEREN.ShenHaiXunBao;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SmallGameType = SOLMEREN.UserInfo.SmallGameType;

namespace SOLMEREN
{

    public class SmallGameController : MonoBehaviour
    {
        /// <summary>
        /// Shared with SceneManager.LoadScene, which sets it back to None after choosing a loading
        /// skin.
        /// </summary>
        public static SmallGameType smallGameType = SmallGameType.BaoShiMiCheng;

        void Start()
        {
            PositionUtil.SetResolution();
            ManagerRoot.Instance.whereAmI = WhereAmI.Gaming;
            ManagerRoot.Instance.PlayedGame = true;
            SetSmallGameType(Game.instance.GetGameType());
            InitGame();
            LoadingPanel.OnClose(0.5f);
        }

        public static void SetSmallGameType(GameType data)
        {
            // The type comes from SOLMEREN.Game.instance; a null instance or an unlisted game type
            // leaves smallGameType unchanged.
            if (SOLMEREN.Game.instance != null)
            {
                switch (SOLMEREN.Game.instance.GetGameType())
                {
                    case GameType.PaTa: smallGameType = SmallGameType.PaTa; break;
                    case GameType.BaoShiMiCheng: smallGameType = SmallGameType.BaoShiMiCheng; break;
                    case GameType.BaoShiMiCheng_BingJing: smallGameType = SmallGameType.BaoShiMiChengBingJing; break;
                    case GameType.DaNaoLongGong: smallGameType = SmallGameType.DaNaoLongGong; break;
                    case GameType.DaNaoLongGong_BingJing: smallGameType = SmallGameType.DaNaoLongGong_BingJing; break;
                    case GameType.ShenHaiXunBaoSaiL: smallGameType = SmallGameType.ShenHaiXunBaoSaiL; break;
                    case GameType.ShenHaiXunBaoSaiM: smallGameType = SmallGameType.ShenHaiXunBaoSaiM; break;
                    case GameType.ShenHaiXunBaoSaiH: smallGameType = SmallGameType.ShenHaiXunBaoSaiH; break;
                    case GameType.NewPaTa_JuQing: smallGameType = SmallGameType.NewPaTa_JuQing; break;
                    case GameType.NewPaTa_BossModel: smallGameType = SmallGameType.NewPaTa_BossModel; break;
                    case GameType.NewPaTa_DuoRen: smallGameType = SmallGameType.NewPaTa_DuoRen; break;
                    case GameType.BaiGuiYeXing: smallGameType = SmallGameType.BaiGuiYeXing; break;
                }
            }


        }

        void InitGame()
        {
            // BaiGuiYeXing returns before the background and 3D children are touched.
            if (smallGameType == SmallGameType.BaiGuiYeXing)
                return;
            GameObject Background = SOLMEREN.Lib.Global.FindChild(transform, "backgroundParent");
            GameObject temp = SOLMEREN.Lib.Global.FindChild(transform, "3DGameObject");
            if (temp) temp.SetActive(false);
            // Both children are hidden first; only the NewPaTa modes turn them back on.
            Background.SetActive(false);
            // The URL is always looked up under the PaTa game name, and only the NewPaTa branch
            // uses it.
            var AbDownLoadUrl = SOLMEREN.Lib.Define.ABInfo[Game.GameName[GameType.PaTa]].downloadUrl;
            switch (smallGameType)
            {
                case SmallGameType.BaoShiMiCheng:
                    SOLMEREN.BaoShiMiCheng.BaoShiMiChengNet.Instance.Send_BaoShiMiChengStartInfoReqId();
                    LoadingPanel.OnClose(0.5f);
                    break;
                case SmallGameType.PaTa:
                    var PaTa_abm = new SOLMEREN.Lib.ABManager();
                    PaTa_abm.loadResource("PaTa");
                    break;
                case SmallGameType.BaoShiMiChengBingJing:
                    SOLMEREN.BaoShiMiCheng.BaoShiMiChengNet.Instance.Send_BaoShiMiChengStartInfoReqId();
                    LoadingPanel.OnClose(0.5f);
                    break;
                case SmallGameType.DaNaoLongGong:
                    SOLMEREN.DaNaoLongGong.DaNaoLongGongController.Instance.GetGameStartInfo();
                    LoadingPanel.OnClose(0.5f);
                    break;
                case SmallGameType.DaNaoLongGong_BingJing:
                    SOLMEREN.DaNaoLongGong.DaNaoLongGongController.Instance.GetGameStartInfo();
                    LoadingPanel.OnClose(0.5f);
                    break;
                case SmallGameType.ShenHaiXunBaoSaiL:
                    InitResolutionAndDeleteDefaultCamera();
                    ShenHaiXunBaoController.Instance.CreateShenHaiXunBaoPanelToSmallGameScene();
                    break;
                case SmallGameType.ShenHaiXunBaoSaiM:
                    InitResolutionAndDeleteDefaultCamera();
                    ShenHaiXunBaoController.Instance.CreateShenHaiXunBaoPanelToSmallGameScene();
                    break;
                case SmallGameType.ShenHaiXunBaoSaiH:
                    InitResolutionAndDeleteDefaultCamera();
                    ShenHaiXunBaoController.Instance.CreateShenHaiXunBaoPanelToSmallGameScene();
                    break;
                case SmallGameType.NewPaTa_BossModel:
                case SmallGameType.NewPaTa_JuQing:
                case SmallGameType.NewPaTa_DuoRen:
                    temp.SetActive(true);
                    ((transform.Find("Resolution")).transform).localEulerAngles = new Vector3(45f, 0, 0);
                    Background.SetActive(true);
                    if (SOLMEREN.Lib.ABManager.ResLoader != null)
                    {
                        // Any previous loader is unloaded, disposed and cleared before the new
                        // download, so only one loader is held at a time.
                        SOLMEREN.Lib.ABManager.ResLoader.assetBundle.Unload(false);//卸载AB但保留已加载的资源，释放界面资源时依然可以找到AB包的资源
                        SOLMEREN.Lib.ABManager.ResLoader.Dispose();
                        SOLMEREN.Lib.ABManager.ResLoader = null;
                    }
                    // The version is stored as a string and parsed with int.Parse for the cache
                    // lookup.
                    SOLMEREN.Lib.ABManager.ResLoader = WWW.LoadFromCacheOrDownload(AbDownLoadUrl, int.Parse(Define.ABInfo[Game.GameName[GameType.PaTa]].version));
                    StartCoroutine(NewPaTa_JuQingOrBoss());
                    break;
            }
        }

        IEnumerator NewPaTa_JuQingOrBoss()
        {
            // Panels appear only after the download reports full progress.
            yield return new WaitUntil(() => SOLMEREN.Lib.ABManager.ResLoader.progress >= 1f);
            NewPaTaController.Instance.ShowNewPaTaPanel();
            if (smallGameType == SmallGameType.NewPaTa_DuoRen)
            {
                StoryModeController.Instance.ShowDuoRenPanel(transform.Find("Resolution").transform);
                StoryModeNet.Instance.Send_StartDuoRenReq();
            }
            else
            {
                StoryModeController.Instance.ShowStoryModeInGame(transform.Find("Resolution").transform);
            }
        }

        public void InitResolutionAndDeleteDefaultCamera()
        {
        }


        #region Utility function about effect
        /// <summary>
        /// Maps a section name, matched against a GameObject name, to that section's entry strings.
        /// </summary>
        public static Dictionary<string, List<string>> dic = new Dictionary<string, List<string>>();

        /// <summary>
        /// 读取特效文件
        /// </summary>
        public static void SetEffectData()
        {
            string[] lines = null;
            // If the file is missing, dic is left as it was.
            string dataPath = Application.dataPath + "\\Script\\Lib\\EffectData.txt";
            if (File.Exists(dataPath))
            {
                lines = File.ReadAllLines(dataPath);
                BuildDic(lines);
            }
        }

        private static void BuildDic(string[] lines)
        {
            string key = null;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = null;
                line = lines[i].Trim();
                if (String.IsNullOrEmpty(line))
                    continue;
                if (line.StartsWith("["))
                {
                    // "[Boom]" gives the key "Boom"; Dictionary.Add throws on a repeated section
                    // name.
                    key = line.Substring(1, line.IndexOf("]") - 1);
                    dic.Add(key, new List<string>());
                }
                else
                {
                    // "123:4:x|456:2:y" gives two entries; blank parts are skipped, and the
                    // untrimmed parts are kept.
                    var strs = line.Split(new[] { '|' });
                    var lst = new List<string>();
                    for (int j = 0; j < strs.Length; j++)
                    {
                        if (strs[j].Trim() == string.Empty)
                            continue;
                        lst.Add(strs[j]);
                    }
                    // Each data line replaces the section's list, so only the last data line of a
                    // section remains.
                    dic[key] = lst;
                }
            }
        }

        private static int IsContainsDic(GameObject go, ParticleSystem ps)
        {
            int index = -1;
            if (dic.ContainsKey(go.name))
            {
                for (int i = 0; i < dic[go.name].Count; i++)
                {
                    // Entries need at least three ':' fields; the first, trimmed, is compared with
                    // the particle object's instance id.
                    if (dic[go.name][i].Split(new[] { ':' }).Length > 2)
                    {
                        // No break follows, so the last matching entry's index is returned; -1
                        // means no section or no match.
                        if (ps.gameObject.GetInstanceID().ToString() == dic[go.name][i].Split(new[] { ':' })[0].Trim()
                            )
                            index = i;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// 设置特效
        /// </summary>
        /// <param name="go"></param>
        public static void SetEffect(GameObject go)
        {
            // The true argument includes particle systems on inactive children.
            ParticleSystem[] ps = go.GetComponentsInChildren<ParticleSystem>(true);

            for (int i = 0; i < ps.Length; i++)
            {
                int data = IsContainsDic(go, ps[i]);
                if (data != -1)
                {
                    int index = (int)data;
                    // The second ':' field is the particle count; Int16.Parse allows surrounding
                    // spaces.
                    Int16 datas = Int16.Parse(dic[go.name][index].Split(new[] { ':' })[1]);
                    //光效ID:个数
                    dic[go.name].RemoveAt(data);
                    ps[i].emission.SetBursts(new ParticleSystem.Burst[] { new ParticleSystem.Burst(0.00f, datas, datas) });
                }
                else
                {
                    // Systems without a matching entry get a single-particle burst at time 0.
                    ps[i].emission.SetBursts(new ParticleSystem.Burst[] { new ParticleSystem.Burst(0.00f, 1, 1) });
                }
            }
        }

        public static void SetEffect_1(GameObject go)
        {

        }
        #endregion
    }

}
