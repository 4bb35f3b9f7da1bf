/*
 * Shows a VIP level badge. setVipLv picks the sprite name from the level and the type field. For
 * types 0 and 1 it also sets the child Sprite's background, using a separate zero-level background
 * when the level is 0 or below.
 */
using UnityEngine;
using SOLMEREN.Lib;


namespace SOLMEREN.Common
{
    public class WidgetVip : MonoBehaviour
    {
        public int vipLv;
        public int type = 0;
     
        void Start()
        {
            setVipLv(vipLv);
        }

        public void setVipLv(int Lv)
        {
            vipLv = Lv;
            GetComponent<UISprite>().spriteName = "vip-" + vipLv;

            // Type 3 overrides the hyphenated name, so level 5 gives "vip5" instead of "vip-5".
            if (type == 3)
            {
                GetComponent<UISprite>().spriteName = "vip" + vipLv;
            }

            if (vipLv > 0)
            {
                if (type == 0)
                {
                    //background
                    transform.Find("Sprite").GetComponent<UISprite>().spriteName = "vip-di";
                }
                if (type == 1)
                {
                    transform.Find("Sprite").GetComponent<UISprite>().spriteName = "vip-dixin";
                }
            }
            else
            {
                if (type == 0)
                {
                    //background
                    transform.Find("Sprite").GetComponent<UISprite>().spriteName = "0vip-di";
                }
                if (type == 1)
                {
                    transform.Find("Sprite").GetComponent<UISprite>().spriteName = "0vip-dixin";
                }
            }
     

        }
    }
}
