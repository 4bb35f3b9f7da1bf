/*
 * Builds a reference list of card combinations once in Start and hides the panel on close.
 * setContent clones the row template for each entry of paixingDemoList and fills the title sprite,
 * the beishu label and five card sprites through NiuNiuData. It then hides the template and asks
 * the parent UIGrid to lay the rows out.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuNiu.Model;

namespace Demo.NiuNiu.View
{
    public class PaiXingPanel : MonoBehaviour
    {
        /// <summary>
        /// One row: beishu is shown with a 倍 suffix, paixingid selects the title sprite, and pai1
        /// to pai5 are the card ids passed to NiuNiuData.setPaiImg.
        /// </summary>
        public struct paixing
        {
            public int beishu;
            public int paixingid;
            public int pai1;
            public int pai2;
            public int pai3;
            public int pai4;
            public int pai5;

            public paixing(int beishuTmp, int paixingTmp, int pai1Tmp,int pai2Tmp, int pai3Tmp, int pai4Tmp, int pai5Tmp)
            {
                this.beishu = beishuTmp;
                this.paixingid = paixingTmp;
                this.pai1 = pai1Tmp;
                this.pai2 = pai2Tmp;
                this.pai3 = pai3Tmp;
                this.pai4 = pai4Tmp;
                this.pai5 = pai5Tmp;
            }
        }


        public GameObject buttonExit;
        void Start()
        {
            // Start runs once per component, so closing and reopening the panel does not add the
            // rows again.
            this.setContent();
            UIEventListener.Get(this.buttonExit).onClick = this.onClose;
        }

        /// <summary>
        /// Fourteen rows with paixingid running from 14 down to 1, created in this order.
        /// </summary>
        public List<paixing> paixingDemoList = new List<paixing> {
            new paixing(5,14 , 13 ,0  ,14 ,1  ,15),
            new paixing(5,13 , 21 ,8 ,34 ,47 ,20),
            new paixing(5,12 ,23 ,24 ,25 ,11 ,12),
            new paixing(3,11 ,17 ,19 ,20 ,22 ,9),
            new paixing(2,10 ,22 ,23 ,25 ,12 ,21),
            new paixing(2,9 ,22 ,23 ,25 ,12 ,20),
            new paixing(1,8 ,22 ,23 ,25 ,12 ,19),
            new paixing(1,7 ,22 ,23 ,25 ,12 ,18),
            new paixing(1,6 ,22 ,23 ,25 ,12 ,17),
            new paixing(1,5 ,22 ,23 ,25 ,12 ,16),
            new paixing(1,4 ,22 ,23 ,25 ,12 ,15),
            new paixing(1,3 ,22 ,23 ,25 ,12 ,14),
            new paixing(1,2 ,22 ,23 ,25 ,17 ,18),
            new paixing(1,1 ,15 ,17 ,18 ,20 ,22)
        };

        public GameObject ietmPrefab;

        private void setContent()
        {
            for (int i = 0; i < this.paixingDemoList.Count; i++)
            {
                // Clones are placed under the template's parent so the UIGrid positions them; the
                // far-off start position keeps them out of view until the reposition runs.
                GameObject goItem = GameObject.Instantiate(this.ietmPrefab) as GameObject;
                goItem.transform.parent = this.ietmPrefab.transform.parent;
                goItem.transform.localScale = Vector3.one;
                goItem.transform.localEulerAngles = Vector3.zero;
                goItem.transform.localPosition = new Vector3(-4000, -2000, 0);
                goItem.SetActive(true);
                NiuNiuData.setPaiXingImg(goItem.transform.Find("title").GetComponent<UISprite>(),this.paixingDemoList[i].paixingid);
                UILabel beishuLabel = goItem.transform.Find("beishu").GetComponent<UILabel>();
                paixing cardType = this.paixingDemoList[i];
                beishuLabel.text = cardType.beishu.ToString() + "倍";
                NiuNiuData.setPaiImg(goItem.transform.Find("pai1").GetComponent<UISprite>(), this.paixingDemoList[i].pai1);
                NiuNiuData.setPaiImg(goItem.transform.Find("pai2").GetComponent<UISprite>(), this.paixingDemoList[i].pai2);
                NiuNiuData.setPaiImg(goItem.transform.Find("pai3").GetComponent<UISprite>(), this.paixingDemoList[i].pai3);
                NiuNiuData.setPaiImg(goItem.transform.Find("pai4").GetComponent<UISprite>(), this.paixingDemoList[i].pai4);
                NiuNiuData.setPaiImg(goItem.transform.Find("pai5").GetComponent<UISprite>(), this.paixingDemoList[i].pai5);
            }
            // The template is hidden after cloning so only the filled rows stay visible;
            // repositionNow asks the UIGrid to arrange them.
            this.ietmPrefab.SetActive(false);
            this.ietmPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

        public void onClose(GameObject go)
        {
            this.gameObject.SetActive(false);

        }
    }
}
