/*
 * Drives one prize card. Each frame, it enables the card's own sprite while the local Y rotation
 * reads between -90 and 90 degrees, and shows Current otherwise, so rotating thisGo swaps the
 * visible face. SetInfo fills name, icon and count from a prize entry, and the icon's sprite name
 * is the item id. hideAll hides three state objects.
 */
using UnityEngine;
using LitJson;
using Msg;
using SOLMEREN.Common;

namespace SOLMEREN.BaoShiMiCheng
{
    public class CardInfo : MonoBehaviour
    {
        public GameObject thisGo, Current, Name, Icon, Num, Black, Finish, ShowItem;

        void Update()
        {
            if (thisGo.transform.localEulerAngles.y < 90 && thisGo.transform.localEulerAngles.y > -90)
            {
                thisGo.GetComponent<UISprite>().enabled = true;
                Current.SetActive(false);
            }
            else
            {
                thisGo.GetComponent<UISprite>().enabled = false;
                Current.SetActive(true);
            }
        }

        public void SetInfo(BaoShiMiChengFinalPrizeInfo info)
        {
            Name.GetComponent<UILabel>().text = Singleton<CfgModel>.Instance.GetCfgItem(info.ItemID).ItemName;
            Icon.GetComponent<UISprite>().spriteName = info.ItemID.ToString();
            Num.GetComponent<UILabel>().text = "x" + info.ItemNum;
        }

        public void hideAll()
        {
            Finish.SetActive(false);
            ShowItem.SetActive(false);
            Black.SetActive(false);
        }
    }
}
