/*
 * On start, reads the current game type, maps it to a game name, looks up that name's asset entry
 * in SmallGamePanel's version map and has a new ABManager load that asset.
 */
using Demo.Lib;
using System.Timers;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Buyu.Network;


using UnityEngine;


using LitJson;
using UnityEngine.EventSystems;
using Demo.Buyu.Model;


namespace Demo.Common.View
{
    public class ABLoader : MonoBehaviour
    {


        // Use this for initialization
        void Start()
        {
            GameType gameType = Game.GetOne().GetGameType();
            ABManager abReload = new ABManager();
            abReload.loadResource(SmallGamePanel.ABVerInfoMap[Game.GameName[gameType]].assetName);


        }





    }

}
