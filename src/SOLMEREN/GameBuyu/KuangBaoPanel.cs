/*
 * Holds the KuangBao skill buttons, which a toggle button shows or hides, and a label with the
 * total item count. The panel registers itself with SkillController at Start. countChange sums the
 * UserItemsModel counts over each widget's skillId.
 */
using SOLMEREN.Bag;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.GameBuyu
{
    /// <summary>
    /// 狂暴按钮面板
    /// </summary>
    public class KuangBaoPanel : MonoBehaviour
    {
        public GameObject kuangBao;
        public SkillWidget[] kuangBaos;

        private bool isShow = true;

        public UILabel txtNum;

        private void Start()
        {
            Singleton<SkillController>.Instance.setKuangBaoPanel(this);
            UIEventListener.Get(this.kuangBao).onClick = clickButton;
            // isShow starts true, so this first toggle collapses the panel. Buttons are hidden by
            // scaling them to zero, not by deactivating them.
            clickButton(null);
            countChange();
        }

        private void Update()
        {

        }

        public void countChange()
        {
            int num = 0;
            foreach (var item in kuangBaos)
            {
                num += Singleton<UserItemsModel>.Instance.GetCountById(item.skillId);
            }
            TextAddFunc.SetText(txtNum, num + string.Empty);
        }

        private void showButton(bool isShow=true)
        {
            foreach (var item in kuangBaos)
            {
                if (isShow)
                {
                    item.transform.localScale = Vector3.one;
                }
                else {
                    item.transform.localScale = Vector3.zero;
                }
            }
        }

        /// <summary>
        /// 隐藏面板
        /// </summary>
        public void Hide()
        {
            // Unlike clickButton, this always leaves the panel collapsed, and the next click opens
            // it.
            showButton(false);
            isShow = false;
        }

        private void clickButton(GameObject go)
        {
            isShow = !isShow;
            showButton(isShow);
        }
    }
}
