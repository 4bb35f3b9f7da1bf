/*
 * Shows the tower ranking list. SetInfo destroys the rows made by the previous call, clones the
 * RankItem template once for each entry in NewPaTaModel.PataItemRankInfo, and gives each clone its
 * entry and list index through PaTaRankItem.SetData. It then hides the template, has the parent
 * UIGrid lay the rows out again, and uses a SpringPanel on the grandparent to move the scroll view
 * to a fixed position.
 */
using SOLMEREN.Friend;
using SOLMEREN.Mail;
using GalveDor;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common.View;

namespace SOLMEREN.NewPaTa
{
    public class PaTaRankPanel : BasePanel
    {
        public GameObject btnClose;

        public GameObject RankItem;

        /// <summary>
        /// Rows created by the last SetInfo call, kept so the next call can destroy them before
        /// building new ones.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();


        private void Start()
        {
            UIEventListener.Get(this.btnClose).onClick = OnClose;
        }

        public void SetInfo()
        {
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            List<Msg.PataRankUserInfo> info = Singleton<NewPaTaModel>.Instance.PataItemRankInfo;
            for (int i = 0; i < info.Count; i++)
            {
                // The clone is placed under the template's parent so the UIGrid lays it out; the
                // position set here is replaced when the grid repositions.
                GameObject rank = GameObject.Instantiate(RankItem);
                rank.transform.parent = RankItem.transform.parent;
                rank.transform.localScale = Vector3.one;
                rank.transform.localEulerAngles = Vector3.zero;
                rank.transform.localPosition = Vector3.zero;
                rank.SetActive(true);
                cloneGameObject.Add(rank);
                // The loop index is passed as a zero-based rank, so the list order decides which
                // row gets which medal.
                rank.GetComponent<PaTaRankItem>().SetData(info[i], i);
            }

            // The template is hidden only after cloning, and each clone is activated itself, so
            // the template's own active state never affects the rows.
            RankItem.SetActive(false);
            RankItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            // The SpringPanel is added on first use and reused later, and enabling it moves the
            // scroll view toward the fixed target.
            SpringPanel panel = RankItem.transform.parent.parent.GetComponent<SpringPanel>();
            if (panel == null)
            {
                panel = RankItem.transform.parent.parent.gameObject.AddComponent<SpringPanel>();
            }
            panel.target = new Vector3(-558f, 175f, 0);
            panel.enabled = true;

        }
        public void OnClose(GameObject btn)
        {
            UIManager.GetInstance.CloseWin(this);
        }

    }
}
