/*
 * Registers itself with ChenChuanController, calls its Show on click and stays visible only while
 * the model's play count is above zero. Its start position goes into a static field shared by all
 * instances, where the star effect plays. Destroying it resets the play count to 0.
 */
using UnityEngine;
using DG.Tweening;
using SOLMEREN;

namespace SOLMEREN.GameBuyu
{
    public class ChenChuanButton : MonoBehaviour
    {
        public UILabel txtCount;
        public GameObject teXiao;
        public static Vector3 pos = Vector3.zero;
        // Use this for initialization
        public void Start()
        {
            Singleton<ChenChuanController>.Instance.setSceneButton(this);
            UIEventListener.Get(this.gameObject).onClick = btnChenChuanClick;
            pos = transform.localPosition;
            showJiangChi();
        }

        public void btnChenChuanClick(GameObject go)
        {
            Singleton<ChenChuanController>.Instance.Show();
        }

        void OnDestroy()
        {
            Singleton<ChenChuanModel>.Instance.playCount = 0;
        }

        public void showJiangChi()
        {
            if (Singleton<ChenChuanModel>.Instance.playCount > 0)
            {
                gameObject.SetActive(true);
                // A raised count plays the star effect at pos instead of updating the label.
                if (Singleton<ChenChuanModel>.Instance.isAddPlayCount)//显示次数加1
                {
                    LuckyStar.Show(pos);
                }
                else
                {
                    txtCount.text = Singleton<ChenChuanModel>.Instance.playCount + "";
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
