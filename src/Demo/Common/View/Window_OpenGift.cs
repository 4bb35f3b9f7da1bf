/*
 * A reward popup that lists items and plays a fly-away animation when it closes. Each call to show
 * instantiates a new panel and points instance at it. show draws the panel 50 depth levels above
 * the current base, picks one of three titles and fills the labels. It then clones one cell per
 * reward and stores the countdown and callback for later. Start turns the countdown into an end
 * time and makes the submit button unclickable; Update re-enables it once that time has passed.
 * Clicking close or submit starts the reward animation (or calls the callback directly), then
 * refreshes user and bag data and destroys the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using DG.Tweening;
using Demo.Buyu.Network;
using DG.Tweening.Plugins.Options;
using Demo.Buyu.Model;
using Demo.Buyu;

namespace Demo.Common.View
{
    public class Window_OpenGift : MonoBehaviour
    {
        public static GameObject instance;
        public GameObject thingsPrefab;
        public GameObject LabelDescription;
        public GameObject ButtonClose;
        public GameObject ButtonSubmit;
        public GameObject ButtonZhezhao;
        public UIAtlas Pao;
        public UIAtlas Things;
        public UILabel labelButtonText;
        /// <summary>
        /// Seconds the submit button stays locked. Zero or less means no lock.
        /// </summary>
        private int countdownSec;
        /// <summary>
        /// The moment the lock ends, measured in DateTime ticks of 100 ns, so one second is
        /// 10,000,000 ticks.
        /// </summary>
        private long countdownEndTicks;
        public GameObject LabelTitle;
        public GameObject titleNormal;
        public GameObject titleCongregation;
        public GameObject titleLevelUp;//升级时的特殊titile

        private List<GameObject> cloneGameObject = new List<GameObject>();

        private GlobalTaskQueue.DelegateTask callBack;
        // Use this for initialization
        void Start()
        {
            // Both buttons end up in donghua. Close replaces any existing handler, while submit
            // uses += and so keeps one that is already attached.
            UIEventListener.Get(ButtonClose).onClick = donghua;
            //已看 领取
            UIEventListener.Get(ButtonSubmit).onClick += donghua;
            // Start runs after show has returned and set countdownSec, so the delay is already
            // known here. For example, a delay of 5 gives an end time of now + 50,000,000 ticks.
            if (countdownSec > 0)
            {
                countdownEndTicks = System.DateTime.Now.Ticks + countdownSec * 10000000L;
                // Moving the collider's centre far away makes clicks miss the button until Update
                // puts the centre back at zero.
                ButtonSubmit.GetComponent<BoxCollider>().center = Vector3.one * 10000;
            }

            SoundCommon.PlayLevelUp();
        }

        public static bool isShowing()
        {
            // Unity's overloaded equality treats a destroyed object as null. This method therefore
            // returns false once OnClose has destroyed the panel, even though instance is not
            // reassigned.
            return instance != null;
        }
        public enum titleType
        {
            normal, congregation, levelUp
        }
        public static void show(string userItemList, string Title, string Description, int delayClose, GlobalTaskQueue.DelegateTask callBack,
            titleType tt, string ButtonText = "领 取")
        {
            // The string form is parsed into item/count pairs by ArrayUtil.GetItemList and then
            // handled by the list overload.
            show(ArrayUtil.GetItemList(userItemList), Title, Description, delayClose, callBack,tt, ButtonText);
        }

        public static void show(List<CommonItemNum> userItemList, string Title, string Description, int delayClose, GlobalTaskQueue.DelegateTask callBack,
            titleType tt, string ButtonText = "领 取")
        {
            GameObject go = ResManager.getOne().Load(ResKey.Common_Window_OpenGift, string.Empty) as GameObject;
            // There is no check for an open panel here. Every call creates another copy and
            // overwrites instance.
            instance = GameObject.Instantiate(go);
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            // Adding 50 to the base depth puts this popup above panels that use the plain base
            // depth.
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth() + 50;
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            // The scroll view is its own UIPanel, so it needs the same depth and sorting order as
            // the outer panel to draw the item cells at that level.
            instance.transform.Find("body/Scroll View").GetComponent<UIPanel>().depth = PanelDepth.getDepth() + 50;
            instance.transform.Find("body/Scroll View").GetComponent<UIPanel>().sortingOrder = 400;

            // All three titles are hidden first, so exactly one is visible after the switch.
            instance.GetComponent<Window_OpenGift>().titleNormal.SetActive(false);
            instance.GetComponent<Window_OpenGift>().titleLevelUp.SetActive(false);
            instance.GetComponent<Window_OpenGift>().titleCongregation.SetActive(false);

            switch (tt)
            {
                case titleType.levelUp:
                    instance.GetComponent<Window_OpenGift>().titleLevelUp.SetActive(true);
                    // For the level-up title, Title must be an integer string. int.Parse throws
                    // for anything else.
                    instance.GetComponent<Window_OpenGift>().setLevelUpTitle(instance.GetComponent<Window_OpenGift>().titleLevelUp.transform.Find("levelPre").gameObject, int.Parse(Title));
                    break;
                case titleType.congregation:
                    instance.GetComponent<Window_OpenGift>().titleCongregation.SetActive(true);
                    break;
                default:
                    instance.GetComponent<Window_OpenGift>().titleNormal.SetActive(true);
                    break;
            }
           

            // Title is also written to the text label for every title type, including level-up.
            instance.GetComponent<Window_OpenGift>().LabelTitle.GetComponent<UILabel>().text = Title;
            if (Description == null)
                Description = string.Empty;

            // A null or empty description leaves the prefab's own label text in place.
            if (Description.Length > 0)
                instance.GetComponent<Window_OpenGift>().LabelDescription.GetComponent<UILabel>().text = Description;

            instance.GetComponent<Window_OpenGift>().ButtonSubmit.transform.Find("Label").GetComponent<UILabel>().text = ButtonText;

            instance.GetComponent<Window_OpenGift>().setThings(userItemList);

            // Saved here and read by Start, which runs later. A delay of 0 or less leaves the
            // submit button usable at once.
            instance.GetComponent<Window_OpenGift>().countdownSec = delayClose;

            instance.GetComponent<Window_OpenGift>().callBack = callBack;
        }

        /// <summary>
        /// Cells from an earlier call are destroyed first. One clone of thingsPrefab is then made
        /// per reward, as a sibling of the template and centred around it by getRewardPos. An id
        /// missing from Items.itemDict still gets a cell, showing whatever the template displays.
        /// </summary>
        private void setThings(List<CommonItemNum> userItemList)
        {
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();
            for (int i = 0; i < userItemList.Count; i++)
            {
                GameObject go = GameObject.Instantiate(thingsPrefab);
                go.transform.parent = thingsPrefab.transform.parent;
                go.transform.localPosition = getRewardPos(thingsPrefab.transform.localPosition, userItemList.Count, i);
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                cloneGameObject.Add(go);

                if (Items.itemDict.ContainsKey(userItemList[i].itemId))
                {
                    ItemInfo item = Items.getItemById(userItemList[i].itemId);
                    // Change-card items use the Pao atlas with a "base_" sprite and a fixed frame,
                    // and their count label is hidden. All other items use the Things atlas, a
                    // frame chosen by FrameLevel, and a formatted count.
                    if (item.UseType == (int)Items.Type.SPRITE_CHANGE_CARD) //精灵变身卡
                    {
                        go.GetComponent<UISprite>().atlas = Pao;
                        go.GetComponent<UISprite>().spriteName = "base_" + item.ImgID;
                        go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-300";
                        go.transform.Find("name").GetComponent<UILabel>().text = item.Name;
                        go.transform.Find("num").gameObject.SetActive(false);
                    }
                    else
                    {
                        go.GetComponent<UISprite>().atlas = Things;
                        go.GetComponent<UISprite>().spriteName = item.ImgID.ToString();
                        go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-" + item.FrameLevel;
                        go.transform.Find("name").GetComponent<UILabel>().text = item.Name;
                        go.transform.Find("num").GetComponent<UILabel>().text = FormatOutput.GetItemShow(userItemList[i].itemId , userItemList[i].itemNum) ;
                    }
                }
                go.SetActive(true);
            }
            // The template is hidden only after cloning. Each clone has already been activated, so
            // only the clones remain visible.
            thingsPrefab.SetActive(false);
        }

        // 关闭窗口
        private void OnClose(GameObject button)
        {
            // On close, a user-info request and a bag-item request are sent before the panel is
            // destroyed.
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            Destroy(gameObject);
        }

        private void donghua(GameObject button)
        {
            // Both colliders are disabled first so that a second click cannot run the animation or
            // the callback twice.
            ButtonClose.GetComponent<BoxCollider>().enabled = false;
            ButtonSubmit.GetComponent<BoxCollider>().enabled = false;
            if (cloneGameObject.Count > 0)
            {
                // The fly-to point depends on whether the fishing game is running: a fixed point
                // in that game, otherwise the bag icon's position.
                Vector3 rewardEndPos = Main.IsBuyuGaming() ? new Vector3(470, -400) : FunctionMenu.BagIconPosition;
                // The callback goes to RewardMove1 here, not this method. The duration grows with
                // the item count: 3 items give 1 + 0.9 = 1.9 s.
                RewardMove1.ShowList(cloneGameObject, rewardEndPos, 1f + 0.3f * cloneGameObject.Count, 0.3f, callBack);
            }
            else if (callBack != null)
            {
                callBack();
            }
            // OnClose runs straight after the animation starts, in the same click.
            OnClose(null);
        }

        private void rewardMoveCallback()
        {
            OnClose(null);
        }

        // Update is called once per frame
        void Update()
        {
            // When countdownSec is 0 or less, Update does nothing. Once the time is up, it resets
            // the label and the collider centre on every frame.
            if (countdownSec > 0)
            {
                if (System.DateTime.Now.Ticks > countdownEndTicks)
                {
                    labelButtonText.text = "领取";
                    ButtonSubmit.GetComponent<BoxCollider>().center = Vector3.zero; ;
                }
                else
                {
                    // Integer division drops the fraction: 25,000,000 remaining ticks show as 2.
                    long showSec = (countdownEndTicks - System.DateTime.Now.Ticks) / 10000000;
                    labelButtonText.text = "领取(" + showSec + ")";
                }
            }
        }

        /// <summary>
        /// Builds one digit sprite per element of [level / 10 if non-zero, level % 10], cloned from
        /// the template go. Level 7 gives "7", and level 25 gives "2" and "5".
        /// </summary>
        private void setLevelUpTitle(GameObject go,int level)
        {
            //设置升级title
            List<string> spriteNameList = new List<string>();
            if (level / 10 > 0)
            {
                spriteNameList.Add((level / 10).ToString());
            }
            spriteNameList.Add((level % 10).ToString());
            float unitWidth = go.GetComponent<UISprite>().localSize.x;
            for (int i = 0; i < spriteNameList.Count; i++)
            {
                GameObject go2 = GameObject.Instantiate(go);
                go2.transform.parent = go.transform.parent;
                // The digits are centred on the template. With 2 digits of width 40, the offsets
                // are -20 and +20.
                go2.transform.localPosition = new Vector3(go.transform.localPosition.x - (spriteNameList.Count - 1) * unitWidth / 2 + i * unitWidth, go.transform.localPosition.y);
                go2.transform.localScale = Vector3.one;
                go2.transform.localEulerAngles = Vector3.zero;
                go2.GetComponent<UISprite>().spriteName = spriteNameList[i];
                go2.SetActive(true);
            }
            // The template is hidden so that only the digit clones show.
            go.SetActive(false);
        }

        /// <summary>
        /// Spaces count cells 240 units apart, centred on referencePos.x. With count 3, the offsets
        /// are -240, 0 and +240. itemWidth / 2 is integer division, giving 120.
        /// </summary>
        public static Vector3 getRewardPos(Vector3 referencePos, int count, int index)
        {
            int itemWidth = 240;
            Vector3 vec = new Vector3(referencePos.x - (count - 1) * (itemWidth / 2) + index * itemWidth, referencePos.y, 0);
            return vec;
        }
    }
}
