/*
 * Holds inspector references to a count label, an icon sprite and a light sprite; the class has no
 * behaviour of its own.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Script.Game.Activity.View.WingChouJiang
{
    public class RewardItem : MonoBehaviour
    {
        public UILabel Label_ItemNum;
        public UISprite Sp_ItemIcon;
        public UISprite Sp_ItemLight;
    }
}
