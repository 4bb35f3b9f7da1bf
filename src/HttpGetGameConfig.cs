/*
 * Fetches the game's server configuration over HTTP when the scene starts and stores it in the
 * static Define settings. GetContent builds a gateway query from the channel id, platform, version
 * numbers and phone model. httpCallback parses the JSON reply into Define and refreshes the guest
 * window. Any failure offers a retry button that calls GetContent again, and getTimes counts those
 * attempts.
 */
using UnityEngine;
using Demo.Lib;
using SOLMEREN.Lib;
using Define = Demo.Lib.Define;
using DevelopEngine;
using Demo.Common.Network;
using LitJson;
using Demo.Common.View;
using System;
using SdkConnect;
public class HttpGetGameConfig : MonoBehaviour
{
    private int getTimes = 0;
    public static string YYServerId = string.Empty;
    void Awake()
    {
        YLog.Log(string.Empty);
    }

    // Use this for initialization
    void Start()
    {
        GetContent(null);
    }
    private void GetContent(GameObject go)
    {
        getTimes++;
        // Fetching happens only while some required Define value is empty or zero. Once all are
        // set, further calls do nothing and no waiting window opens.
        if (Define.serverIp == string.Empty || Define.serverPort == 0 ||
            Define.hostName == string.Empty||
            Define.WebService==string.Empty||
            Define.PopupAdUrl==string.Empty)
        {
            Window_Waiting.Show(1f, "正在拉取游戏配置");
            string phoneModel = SdkOthers.getPhoneModel();
            int cpsId = SdkOthers.getCpsID();
            string pf = SdkOthers.getPlatform();
            short ver = Demo.Lib.CalcUtil.GetServerVersion();
            short verS = Demo.Lib.CalcUtil.GetServerVersionLittle();
            string url = "http://gateway.example/gateway.php?cpsId=" + cpsId + "&pf=" + pf + "&ver=" + ver + "&verS=" + verS + "&phone=" + phoneModel;
            // The first three attempts use the primary gateway. From the fourth attempt on
            // (getTimes 4 and above), a different host is queried.
            if (getTimes > 3)
            {
                url = "http://203.0.113.10/gateway.php?cpsId=" + cpsId + "&pf=" + pf + "&ver=" + ver + "&verS=" + verS+"&phone="+ phoneModel;
            }
            YLog.Error("-=-=-=-=-=-urlurl=-=-=-=-=-=-=-=  " + url);
            StartCoroutine(Demo.Lib.NetUtil.HttpGet(url, httpCallback));
        }
    }
    private void httpCallback(string text)
    {
        try
        {
            Window_Waiting.Close();
            JsonData content = JsonMapper.ToObject(text);
            // A result of 1 means success. Any other value shows the retry box, and so does any
            // exception from bad JSON or a missing ip, port, hostname, webService or popupAdUrl
            // field.
            if ((int)content["result"] == 1)
            {
                ServerInfo info=new ServerInfo();
                info.ip = content["msg"]["ip"].ToString();
                info.port = int.Parse(content["msg"]["port"].ToString());            
		      
                Define.serverIp =info.ip;
                Define.serverPort = info.port;
                Define.hostName = content["msg"]["hostname"].ToString();
                Define.WebService = content["msg"]["webService"].ToString();
                Define.PopupAdUrl = content["msg"]["popupAdUrl"].ToString();
                // These three fields are optional. An exception here is swallowed, so assignments
                // made before the failing field are kept and the rest are skipped.
                try
                {
                    Define.gatewayTag = content["msg"]["gatewayTag"].ToString();
					Define.isShiMing=int.Parse( content["msg"]["isShiming"].ToString())==1;
					Define.isMemInfo=int.Parse( content["msg"]["isOpenRam"].ToString())==1;
                } catch (Exception){
                }                
                Window_Guest.SetVersionText(Demo.Lib.StrUtil.GetVersionText());
                Window_Guest.SetShiMingWidget();

            }
            else
            {
                MessageBox.Show("获取数据失败", "获取服务器信息失败，请检查网络", 1, "重新拉取", GetContent, null, "确 认", null, null, string.Empty);
            }

        }
        catch (Exception e)
        {
            YLog.Error(" e " + e.ToString());
            MessageBox.Show("获取数据失败", "获取服务器信息失败，请检查网络", 1, "重新拉取", GetContent, null, "确 认", null, null, string.Empty);
        }
    }

    private void httpCPSIDCallback(string text)
    {
        try
        {
            JsonData content = JsonMapper.ToObject(text);
            // Stores the channel id and tuid from the reply in local storage; parse errors are
            // only logged.
            LocalStorage.SetInt("defaultCpsid", int.Parse(content["cpsId"].ToString()));
            LocalStorage.SetInt("tuid", int.Parse(content["tuid"].ToString()));

        }
        catch (Exception e)
        {
            YLog.Error(" e " + e.ToString());
        }
    }

    /// <summary>
    /// Carries the parsed ip and port before they are copied into Define.
    /// </summary>
    public struct ServerInfo
    {
        public string ip;
        public int port;
        public int amount;
    }
} // class HttpGetGameConfig
