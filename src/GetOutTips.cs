/*
 * Counts down to removal from the fishing scene for a player who has not fired for a while. The
 * idle clock starts in Start and restarts whenever MarkLastFire is called. Every tenth frame
 * Update works out the time left; in the final stretch it writes the remaining seconds into the
 * label and shows the panel, which is switched only when its visibility changes.
 */
using Demo.Lib;
using Demo.Buyu.Logic;
using Demo.Buyu.Model;
using Demo.Common.Model;
using UnityEngine;

public class GetOutTips : MonoBehaviour
{
    public GameObject tipPanel;
    public UILabel labelContent;

    string tipsContent = "你长时间未发炮，将要被强制离开捕鱼场景，剩余";
    long lastTick;

    const long getOutTime = 6000000000;//离开捕鱼场景的时间已经固定为十分钟
    const long warningTime = 300000000;//提示时间已经固定为离开前30秒
    int iframe;
    bool lastShow;

    void Start()
    {
        lastTick = ServerTime.GetOne().GetLocalTimeTick();
    }


    void Update()
    {
        if (iframe++ % 10 == 0)
        {
            // Ticks are 100 ns. Example: 575 s after the last fire, 600 − 575 leaves 25 s, which
            // is under the 30 s warning, so the label ends in 25. The division truncates, so 25.9
            // s also shows 25.
            long showTick = getOutTime - (ServerTime.GetOne().GetLocalTimeTick() - lastTick);
            showTick = showTick > 0 ? showTick : 0;

            bool isShow = false;
            if (showTick < warningTime)
            {
                labelContent.text = tipsContent + showTick / 10000000;
                isShow = true;
            }
            else
            {
                isShow = false;
            }

            if (lastShow != isShow)
            {
                lastShow = isShow;
                tipPanel.SetActive(isShow);
            }
        }
    }

    /// <summary>
    /// Looks the component up through GOManager by object name. Returns null when no such object is
    /// found.
    /// </summary>
    public static GetOutTips GetOne()
    {
        GameObject sendTips = GOManager.getOne().Get("GetOutTips", string.Empty, true);
        if (sendTips != null)
        {
            return sendTips.GetComponent<GetOutTips>();
        }
        return null;
    }

    public void MarkLastFire()
    {
        lastTick = ServerTime.GetOne().GetLocalTimeTick();
    }

}
