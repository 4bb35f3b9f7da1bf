/*
 * A panel that shows the player's crystal count and a missile count, both read from the
 * MoJingModel singleton. Show loads the prefab from Resources only when instance is null, then
 * fills both labels through SetInfo. Awake finds the labels and buttons by child name and wires
 * the close and exchange buttons. Update rewrites both labels on every frame. The exchange button
 * sends the exchange request when the missile count is above zero and otherwise shows a hint
 * sprite.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using Demo.Buyu.Network;
using Demo.Buyu.Model;
using UnityEngine;

/// <summary>
/// 魔晶转化
/// </summary>
public class Window_MoJingTransform : MonoBehaviour
{
    public static GameObject instance = null;

    private UILabel mLabel_MoJingNum;
    private UILabel mLabel_DaoDanNum;
    private GameObject mBtu_GuidedMissile;
    private GameObject mBtu_DaoDan;
    private GameObject mButtonClose;
    private GameObject mSprite_Hint;

    /// <summary>
    /// Returns null while no panel exists, so callers must check before use.
    /// </summary>
    public static Window_MoJingTransform GetOne()
    {
        if (instance == null)
            return null;
        return instance.GetComponent<Window_MoJingTransform>();
    }

    // Use this for initialization
    void Awake()
    {
        mLabel_MoJingNum = Global.FindChild<UILabel>(transform, "Label_MoJingNum");
        // A count of zero or less is shown as "0".
        if (Singleton<MoJingModel>.Instance.MoJingNum <= 0)
            mLabel_MoJingNum.text = "0";
        else
            mLabel_MoJingNum.text = Singleton<MoJingModel>.Instance.MoJingNum.ToString();
        mLabel_DaoDanNum = Global.FindChild<UILabel>(transform, "Label_DaoDanNum");
        mBtu_GuidedMissile = Global.FindChild(transform, "Btu_GuidedMissile");
        mButtonClose = Global.FindChild(transform, "ButtonClose");
        mSprite_Hint = Global.FindChild(transform, "Sprite_Hint");
        UIEventListener.Get(mButtonClose).onClick = OnClose;
        UIEventListener.Get(mBtu_GuidedMissile).onClick = OnBtuGuidedMissile;

    }

    // Use this for initialization
    void Start()
    {
        mSprite_Hint.SetActive(false);
    }

    public static void Show()
    {
        if (instance == null)
        {
            // The panel comes from Resources under a fixed path, not from ResManager.
            instance = Object.Instantiate(Resources.Load("Activity/MoJingTransformPanel")) as GameObject;
           instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
        // Instantiate has already run Awake, which found the labels, so SetInfo can write to them
        // straight away.
        GetOne().SetInfo();
    }

    /// <summary>
    /// Runs every frame and fills the crystal label from MoJingNum, the same value that Awake and
    /// SetInfo use.
    /// </summary>
    void Update()
    {
        if (instance != null)
        {
            //显示魔晶数量
            if (Singleton<MoJingModel>.Instance.MoJingNum <= 0)
                mLabel_MoJingNum.text = "0";
            else
                mLabel_MoJingNum.text = Singleton<MoJingModel>.Instance.MoJingNum.ToString();
            mLabel_DaoDanNum.text = Singleton<MoJingModel>.Instance.GetBaiJinDaoDanNum().ToString();
        }
    }



    void SetInfo()
    {
        if (Singleton<MoJingModel>.Instance.MoJingNum <= 0)
            mLabel_MoJingNum.text = "0";
        else
            mLabel_MoJingNum.text = Singleton<MoJingModel>.Instance.MoJingNum.ToString();
        mLabel_DaoDanNum.text = Singleton<MoJingModel>.Instance.GetBaiJinDaoDanNum().ToString();
    }

    // 关闭窗口
    public void OnClose(GameObject btu)
    {
        // instance is not reassigned. Because a destroyed object compares equal to null in Unity,
        // the next Show still builds a new panel.
        Destroy(gameObject);
    }

    //兑换白金导弹按钮
    public void OnBtuGuidedMissile(GameObject btu)
    {
        // The exchange request is sent only while the model reports at least one missile.
        // Otherwise the hint sprite that Start hid is shown.
        if (Singleton<MoJingModel>.Instance.GetBaiJinDaoDanNum() > 0)
        {
            RequestSender.Send_EXCHANGE_LONGJING_REQUEST();
            // This refresh uses the model values as they are right after sending. Update keeps
            // refreshing the labels on later frames.
            SetInfo();
        }
        else
        {
            mSprite_Hint.SetActive(true);
        }

    }

    //转换为导弹按钮
    void toDaoDan(GameObject btu)
    {
        // The collider is disabled before the crystal count is checked, so the button stays
        // unclickable on both branches.
        mBtu_GuidedMissile.GetComponent<BoxCollider>().enabled = false;
        if (Singleton<MoJingModel>.Instance.MoJingNum >= 1000000)
        {
            // At 1,000,000 crystals or more, the conversion request goes out after a 1 s delay
            // through GlobalTaskQueue.
            GlobalTaskQueue.AddTask(delegate()
            {
                PackSender.CMD_LONGJING_TO_DAODAN_REQ();
            }, 1f);
        }
        else
        {
            // Below that amount, a confirm/cancel message box opens. Both of its buttons call
            // SetBtuStart.
            MessageBox.Show("提示", "您的龙晶不足100W，无法进行转换！", (int)MessageBox.LayoutType.ConfirmCancel, "确定", SetBtuStart, null, "返回", SetBtuStart, null);
        }
    }

    void SetBtuStart(GameObject btu)
    {
    }
}
