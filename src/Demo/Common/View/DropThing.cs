using UnityEngine;


namespace Demo.Common.View
{
    /// <summary>
    /// 展现道具掉落界面
    /// </summary>
    public class DropThing :MonoBehaviour
    {

        //图标
        public UISprite thing;
        
        //蒙版
        public GameObject bg;

        //数量
        public GameObject count;

    }
}
