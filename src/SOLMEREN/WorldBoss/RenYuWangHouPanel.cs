/*
 * Shows a timed boss-arrival panel whose label displays the value passed to Show. Show creates the
 * panel only once, keeping its GameObject in the static instance. On every call it lifts the panel
 * to the top depth and runs Start1, which plays a sound, posts a BGM-volume event with 0 and, 5.8
 * s later, posts BossLaixiBegin. SetInfo runs only at creation; it freezes the child Animator at
 * 4.5 s and closes the panel at 6 s, which clears instance so the next Show builds a new panel.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.Lib;
using DevelopEngine;
using Demo.Common.Model;

namespace SOLMEREN.WorldBoss
{

    public class RenYuWangHouPanel : BasePanel
    {

        public static GameObject instance = null;
        public UILabel mLabel_Num;

        void Start()
        {
        }

        /// <summary>
        /// Returns null when no panel is open.
        /// </summary>
        public static RenYuWangHouPanel GetOne() {
            if (instance == null) {
                return null;
            }
            return instance.GetComponent<RenYuWangHouPanel>();
        }

        /// <summary>
        /// Copies the parent sprite's colour onto the number label every frame, so the label fades
        /// along with the sprite.
        /// </summary>
        void Update()
        {
            if (mLabel_Num)
            {
                mLabel_Num.color = mLabel_Num.parent.GetComponent<UISprite>().color;
            }
        }

        /// <summary>
        /// Each call starts another lateDead coroutine. Destroying the panel at 6 s ends any that
        /// are still waiting.
        /// </summary>
        private void Start1()
        {
            SoundCommon.PlayBossLaixi();
            StartCoroutine(lateDead());
        }
        IEnumerator lateDead() {
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.TurnOnOrTurnOffBGMVolume, 0);
            yield return new WaitForSeconds(5.8f);
            Come();
        }
        void Come()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.BossLaixiBegin);
        }

        public static void Show(long type)
        {
            if (instance == null) {
                instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.RenYuWangHouPanel, true, true).gameObject;
                instance.transform.parent = GOManager.getOne().Get ("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;

                GetOne().SetInfo(type);
            }
            instance.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();
            instance.GetComponent<UIPanel>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth();

            instance.GetComponent<RenYuWangHouPanel>().Start1();
        }

        /// <summary>
        /// The delayed task copies the parent colour once its alpha reaches 1, the same copy Update
        /// makes each frame.
        /// </summary>
        public void SetInfo(long type)
        {
            mLabel_Num.text = type.ToString();
            DelayedTask.Instance.AddDelayedTask(delegate ()
            {
                mLabel_Num.color = mLabel_Num.parent.GetComponent<UISprite>().color;
            }, delegate { return mLabel_Num.parent.GetComponent<UISprite>().color.a == 1; });
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                if (this)
                {
                    //4.5s时冻结动画
                    GetComponentInChildren<Animator>().speed = 0;
                }
            }), 4.5f);

            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                if (this)
                {
                    Close();
                }
            }), 6f);
        }
        /// <summary>
        /// Clearing instance first lets a later Show create a fresh panel.
        /// </summary>
        private void Close()
        {
            instance = null;
            UIManager.GetInstance.CloseWin(this);
            Destroy(gameObject);
        }

        void OnDestroy()
        {
            SOLMEREN.Lib.SceneManager.UIUnusedAssets();
        }

    }

}
