/*
 * A message box that Show instantiates under the UI canvas, fills with text and gives a close
 * callback. Start wires the close button first to destroy the box and clear the static instance,
 * then to the stored callback.
 */
using UnityEngine;
using SOLMEREN.Lib;
using GalveDor;

public class WxLoginMessageBox : MonoBehaviour {

    public static WxLoginMessageBox instance;
    public GameObject BtnClose;
    public UILabel labelContent;

    private UIEventListener.VoidDelegate mCloseCallBack;

    
    void Start () {
        UIEventListener.Get(BtnClose).onClick += Close;
        // Show stores the callback before Start runs, so it is in place when added here; on click
        // it runs after Close.
        UIEventListener.Get(BtnClose).onClick += mCloseCallBack;
    }
	
    public void Close(GameObject go)
    {
        instance = null;
        GameObject.Destroy(this.gameObject);
    }

    public static void Show(string content, UIEventListener.VoidDelegate CloseCallBack)
    {
        GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(SOLMEREN.UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.WxLoginMessageBox)));

        obj.transform.parent = SOLMEREN.UIManager.GetInstance.CanvasTransform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        // Places the box 100 depth above the current maximum; sortingOrder then copies that depth.
        obj.GetComponent<UIPanel>().depth = SOLMEREN.UIManager.GetInstance.getCurrMaxDepth() + 100;
        obj.GetComponent<UIPanel>().sortingOrder = obj.GetComponent<UIPanel>().depth;

        instance = obj.GetComponent<WxLoginMessageBox>();

        instance.labelContent.GetComponent<UILabel>().SetText(content);
        instance.mCloseCallBack = CloseCallBack;
    }
}
