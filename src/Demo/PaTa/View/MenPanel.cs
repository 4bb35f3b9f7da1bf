/*
 * Drives the door-choice screen of the PaTa mode. Clicking a static door in menArray records its
 * index and sends a door-select request. startAnimation drops the panel in, and endAnimation plays
 * the Spine teleport animation on the chosen door. The two arrays are paired by index, with
 * SpineMenArray[i] as the animated form of menArray[i], so they must be the same length. ShowTips
 * shows whether the new level went up or down and hides itself after two seconds.
 */
using Demo.Common.View;
using Demo.Lib;
using Demo.PaTa.Model;
using Demo.PaTa.Network;
using Spine.Unity;
using UnityEngine;

namespace Demo.PaTa.View
{
    public class MenPanel : MonoBehaviour
    {
        public MenPanel()
        {
        }

        /// <summary>
        /// Makes every door visible again in both forms, undoing the hiding done by startAnimation
        /// and endAnimation. It loops over SpineMenArray's length and indexes menArray with the
        /// same i.
        /// </summary>
        public void init()
        {
            for (int i = 0; i < this.SpineMenArray.Length; i++)
            {
                this.SpineMenArray[i].SetActive(true);
                this.menArray[i].SetActive(true);
            }
        }

        private void Start()
        {
            UIEventListener.Get(this.buttonGetOut).onClick = new UIEventListener.VoidDelegate(this.onGetOut);
            MenPanel.Instance = base.gameObject.GetComponent<MenPanel>();
            for (int i = 0; i < this.menArray.Length; i++)
            {
                // Each door carries its index so onMen can tell which one was clicked.
                GameObjectData.Get(this.menArray[i]).SetValue(i);
                UIEventListener.Get(this.menArray[i]).onClick = new UIEventListener.VoidDelegate(this.onMen);
            }
        }

        private void onGetOut(GameObject go)
        {
            MessageBox.Show(string.Empty, "确定要退出挑战吗?", MessageBox.SHOW_MODE.CLOSE_BTN_SHOW, "取消", null, null, "退出", delegate (GameObject aaa)
            {
                Director.Instance.StopGame(false);
                Director.Instance.showStart();
            }, null, string.Empty, 0, 1);
        }

        private void onMen(GameObject go)
        {
            // A click passes only when GlobalTaskQueue.canClick(5000L) allows it. The selected
            // index is stored before the request is sent, and endAnimation later animates that
            // door.
            if (GlobalTaskQueue.canClick(5000L))
            {
                this.currentSelectedMen = (int)GameObjectData.Get(go).GetValue();
                Singleton<RequestSender>.Instance.Send_SELECT_DOOR_REQUST();
            }
        }

        public void startAnimation()
        {
            base.gameObject.SetActive(true);
            this.CanMove.SetActive(true);
            for (int i = 0; i < this.SpineMenArray.Length; i++)
            {
                this.SpineMenArray[i].SetActive(false);
            }
            // After the Spine doors are hidden, CanMove slides from y = 1000 to its resting
            // position over one second on a BounceIn curve.
            TweenUtil.TweenMove(this.CanMove, new Vector3(0f, 1000f, 0f), new Vector3(0f, 0f, 0f), 1f, 0f, UITweener.Style.Once, UITweener.Method.BounceIn);
        }

        public void endAnimation(bool isGao = false)
        {
            SoundPaTa.PlayChuanSong();
            // isGao chooses the Spine animation name: true plays "gao" and false plays "di", on
            // track 1 without looping.
            string text = (!isGao) ? "di" : "gao";
            // Swaps the selected door from its static form to its animated form, so
            // currentSelectedMen must be a valid index into both arrays.
            this.SpineMenArray[this.currentSelectedMen].SetActive(true);
            this.menArray[this.currentSelectedMen].SetActive(false);
            SkeletonAnimation component = this.SpineMenArray[this.currentSelectedMen].GetComponent<SkeletonAnimation>();
            component.state.SetAnimation(1, text, false);
            for (int i = 0; i < this.SpineMenArray.Length; i++)
            {
                if (i != this.currentSelectedMen)
                {
                    this.SpineMenArray[i].SetActive(false);
                }
            }
            // CanMove is hidden 1.5 seconds later, after the teleport animation has had time to
            // play.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(this.hideCanMove), 1.5f);
        }

        private void hideCanMove()
        {
            this.CanMove.SetActive(false);
        }

        public void ShowTips(int level)
        {
            this.UpDownTips.SetActive(true);
            // Only a strictly lower level counts as a drop; an equal or higher level shows the up
            // tip and plays the rise sound. Example: at current level 8, level 6 shows the down
            // text and level 8 shows the up text.
            if (level < Singleton<PaTaGameModel>.Instance.GetCurrLevel())
            {
                this.UpDownTips.transform.Find("Label").GetComponent<UILabel>().text = string.Format("运气好像不太好，掉到了第{0}层", level);
                this.UpDownTips.transform.Find("TipsUp").gameObject.SetActive(false);
                this.UpDownTips.transform.Find("TipsDown").gameObject.SetActive(true);
            }
            else
            {
                SoundPaTa.PlayMoveUp();
                this.UpDownTips.transform.Find("Label").GetComponent<UILabel>().text = string.Format("真是太厉害了，上升到第{0}层", level);
                this.UpDownTips.transform.Find("TipsUp").gameObject.SetActive(true);
                this.UpDownTips.transform.Find("TipsDown").gameObject.SetActive(false);
            }
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(this.hideUpDownTips), 2f);
        }

        private void hideUpDownTips()
        {
            this.UpDownTips.SetActive(false);
        }

        public GameObject[] menArray;

        public GameObject[] SpineMenArray;

        public static MenPanel Instance;

        [HideInInspector]
        public int currentSelectedMen;

        public GameObject buttonGetOut;

        public GameObject CanMove;

        public GameObject UpDownTips;
    }
}
