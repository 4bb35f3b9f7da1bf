/*
 * Sets a VIP badge sprite and its background from a level and a style code in type, and shows the
 * optional red point only at level 0 or below. Start applies the level set in the inspector, and
 * later setVipLv calls replace it.
 */
using Demo.Lib;

namespace Demo.Common
{
    public class WidgetVip : UnityEngine.MonoBehaviour
    {
        public int vipLv;
        public int type;

        public UnityEngine.GameObject RedPoint;

        void Start()
        {
            setVipLv(vipLv);
        }

        public void setVipLv(int Lv)
        {
            vipLv = Lv;

            // Type 3 uses "vip" plus the level, such as "vip4" rather than "vip-4". Only types 0
            // and 1 change the child background, using a "0"-prefixed name at level 0 or below.
            this.GetComponent<UISprite>().spriteName = "vip-" + vipLv;

            if (type == 3)
            {
                this.GetComponent<UISprite>().spriteName = "vip" + vipLv;
            }


            if (vipLv > 0)
            {
                if (type == 0)
                {
                    this.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "vip-di";
                }
                if (type == 1)
                {
                    this.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "vip-dixin";
                }
            }
            else
            {
                if (type == 0)
                {
                    this.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "0vip-di";
                }
                if (type == 1)
                {
                    this.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "0vip-dixin";
                }
            }


            if (null != RedPoint)
            {
                RedPoint.SetActive((vipLv <= 0));
            }
        }
    }
}
