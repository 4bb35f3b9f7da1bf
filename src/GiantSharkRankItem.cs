/*
 * Fills one reward cell: looks up the item config by id, then shows its PicID sprite and the count
 * as text.
 */
using UnityEngine;

public class GiantSharkRankItem : MonoBehaviour
{
	public UISprite Frame;

	public UISprite Icon;

	public UILabel Num;

	public void UpItemView(int id, int num)
	{
		SOLMEREN.Common.Cfg_Item cfgItem = Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgItem(id);
		Icon.spriteName = cfgItem.PicID + string.Empty;
		Num.text = num + string.Empty;
	}
}
