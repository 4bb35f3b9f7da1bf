/*
 * Floating HP label that follows one fish on the 2D UI. Show clones the BossHD_Hp template under
 * 2DUI, parks it far off screen, and sets the target fish id and HP text. Update then moves it
 * onto the fish each frame, and destroys it once the fish is missing, inactive, or no target is
 * set.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
namespace SOLMEREN.NewPaTa
{
    public class BossHD_Hp : MonoBehaviour
    {
        public UILabel HP;
        /// <summary>
        /// This class only removes entries, keyed by target fish id, when a label destroys itself.
        /// </summary>
        public static Dictionary<int, GameObject> BossHdDic = new Dictionary<int, GameObject>();

		public int _targetId = -1;

		void Update()
		{
			if (_targetId > -1)
			{
				var fish = FishManager.Instance.GetFish(_targetId);
                if (fish == null || !fish.gameObject.activeSelf)
                {
                    BossHdDic.Remove(_targetId);
                    Destroy(gameObject);
                    return;
                }
				var pos = FishManager.Instance.GetFish(_targetId).GetFishPos();
				// Example: a fish at (1000, 600) puts the label at local position (40, 60).
				transform.localPosition = new Vector3(pos.x - 960, pos.y - 540, 0);
			}
			else
			{
                BossHdDic.Remove(_targetId);
				Destroy (gameObject);
			}
		}
        public static GameObject Show(int fishId,int hP)
        {
            if (FishManager.Instance.GetFish(fishId) == null) return null;
            var bossHD_HpPrefab = Global.FindChild(NewPaTaController.Instance.mNewPaTaPanel.transform, "BossHD_Hp");
            GameObject bossHpHD_Item = GameObject.Instantiate(bossHD_HpPrefab) as GameObject;
            bossHpHD_Item.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform;
            bossHpHD_Item.transform.localEulerAngles = Vector3.zero;
            bossHpHD_Item.transform.localScale = Vector3.one;
            // Off screen until the first Update moves it onto the fish.
            bossHpHD_Item.transform.localPosition = Vector3.one * 10000f;

			(bossHpHD_Item.GetComponent<BossHD_Hp>())._targetId = fishId;
            bossHpHD_Item.GetComponent<BossHD_Hp>().HP.text = hP + "";
            bossHpHD_Item.SetActive(true);
            return bossHpHD_Item;
        }
    }
}
