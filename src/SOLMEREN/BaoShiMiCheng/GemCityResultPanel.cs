/*
 * Shows the end-of-round result panel. Show clones the prefab held by the controller, attaches it
 * under the UI root, and SetInfo picks which banner to display. The Gongxitongguan result also
 * shows the display reward item, then waits for the button or a 10 second auto timer to call
 * OnShowFour, which hands off to the next panel. Every other result plays its sound and removes
 * itself through OnClose after its particles have run. Both exit paths call CancelResultPanel on
 * the controller after destroying the panel.
 */
using UnityEngine;
using System.Collections;

namespace SOLMEREN.BaoShiMiCheng
{

    public class GemCityResultPanel : BasePanel
    {
		public GameObject Gongxitongguan;
        public GameObject Piaoliang;
        public GameObject WaWoo;
        public GameObject TaiBangLe;
        public GameObject WaWooBJ;
        public GameObject TaiBangLeBJ;
		

		public GameObject Label1;
		public GameObject Label2;
		public GameObject Label3;
		public GameObject Label4;
		public GameObject Label5;

        public GameObject Name;
        public GameObject Icon;
        public GameObject Num;

        public GameObject BtnTongGuan;

        /// <summary>
        /// Handle of the auto-advance task, kept so OnShowFour can cancel the task if the player
        /// clicks first.
        /// </summary>
        private long id;
        public static GemCityResultPanel Show(ResultType type, int goldNum)
        {
            GameObject panelPrefab = Singleton<BaoShiMiChengController>.Instance.baoshiPanel.mGemCityResultPanel;

            GameObject panelObj = (GameObject)GameObject.Instantiate(panelPrefab);
            panelObj.SetActive(true);

            GemCityResultPanel panel = panelObj.GetComponent<GemCityResultPanel>();
            // Placed under the resolution node with an identity transform so the prefab's own
            // layout is used. Sort order 300 lifts it above the rest of that tree.
            panel.transform.parent = SOLMEREN.Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            panel.transform.localPosition = Vector3.zero;
            panel.transform.localScale = Vector3.one;
            panel.transform.localEulerAngles = Vector3.zero;
            UIManager.RChangeSortOrder(panel.transform, 300);
            panel.SetInfo(type, goldNum);
            return panel;
        }
        public void SetInfo(ResultType type, int goldNum)
        {
            Msg.BaoShiMiChengFinalRewardListRep data = Singleton<BaoShiMiChengModel>.Instance.FinalRewarRep;
            // All five labels show the same gold amount. Which one the player sees depends on the
            // banner activated below.
            Label1.GetComponent<UILabel>().text = goldNum.ToString();
            Label2.GetComponent<UILabel>().text = goldNum.ToString();
            Label3.GetComponent<UILabel>().text = goldNum.ToString();
            Label4.GetComponent<UILabel>().text = goldNum.ToString();
            Label5.GetComponent<UILabel>().text = goldNum.ToString();
            switch (type)
            {
                case ResultType.Gongxitongguan:
                    HideAll();
					// Name, icon and count come from the model's final reward reply, so that reply
					// must be filled before this result is shown. The icon sprite name is the item
					// ID as text.
					Name.GetComponent<UILabel>().text = Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgItem(data.DisplayItemID).ItemName;
                    Icon.GetComponent<UISprite>().spriteName = data.DisplayItemID.ToString();
                    Num.GetComponent<UILabel>().text = data.DisplayItemNum.ToString();
                    Gongxitongguan.SetActive(true);
                    if (Singleton<BaoShiMiChengModel>.Instance.isAuto)
                    {
                        // In auto mode the panel advances after 10 seconds with a null GameObject.
                        // OnShowFour treats that as no click and plays no button sound.
                        id = SOLMEREN.Lib.GlobalTaskQueue.AddTask(delegate() { OnShowFour(null); }, 10f, string.Empty);
                    }
                    BaoShiMiCheng_SoundList.PlayPass_All();
                    break;
                case ResultType.Piaoliang:
                    HideAll();
                    Piaoliang.SetActive(true);
                    BaoShiMiCheng_SoundList.PlayGreat();
                    StartCoroutine(OnClose());
                    break;
                case ResultType.WaWoo:
                    HideAll();
                    // The BJ banner variants replace the normal ones while
                    // isPlayingBaoShiMiCheng_BingJing returns true.
                    if (Game.GetOne().isPlayingBaoShiMiCheng_BingJing())
                    {
                        WaWooBJ.SetActive(true);
                    }
                    else
                    {
                        WaWoo.SetActive(true);
                        
                    }
                    BaoShiMiCheng_SoundList.PlayExcellent();
                    StartCoroutine(OnClose());
                    break;
                case ResultType.TaiBangLe:
                    HideAll();
                    if (Game.GetOne().isPlayingBaoShiMiCheng_BingJing())
                    {
                        TaiBangLeBJ.SetActive(true);
                    }
                    else
                    {
                        TaiBangLe.SetActive(true);
                    }
                    BaoShiMiCheng_SoundList.PlayPerfect();
                    StartCoroutine(OnClose());
                    break;
                default:
                    break;
            }

		}
		void HideAll()
		{
			Gongxitongguan.SetActive(false);
            Piaoliang.SetActive(false);
            WaWoo.SetActive(false);
            WaWooBJ.SetActive(false);
            TaiBangLeBJ.SetActive(false);
			TaiBangLe.SetActive(false);
		}
        void Start()
        {
            UIEventListener.Get(BtnTongGuan).onClick = OnShowFour;
        }

        void OnShowFour(GameObject go)
        {
            // go is null on the auto path, so the click sound plays only for a real button press.
            if (go)
            {
                BaoShiMiCheng_SoundList.PlayBtu();
            }
            // Destroy takes effect at the end of the frame, so the rest of this method still runs.
            Destroy(this.gameObject);
            SOLMEREN.Lib.GlobalTaskQueue.RemoveTask(id);
            Singleton<BaoShiMiChengController>.Instance.CancelResultPanel();
            // The delay argument TongGuan(true) is evaluated here, before the task is queued.
            // TongGuan(true) therefore runs immediately, and its return value becomes the wait
            // before the lottery panel opens and TongGuan(false) is called.
            SOLMEREN.Lib.GlobalTaskQueue.AddTask
                (delegate()
                {
                    // Skips the hand-off if the game panel has been removed during that wait.
                    if (Singleton<BaoShiMiChengController>.Instance.baoshiPanel)
                    {
                        Singleton<BaoShiMiChengController>.Instance.ShowChouJiangPanel();
                        Singleton<BaoShiMiChengController>.Instance.baoshiPanel.TongGuan(false);
                    }
                }, 
                Singleton<BaoShiMiChengController>.Instance.baoshiPanel.TongGuan(true),
                string.Empty
            );
        }
        IEnumerator OnClose()
        {
            // Waits for the longest particle system under this panel plus one second, so a 2
            // second effect closes after 3 seconds.
            yield return new WaitForSeconds(SOLMEREN.Lib.FxUtil.ParticleSystemLength(this.gameObject) + 1f);
            Destroy(this.gameObject);
            Singleton<BaoShiMiChengController>.Instance.CancelResultPanel();
        }
        // Update is called once per frame
        void Update()
        {

        }
    }
}
