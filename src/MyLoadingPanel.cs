/*
 * Shows a prefab panel for a player. For the current user it is full size under the UI root; for
 * other players it is scaled to 0.44 under a given transform. Either way it is layered above the
 * current UI. JuBaoPenController is the singleton that opens and closes this panel and a second
 * one. It also holds mMul and ID, which MechineCtrl reads while the panel runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN;
using SOLMEREN.UserInfo;

public class JuBaoPen_Panel : BasePanel
{
    public GameObject teXiao01;
    public GameObject teXiao02;
    public GameObject teXiao03;
    public List<UIPanel> panels= new List<UIPanel>();

    #region Init
    void Start()
    {
    }
    void Update()
    {
    }

    public static JuBaoPen_Panel Show(int userID, Transform pos)
    {
        JuBaoPen_Panel script = null;

        GameObject go1 = ResManager.Load(ResPrefabEnum.JuBaoPen);
        GameObject go = UnityEngine.Object.Instantiate(go1);
        script = go.GetComponent<JuBaoPen_Panel>();

        // The current user's panel goes under the shared UI root, while another player's panel
        // follows the given transform.
        script.transform.parent = userID == UserInfoModel.Instance.Id ? SOLMEREN.Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform : pos;
        script.transform.localPosition = Vector3.zero;
        script.transform.localScale = userID == UserInfoModel.Instance.Id ? Vector3.one : Vector3.one * 0.44f;
        script.transform.localEulerAngles = Vector3.zero;
        go.GetComponent<UIPanel>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth();
        go.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();

        for (int i = 0; i < script.panels.Count; i++)
        {
            // Sub-panels stack above the root panel: with a max depth of 10 and three sub-panels,
            // the sorting orders are 11, 11 and 12 and the depths are 10, 11 and 12, because index
            // 0 and index 1 both add 1 to the sorting order.
            script.panels[i].GetComponent<UIPanel>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth() +(i==0?1:i);
            script.panels[i].GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth()+i;
        }

        // Other players' copies shrink the first effect to 0.6 and hide the other two.
        if (userID != UserInfoModel.Instance.Id)
        {
            script.teXiao01.transform.localScale = Vector3.one * 0.6f;
            script.teXiao02.SetActive(false);
            script.teXiao03.SetActive(false);
        }

        return script;
    }

    public void Close()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
    #endregion

}

public class JuBaoPenController : Singleton<JuBaoPenController>
{
    public JuBaoPen_Panel juBaoPen;
    public int ID;
    public int mMul;

    public int mBuHuoBeiLv;
    public BuHuoBeiLv buHuoBeiLv;
    public int BuHuoBeiLvID;

    public void ShowPanel(int userID, Transform pos,int mul,int fishType)
    {
        // Only fishType 309 opens this panel; any other type returns before any field changes.
        if (fishType != 309) return;

        // These are stored before the panel is created; MechineCtrl reads mMul and ID from here.
        mMul = mul;
        ID = userID;
        juBaoPen = JuBaoPen_Panel.Show(userID, pos);
    }

    public void ShowBuHuoBeiLvPanel(int userID, Transform pos, int mul, int fishType)
    {
        if (fishType != 308) return;

        // Integer division drops the last two digits: a mul of 250 stores 2.
        mBuHuoBeiLv = mul / 100;
        BuHuoBeiLvID = userID;
        buHuoBeiLv = BuHuoBeiLv.Show(userID, pos);
    }

    public void ClosePanel()
    {
        // The reference is cleared even when the panel is already gone, so a repeated call does
        // nothing.
        if (juBaoPen) juBaoPen.Close();
        juBaoPen = null;
    }

    public void CloseBuHuoBeiLvPanel()
    {
        if (buHuoBeiLv) buHuoBeiLv.Close();
        buHuoBeiLv = null;
    }
}
