/*
 * Pops up a VIP level upgrade notice showing the new level, the old and new multiples, and the
 * cannon sprite for that level.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Buyu.Model;
using Demo.Common.Model;
using Demo.Buyu.Controller;

namespace Demo.Common.View
{
    //贵族升级
    public class VipUpMultiple : MonoBehaviour
    {

        public static GameObject instance;
        public GameObject ButtonClose;
        public UISprite vipNumSprite;
        public UILabel vipNumLabel;

        public UILabel beishu;
        public UISprite paoOld;
        public UISprite paoNew;
        public UILabel beishuOld;
        public UILabel beishuNew;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(ButtonClose).onClick = OnClose;
        }


        /// <summary>
        /// Builds a new window on every call without checking instance, and instance then points at
        /// the newest one. Its depth sits 40 above the counter value, so it draws over panels that
        /// got a plain depth.
        /// </summary>
        public static void show(Multiple_VipUp data)
        {
            GameObject clone = ResManager.getOne().Load(ResKey.Common_Window_VipUpMultiple, string.Empty) as GameObject;
            instance = GameObject.Instantiate(clone) as GameObject;
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth() + 40;
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            instance.GetComponent<VipUpMultiple>().setContent(data);
        }
        void setContent(Multiple_VipUp data)
        {
            // The level digit sprite is named by the level number itself.
            vipNumSprite.spriteName = data.vipLevel.ToString();
            vipNumLabel.text = "贵族" + data.vipLevel;
            beishu.text = data.newMultiple.ToString();
          
            // The old and new cannon sprites share one name built from the level, so level 3 gives
            // "base_300".
            paoOld.spriteName = "base_"+data.vipLevel.ToString() + "00";
            paoNew.spriteName = "base_" + data.vipLevel.ToString() + "00";
            beishuOld.text = data.oldMultiple.ToString();
            beishuNew.text = data.newMultiple.ToString();
        }
        void OnClose(GameObject button)
        {
            GameObject.Destroy(this.gameObject);
        }


    }
}
