/*
 * Plays a short celebration for a winning animal. Show swaps in a fresh 3D copy of the animal
 * prefab under "AnimalBg", picks its material, and hands off to BeginDancing. BeginDancing tweens
 * the dancingAnimal object from the clicked object's position to the panel centre and hides that
 * object. The EndDancing coroutine plays the model's dance, reverses the tweens, closes the panel
 * and shows the hidden object again.
 */
using UnityEngine;
using System.Collections;

namespace Demo
{
	namespace ForestBall
	{
		namespace View
		{
			public class DancingPanel : MonoBehaviour
			{
				public GameObject dancingAnimal;

				/// <summary>
				/// Indexed by animal type, so it needs an entry for every type that Show may
				/// receive.
				/// </summary>
				public Material[] normalMetiral;

				/// <summary>
				/// Indexed by animal type; Show uses it in place of normalMetiral only when colorT
				/// is 3.
				/// </summary>
				public Material[] jinMaterials;

				public void Show (int animalT, GameObject go, int colorT)
				{
					// Removing the old child first keeps a single child named "model", which is
					// also the name StartBet looks for when it clears the previous dance.
					Transform tempModel = this.transform.Find ("AnimalBg/model");
					if (tempModel != null) {
						Destroy (tempModel.gameObject);
					}
		
					dancingAnimal.GetComponent<UISprite> ().spriteName = RotateMiddlePanel.SetAnimalSprite (animalT);
					dancingAnimal.GetComponent<UISprite> ().enabled = false;
					GameObject model = Instantiate<GameObject> (ForestBallController.GetOne ().rotatePanel.animalPrefab [animalT]);
					model.transform.name = "model";
					model.transform.parent = this.gameObject.transform.Find ("AnimalBg").transform;
					model.transform.localPosition = new Vector3 (0, -70, -80);
					model.transform.localEulerAngles = new Vector3 (0, 180, 0);
					model.transform.localScale = Vector3.one * 1.3f;
					if (colorT == 3) {
						model.transform.GetComponentInChildren<SkinnedMeshRenderer>().material = jinMaterials [animalT];
					} else {
						model.transform.GetComponentInChildren<SkinnedMeshRenderer>().material = normalMetiral [animalT];
					}

					BeginDancing (model,go);
				}

				public void BeginDancing (GameObject model, GameObject go)
				{
					this.gameObject.SetActive (true);
					// The world position of go is scaled by 540 to give the start point, e.g.
					// world (0.5, -0.2) starts at (270, -108, 0).
					dancingAnimal.transform.localPosition = new Vector3 (go.transform.position.x, go.transform.position.y, 0) * 540;
					dancingAnimal.GetComponent<TweenPosition> ().from = new Vector3 (go.transform.position.x, go.transform.position.y, 0) * 540;
					dancingAnimal.GetComponent<TweenPosition> ().to = Vector3.zero;
					dancingAnimal.GetComponent<TweenPosition> ().PlayForward ();
					dancingAnimal.GetComponent<TweenPosition> ().enabled = true;
				
					dancingAnimal.GetComponent<TweenScale> ().from = new Vector3 (1, 1, 1);
					dancingAnimal.GetComponent<TweenScale> ().to = new Vector3 (2, 2, 2);
					dancingAnimal.GetComponent<TweenScale> ().PlayForward ();
					dancingAnimal.GetComponent<TweenScale> ().enabled = true;
				
					// The rotation starts from go's z angle and settles to zero, so the sprite
					// straightens out as it reaches the centre.
					dancingAnimal.GetComponent<TweenRotation> ().from = new Vector3 (0, 0, go.transform.eulerAngles.z);
					dancingAnimal.GetComponent<TweenRotation> ().to = Vector3.zero;
					dancingAnimal.GetComponent<TweenRotation> ().PlayForward ();
					dancingAnimal.GetComponent<TweenRotation> ().enabled = true;

					// go stays hidden for the whole dance, and EndDancing reactivates it at the
					// end.
					go.SetActive (false);
					StartCoroutine (EndDancing (model,go));
				}

				IEnumerator EndDancing (GameObject model,GameObject go)
				{
					model.GetComponent<AnimalModel> ().PlayDancing ();
					// The dance lasts 5.2 s, then the reversed tweens get 0.4 s before the panel
					// closes, about 5.6 s in all.
					yield return new WaitForSeconds (5.2f);
					dancingAnimal.GetComponent<TweenPosition> ().PlayReverse ();
					dancingAnimal.GetComponent<TweenPosition> ().enabled = true;
				
					dancingAnimal.GetComponent<TweenScale> ().PlayReverse ();
					dancingAnimal.GetComponent<TweenScale> ().enabled = true;
				
					dancingAnimal.GetComponent<TweenRotation> ().PlayReverse ();
					dancingAnimal.GetComponent<TweenRotation> ().enabled = true;

					yield return new WaitForSeconds (0.4f);

					Close ();
					go.SetActive (true);
				}

				/// <summary>
				/// This only deactivates the panel, so the model stays under AnimalBg until the
				/// next Show or StartBet destroys it.
				/// </summary>
				public void Close ()
				{
					this.gameObject.SetActive (false);
				}
			}
		}
	}
}
