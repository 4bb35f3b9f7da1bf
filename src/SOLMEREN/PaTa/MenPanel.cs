/*
 * Shows the door choice between levels. startAnimation drops the door panel in, and onMen records
 * the clicked door and sends the selection request. endAnimation then plays the chosen door's
 * Spine animation and hides the others, and ShowTips reports the new level. Delayed hides are
 * queued with Director.PaTaTaskTag, so showStart cancels them.
 */
using UnityEngine;
using SOLMEREN.Lib;
using DG.Tweening;
using Spine;

namespace SOLMEREN.PaTa
{
    public class MenPanel : MonoBehaviour
    {
        public static MenPanel Instance;

        public GameObject[] menArray;
        public GameObject[] SpineMenArray;
        [HideInInspector]
        public int currentSelectedMen = 0;
        public GameObject buttonGetOut;

        public GameObject CanMove;
        public GameObject UpDownTips;

        /// <summary>
        /// Indexes menArray with SpineMenArray's indices, so menArray must be at least as long.
        /// </summary>
        public void init()
        {
            for (int i = 0; i < SpineMenArray.Length; i++)
            {
                SpineMenArray[i].SetActive(true);
                menArray[i].SetActive(true);
            }
        }

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(this.buttonGetOut).onClick = this.onGetOut;
            Instance = this.gameObject.GetComponent<MenPanel>();

            for (int i = 0; i < this.menArray.Length; i++)
            {
                GameObjectData.Get(menArray[i]).SetValue(i);
                UIEventListener.Get(menArray[i]).onClick = this.onMen;
            }
        }

        void onGetOut(GameObject go)
        {
            PaTaMessageBox.Show(string.Empty, "确定要退出挑战吗？", "取消", null, "确定", (aaa) =>
            {
                Director.Instance.StopGame(false);
                Director.Instance.showStart();
            });
        }

        void onMen(GameObject go)
        {
			// Clicks count only when GlobalTaskQueue.canClick(5000) returns true; the index stored
			// here is the door endAnimation later animates.
			if (GlobalTaskQueue.canClick(5000))
			{
				currentSelectedMen = (int)GameObjectData.Get(go).GetValue();
				Singleton<PaTaNet>.Instance.Send_SelectPataDoorReqId();
			}
		}

        public void startAnimation()
        {
            gameObject.SetActive(true);
            CanMove.SetActive(true);
            for (int i = 0; i < SpineMenArray.Length; i++)
            {
                SpineMenArray[i].SetActive(false);
            }
            // CanMove slides from y 1000 to 0 over a duration of 1 with a single bounce-in tween.
            TweenUtil.TweenMove(CanMove, new Vector3(0, 1000, 0), new Vector3(0, 0, 0), 1, moveStyle: UITweener.Style.Once, method: UITweener.Method.BounceIn);
        }

        public void endAnimation(bool isGao = false)
        {
            SoundPaTa.PlayChuanSong();
            string animationName = isGao ? "gao" : "di";
            SpineMenArray[currentSelectedMen].SetActive(true);
            menArray[currentSelectedMen].SetActive(false);
            // Plays on track 1 without looping: "gao" for a rise, "di" otherwise.
            SpineMenArray[currentSelectedMen].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(1, animationName, false);

            for (int i = 0; i < SpineMenArray.Length; i++)
            {
                if (i == currentSelectedMen)
                {
                    continue;
                }
                else
                {
                    SpineMenArray[i].SetActive(false);
                }
            }
            GlobalTaskQueue.AddTask(() =>
            {
                CanMove.SetActive(false);
            }, 1.5f, Director.PaTaTaskTag);

        }

        public void ShowTips(int level)
        {
            UpDownTips.SetActive(true);
            // An equal level counts as a rise and shows the up tip with its sound.
            if (level < Singleton<PaTaGameModel>.Instance.GetCurrLevel())
            {
                UpDownTips.transform.Find("Label").GetComponent<UILabel>().text = YLanguage.Format("运气好像不太好，掉到了第{0}层", level);
				UpDownTips.transform.Find("TipsUp").gameObject.SetActive(false);
				UpDownTips.transform.Find("TipsDown").gameObject.SetActive(true);
            }
            else
            {
				SoundPaTa.PlayMoveUp();
				UpDownTips.transform.Find("Label").GetComponent<UILabel>().text = YLanguage.Format("真是太厉害了，上升到第{0}层", level);
				UpDownTips.transform.Find("TipsUp").gameObject.SetActive(true);
				UpDownTips.transform.Find("TipsDown").gameObject.SetActive(false);
			}

            SOLMEREN.Lib.GlobalTaskQueue.AddTask(() =>
            {
                UpDownTips.SetActive(false);
            }, 2, Director.PaTaTaskTag);
        }

		
	}

}
