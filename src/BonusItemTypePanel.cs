/*
 * Holds one bonus-ring cell's icon type and rank for BonusLightPanel.
 */
using UnityEngine;

public class BonusItemTypePanel : MonoBehaviour
{
	public int itemType;
	public int multiple;
	public int rank;
}
