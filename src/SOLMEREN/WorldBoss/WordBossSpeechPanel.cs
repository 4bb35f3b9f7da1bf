/*
 * Shows a speech bubble that follows the world boss and hides itself after 5 s. Create passes the
 * boss transform to SetBoss, and Update copies its localPosition onto the bubble every frame. Show
 * does nothing while WorldBossController has no mRenYuMoXing. Otherwise it builds the single
 * bubble on first use or restarts the existing one, then sets the text from contentList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using DevelopEngine;

namespace SOLMEREN.WorldBoss
{
    public class WordBossSpeechPanel : BasePanel
    {
        public UILabel labelContent;

        public string[] contentList = new string[]{"我有数之不尽的财富，快来挑战我！"
            ,"挑战我就能获得金币！"
            ,"想要得到大奖，就要换更大的炮，畏畏缩缩难成气候！"
            ,"我拥有深海内最大的宝藏！"
            ,"今天的水很清澈~"
            ,"我是深海的霸主，别把我和那些杂鱼混为一谈！"
            ,"你想要宝藏么？"};

        public static WordBossSpeechPanel instance = null;
        private static Transform targetGameObject = null;
        /// <summary>
        /// An index at or past the end of the list falls back to entry 0; target is not read here.
        /// </summary>
        public static void Show(int contentIndex=0,Transform target=null)
        {
            if (!WorldBossController.Instance.mRenYuMoXing) {
                return;
            }
            if (instance == null)
            {
                GameObject go = UnityEngine.Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.WordBossSpeechPanel)) as GameObject;
                var game = UnityEngine.Object.Instantiate(go);
                game.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water").transform;
                game.transform.localScale = Vector3.one;
                game.transform.localEulerAngles = Vector3.zero;
                instance = game.GetComponent<WordBossSpeechPanel>();
            }
            else {
                // A reused bubble gets Start called directly, which reactivates it and restarts
                // the hide timer. A new bubble gets Start from Unity on its first frame.
                instance.Start();      
            }
            if (contentIndex >= instance.contentList.Length)
            {
                contentIndex = 0;
            }
            instance.labelContent.text = instance.contentList[contentIndex];
        }

        public static void SetBoss(Transform target) {
            targetGameObject = target;
        }

        void Start()
        {
            gameObject.SetActive(true);
            // Both calls use the string form, which StopCoroutine needs to find the earlier timer.
            // Each Show therefore gives a full 5 s instead of ending at the older deadline.
            StopCoroutine("autoHide");
            StartCoroutine("autoHide");
        }

        void Update() {
            if (targetGameObject != null) {
                this.transform.localPosition = targetGameObject.localPosition;
            }
        }

        public IEnumerator autoHide()
        {
            yield return new WaitForSeconds(5);
            gameObject.SetActive(false);
        }

    }

}
