/*
 * Wraps one Cfg_Mall entry together with a remaining-seconds count held as a 64-bit long.
 */
using UnityEngine;
using UnityEngine.Networking;

using DG.Tweening;
using UnityEngine.UI;
using SOLMEREN.Common;

using SOLMEREN.ShoppingMall;
using UnityEngine.EventSystems;
using SOLMEREN.UserInfo;
using SOLMEREN.ShenHaiXunBao;
using SOLMEREN.Tip;

namespace SOLMEREN.ShoppingMall
{
    public struct Cfg_LiBao
    {
        public Cfg_Mall mallInfo;
        public long remainSec;

    }
}
