/*
 * Waits for a UserEnter event from MessageCenter, then fetches the small-game asset list over
 * HTTP. Each entry in the reply is recorded in the shared Define.ABInfo dictionary. The
 * constructor only subscribes to the event, and GetSmallGameConfig builds the request. The HttpGet
 * callback parses the JSON with LitJson and fills the dictionary, keyed by each entry's Name.
 */
using UnityEngine;
using SOLMEREN.Lib;
using System;
using SOLMEREN;

/// <summary>
/// 获得拓展游戏数据
/// </summary>
public class GetSmallGameData : SingletonMonoBehaviour<GetSmallGameData>
{
    public GetSmallGameData()
    {
        MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserEnter, (o) =>
        {
            GetSmallGameConfig();
        });
    }

    private void GetSmallGameConfig()
    {
        string url = String.Format("https://u3dapp.game.example/gate/small_game?ver={0}&vers={1}&cps={2}&pf={3}",
            CalcUtil.GetServerVersion(), CalcUtil.GetServerVersionLittle(), SdkConnect.UNITY2SDK.instance.GetCpsID(), SdkConnect.UNITY2SDK.instance.GetPlatform());
        // A reply that fails to parse, or that lacks a "Res" key, lands in the outer catch, which
        // logs the raw body with the exception.
        StartCoroutine(NetUtil.HttpGet(url, (json) =>
        {
            try
            {
                LitJson.JsonData ld = LitJson.JsonMapper.ToObject(json);
                Debug.Log("小游戏配置" + url);
                //返回码 1成功
                if (ld["Res"].ToString() == "1")
                {
                    try
                    {
                        // Entries are written one at a time, so a later entry with the same Name
                        // replaces an earlier one. An exception from a missing field ends the loop
                        // silently and keeps the entries already stored.
                        foreach (LitJson.JsonData node in ld["Data"])
                        {
                            SmallGameABInfo info = new SmallGameABInfo();
                            info.name = node["Name"].ToString();
                            info.assetName = node["AssetName"].ToString();
                            info.downloadUrl = node["DownloadUrl"].ToString();
                            info.version = node["Version"].ToString();

                            Define.ABInfo[info.name] = info;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception e)
            {
                SOLMEREN.Lib.YLog.Error(json + "  " + e.ToString());
            }
        }));
    }
}
