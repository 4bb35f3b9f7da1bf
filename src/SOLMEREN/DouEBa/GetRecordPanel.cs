/// <summary>
/// Code desc:获取记录
/// </summary>
using SOLMEREN.DouEBa;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.DouEBa
{
    /// <summary>
    /// Record list. Show rebuilds one RecordItem per string array from the model, or shows NullText
    /// when the list is empty.
    /// </summary>
    public class GetRecordPanel : BasePanel
    {
        public GameObject BtnClose;
        public GameObject Grid;
        public GameObject Item;
        public GameObject NullText;
        public GameObject Scroll;

        private List<GameObject> lstClone = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
        }

        void OnClose(GameObject go)
        {
            this.gameObject.SetActive(false);
        }

        public void Show()
        {
            this.gameObject.SetActive(true);
            // Resets the scroll to the top before the content changes.
            Scroll.GetComponent<UIScrollView>().ResetPosition();
            List<string[]> lst = DouEBaController.Instance.GetModel().GetLstRecords();
            if (lst.Count > 0)
            {
                NullText.SetActive(false);
                // Destroys the clones from the previous Show, so reopening does not duplicate
                // rows.
                foreach (GameObject go in lstClone)
                {
                    Destroy(go);
                }
                lstClone.Clear();
                foreach (string[] temp in lst)
                {
                    GameObject clone = Instantiate(Item) as GameObject;
                    clone.transform.SetParent(Grid.transform);
                    clone.transform.localScale = Vector3.one;
                    clone.transform.localEulerAngles = Vector3.zero;
                    clone.transform.localPosition = new Vector3(0, 0, 0);
                    clone.SetActive(true);
                    lstClone.Add(clone);
                    // Each string array goes unchanged to the RecordItem on the clone.
                    clone.GetComponent<RecordItem>().SetData(temp);
                }
                // Asks UIGrid to lay out the new children on its next update.
                Grid.GetComponent<UIGrid>().repositionNow = true;        
            }
            else
            {
                NullText.SetActive(true);           
            }
            // Hides the template. Clones were activated one by one, so they stay visible.
            Item.SetActive(false);

        }
    }
}
