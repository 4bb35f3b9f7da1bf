/*
 * On start, looks up the asset name for the current game type and loads it through a new
 * ABManager.
 */
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.GameBuyu;


namespace SOLMEREN.Common
{
    public class SmallGameLoader : MonoBehaviour
    {
        void Start()
        {
            GameType type = Game.GetOne().GetGameType();
            ABManager _abmgr = new ABManager();
            _abmgr.loadResource(Define.ABInfo[Game.GameName[type]].assetName);   
        }
    }
}
