/*
 * A fish bound to one of four pits, 0 to 3. During _init its path id is remapped for any mirrored
 * screen axis. The remapped id sets both the model's yaw and ownerPit, and the fish id is then
 * recorded under that pit in the static JiXieYuMap. ClearByUser later finds a user's pit and makes
 * its live fish of this type disappear. Type 452 gets the bigger look with jinbi shown; any other
 * type gets the normal look and becomes 451.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Buyu.Model;
using Demo.Lib;

namespace Demo.Buyu.View
{
	public class JixieXiao:FishBase
	{
		public GameObject jinbi;
		/// <summary>
		/// Maps a pit index to the fish ids Xuanzhuan registered for it. ClearByUser reads these
		/// lists without removing anything, so it checks fishMap before using an id.
		/// </summary>
		public static Dictionary<int,List<int>> JiXieYuMap = new Dictionary<int, List<int>>();

		/// <summary>
		/// Pit 0 to 3 taken from the remapped path id. It stays at the default 0 when the remapped
		/// id falls outside 451 to 462.
		/// </summary>
		private int ownerPit;

		public Material materialNormal_bigger;
		public Material materialNormal_normal;

		public JixieXiao()
		{
		}

		/// <summary>
		/// For the user's pit, calls Disapear on each listed fish that is still in fishMap, is a
		/// JixieXiao and has a matching ownerPit. It does nothing if the pit has no entry.
		/// </summary>
		public static void ClearByUser(uint userId)
		{
			User user = User.GetInstance (userId);
			int pitId = user.Pit;
			if (JiXieYuMap.ContainsKey (pitId)) {
				foreach (int fishId in JiXieYuMap[pitId]) {
					if (fishMap.ContainsKey (fishId)) {
						if (GetOne (fishId) is JixieXiao && ((JixieXiao)GetOne (fishId)).ownerPit == pitId) {
							GetOne (fishId).Disapear (); 
						}
					}
				}
				
			}
		}
		
		protected override void _init()
		{
			fishWidth = 90;
			fishHeight = 90;

			// Runs before the look is chosen, so the fish is registered and rotated whatever its
			// type.
			Xuanzhuan ();

			// Only type 452 gets the bigger look; every other value is rewritten to 451 by
			// ChangeNormal.
			if(fishType == 452){
				ChangeBigger ();
			} else {
				ChangeNormal();
			}
		}

		/// <summary>
		/// Ids 451 to 462 form four groups of three, one group per pit. A flip on either screen
		/// axis swaps groups so that the yaw and pit follow the mirrored view. Rotates the "Fish"
		/// child and then registers the id.
		/// </summary>
		private void Xuanzhuan()
		{

			Transform t = transform.Find ("Fish");
			int realFishPathId = fishPathId;
			// The Y flip swaps 451–453 with 454–456 and 457–459 with 460–462, keeping each id's
			// place within its group; for example 452 becomes 455. Every test reads the original
			// fishPathId, so no later test undoes an earlier swap.
			if (PositionUtil.GetTransformY ()) {
				if(fishPathId == 451){
					realFishPathId = 454;
				}
				if(fishPathId == 452){
					realFishPathId = 455;
				}
				if(fishPathId == 453){
					realFishPathId = 456;
				}
				if(fishPathId == 454){
					realFishPathId = 451;
				}
				if(fishPathId == 455){
					realFishPathId = 452;
				}
				if(fishPathId == 456){
					realFishPathId = 453;
				}	

				if(fishPathId == 457){
					realFishPathId = 460;
				}
				if(fishPathId == 458){
					realFishPathId = 461;
				}
				if(fishPathId == 459){
					realFishPathId = 462;
				}
				if(fishPathId == 460){
					realFishPathId = 457;
				}
				if(fishPathId == 461){
					realFishPathId = 458;
				}
				if(fishPathId == 462){
					realFishPathId = 459;
				}
			}

			// The X flip then maps the Y-adjusted id, swapping 451–453 with 460–462 and 454–456
			// with 457–459 in the same order. With both flips, 451 becomes 454 and then 457.
			if (PositionUtil.GetTransformX ()) {
				switch (realFishPathId) {
				case 451:
					realFishPathId = 460;
					break;
				case 452:
					realFishPathId = 461;
					break;
				case 453:
					realFishPathId = 462;
					break;
				case 454:
					realFishPathId = 457;
					break;
				case 455:
					realFishPathId = 458;
					break;
				case 456:
					realFishPathId = 459;
					break;
				case 457:
					realFishPathId = 454;
					break;
				case 458:
					realFishPathId = 455;
					break;
				case 459:
					realFishPathId = 456;
					break;
				case 460:
					realFishPathId = 451;
					break;
				case 461:
					realFishPathId = 452;
					break;
				case 462:
					realFishPathId = 453;
					break;
				}
			}

			// Yaw pairs ids from opposite ends of the range: 451 and 462 get 45°, 452 and 461 get
			// 0°, and so on down to 456 and 457 at 225°. Any other id leaves the rotation
			// unchanged.
			if (realFishPathId == 451 || realFishPathId == 462) {
				t.localEulerAngles = new Vector3 (0, 45, 0);
			} else if (realFishPathId == 452 || realFishPathId == 461) {
				t.localEulerAngles = new Vector3 (0, 0, 0);
			} else if (realFishPathId == 453 || realFishPathId == 460) {
				t.localEulerAngles = new Vector3 (0, -45, 0);
			} else if (realFishPathId == 454 || realFishPathId == 459) {
				t.localEulerAngles = new Vector3 (0, 135, 0);
			} else if (realFishPathId == 455 || realFishPathId == 458) {
				t.localEulerAngles = new Vector3 (0, 180, 0);
			} else if (realFishPathId == 456 || realFishPathId == 457) {
				t.localEulerAngles = new Vector3 (0, 225, 0);
			}

			// Each consecutive triple maps to one pit: 451–453 to 0, 454–456 to 1, 457–459 to 2
			// and 460–462 to 3.
			if (realFishPathId == 451 || realFishPathId == 452 || realFishPathId == 453) {
				ownerPit = 0;
			}

			if (realFishPathId == 454 || realFishPathId == 455 || realFishPathId == 456) {
				ownerPit = 1;
			}

			if (realFishPathId == 457 || realFishPathId == 458 || realFishPathId == 459) {
				ownerPit = 2;
			}

			if (realFishPathId == 460 || realFishPathId == 461 || realFishPathId == 462) {
				ownerPit = 3;
			}

			// Creates the list for a pit on first use. Later inits append to the existing list
			// without checking for duplicates.
			if (!JiXieYuMap.ContainsKey (ownerPit)) {
				JiXieYuMap [ownerPit] = new List<int> ();
			}


			JiXieYuMap [ownerPit].Add (id);
		}

		/// <summary>
		/// Applies the bigger material, shows jinbi, scales the model child to 12 and sets fishType
		/// to 452.
		/// </summary>
		public void ChangeBigger(){
			rendererObj.GetComponent<Renderer> ().material = materialNormal_bigger;
			jinbi.SetActive (true);
			transform.Find ("Fish").localScale = new Vector3(12,12,12);
			fishType = 452;
		}
		
		/// <summary>
		/// Applies the normal material, hides jinbi, scales the model child to 8 and sets fishType
		/// to 451.
		/// </summary>
		public void ChangeNormal(){
			rendererObj.GetComponent<Renderer> ().material = materialNormal_normal;;
			jinbi.SetActive (false);
			transform.Find ("Fish").localScale = new Vector3(8,8,8);
			fishType = 451;
		}

	}
}
