/*
 * Holds inspector references to a title image and an info object, with no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using SOLMEREN.Lib;
using SOLMEREN.Common;

public class VipSecondItem : MonoBehaviour {

    public UnityEngine.UI.Image Title;
    public GameObject vipInfoItem;

}
