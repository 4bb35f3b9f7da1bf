/*
 * Button that opens either the BingJing or the MoJing transform window, depending on
 * Game.isPlayingBingJing, which it checks again on each click. Start also swaps in the
 * "img_bingjing" sprite when that check is true.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;

/// <summary>
/// 进入魔晶塔按钮
/// </summary>
public class MoJingButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
        UIEventListener.Get(gameObject).onClick = OnMoJingClick;

        //判断是否进入场景的时候已经加载了冰晶炮台
        if (Game.GetOne().isPlayingBingJing())
        {
            //换成冰晶按钮
            GetComponent<UISprite>().spriteName = "img_bingjing";
        }
    }

    public void OnMoJingClick(GameObject btu)
    {
        //判断是否已经加载的了冰晶炮台
        if (Game.GetOne().isPlayingBingJing())
        {
            Window_BingJingTransform.Show();
        }
        else
        {
            Window_MoJingTransform.Show();
        }
    }
}
