/*
 * Renders one VIP description row: a mark sprite and colored text chosen by message id, plus an
 * optional value label placed just after the text.
 */
using UnityEngine;
using System.Collections.Generic;
using GalveDor;
using SOLMEREN.VIP;

public class VIPDescItem : MonoBehaviour {

    public UISprite MarkIcon;
    public UILabel VipDesc;
    public UILabel VIpDescData;

    /// <summary>
    /// string.Format templates keyed by message id, where {0} takes the first DescriptionData
    /// value, so id 1036 with ["20"] shows "20%". Ids not listed here show no value.
    /// </summary>
    public static Dictionary<int, string> DescMessageData = new Dictionary<int, string>(){
        {1035,"{0}倍"},
        {1036,"{0}%"},
        {1037,"{0}%"},
        {1039,"房间聊天"},
        {1043,"深水炸弹"},
        {1044,"{0}倍金币"},
        {1046,"{0}%"},
        {1047,"（双倍捕鱼概率）"},
        {1048,"{0}万"},
        {1049,"深渊机甲兽专场"},
        {1050,"机甲兽号角"},
        {1051,"（三倍捕鱼概率）"},
        {1052,"10000倍"},
        {1054,"5000倍"},
        {1060,"{0}倍"},
        {1061,"{0}倍"},
        {1062,"{0}倍"},
        {1063,"{0}次"},
    };
    /// <summary>
    /// Message ids grouped into color tiers. The tier index 0-4 selects both the MessageColors
    /// entry and the MarkNames entry.
    /// </summary>
    public static int[] Colors1 = new int[]{1035,1037};
    public static int[] Colors2 = new int[]{1039,1043,1044,1046,1047,1048,1050};
    public static int[] Colors3 = new int[]{1049,1051,1052,1054,1060,1061,1062,17002006};
    public static int[] Colors4 = new int[]{1063};
    public static int[] Colors5 = new int[]{1053};

    public static string[] MessageColors = new string[] { "[00a55a]", "[227ce1]", "[ab47e6]", "[f541a3]", "[ee5d05]" };
    public static string[] MarkNames = new string[] { "img_gztq_lvzuan", "img_gztq_lanzuan", "img_gztq_zizuan", "img_gztq_zihongzuan", "img_gztq_zizuan" };
    

    /// <summary>
    /// Clears the value label first so a reused row keeps no stale value. The "[-]" ends the NGUI
    /// color tag.
    /// </summary>
    public void UpDescView (VIPModel.VipDescription vipdata) {
        int colornum = getVipDataColorNum(vipdata.MessageId);
        MarkIcon.spriteName = MarkNames[colornum];
        VipDesc.text = MessageColors[colornum] + vipdata.Description + "[-]";

        VIpDescData.text = "";
        if (vipdata.DescriptionData != null && vipdata.DescriptionData.Length > 0 && DescMessageData.ContainsKey(vipdata.MessageId))
        {
            VIpDescData.text = string.Format (DescMessageData [vipdata.MessageId], vipdata.DescriptionData[0]);
            Invoke ("upVipDescDataLabel", 0.01f);
        }
	}


	/// <summary>
	/// Runs 0.01 s after UpDescView and places the value label at VipDesc's x + width + 10, using
	/// the width at that moment, so x -100 and width 200 give 110.
	/// </summary>
	void upVipDescDataLabel()
	{
		float newX = VipDesc.transform.localPosition.x + VipDesc.width + 10;
		VIpDescData.transform.localPosition = new Vector3 (newX, VipDesc.transform.localPosition.y, 0);
	}

    /// <summary>
    /// Checks the tiers in order and returns the first match. An id in no tier falls back to 0, the
    /// same as Colors1.
    /// </summary>
    int getVipDataColorNum(int id)
    {
        for(int i=0;i< Colors1.Length;i++)
        {
            if (Colors1[i] == id)
                return 0;
        }
        for (int i = 0; i < Colors2.Length; i++)
        {
            if (Colors2[i] == id)
                return 1;
        }
        for (int i = 0; i < Colors3.Length; i++)
        {
            if (Colors3[i] == id)
                return 2;
        }
        for (int i = 0; i < Colors4.Length; i++)
        {
            if (Colors4[i] == id)
                return 3;
        }
        for (int i = 0; i < Colors5.Length; i++)
        {
            if (Colors5[i] == id)
                return 4;
        }
        return 0;
    }
}
