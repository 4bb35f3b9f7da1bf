/*
 * A one-off dialog. Show loads its prefab from the path UIManager gives and parents a new copy
 * under the UI canvas. It then places the copy above the current maximum panel depth. Start shows
 * a message from the config, clears the toggle, saves each toggle change to
 * YStorage.HasChongZhiConfirm, and makes the confirm button destroy the dialog.
 */
using UnityEngine;
using SOLMEREN;
using SOLMEREN.Lib;

public class ChongZhiMessageBox : MonoBehaviour {
    public GameObject BtnConfirm;

    public UILabel Lbl_Content;

    public UIToggle Toggle;

    // Use this for initialization
    void Start () {
        UIEventListener.Get(BtnConfirm).onClick = OnClose;

        EventDelegate.Add(Toggle.onChange, OnValueToggleChangeComplex);
        Toggle.value = false;
        Lbl_Content.text = Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(17002010);
    }

    public static void Show()
    {
        GameObject o = Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.ChongZhiMessageBox)) as GameObject;

        GameObject tempGo = GameObject.Instantiate(o) as GameObject;
        // Parenting happens first, so the zero position and rotation and the unit scale below are
        // relative to the canvas.
        tempGo.transform.parent = UIManager.GetInstance.CanvasTransform;
        tempGo.transform.localPosition = Vector3.zero;
        tempGo.transform.localEulerAngles = Vector3.zero;
        tempGo.transform.localScale = Vector3.one;
        // Example: if the current maximum depth is 10, the dialog gets depth 60, and its
        // sortingOrder is also 60.
        tempGo.GetComponent<UIPanel>().depth = (UIManager.GetInstance.getCurrMaxDepth()+50);

        tempGo.GetComponent<UIPanel>().sortingOrder = tempGo.GetComponent<UIPanel>().depth;

        ChongZhiMessageBox Script = tempGo.GetComponent<ChongZhiMessageBox>();
    }

    public void OnClose(GameObject o)
    {
        Destroy(gameObject);
    }

    void OnValueToggleChangeComplex()
    {
        YStorage.HasChongZhiConfirm = Toggle.value;
    }
}
