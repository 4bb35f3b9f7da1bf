/*
 * Provides a modal waiting overlay with a dimmed background, an optionally animated sprite and a
 * message, closed by Close or after an optional timer. Show creates at most one instance and
 * copies its settings onto the component right after instantiating it, before Unity runs Start,
 * which then applies them. While a panel exists, further Show calls only restack it and ignore the
 * new arguments.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;

namespace Demo.Common.View
{
	public class Window_Waiting : MonoBehaviour
	{	
		public static GameObject instance = null;
		public float bgAlpha;
		public float autoCloseTime;
		public UISprite spriteBackground;
		public UISprite spriteAnimate;
		public UILabel labelContent;
		public string content = "";
		private bool isAnimate = true;
		
		void Start ()
		{
			if (!isAnimate)
			{
				spriteAnimate.GetComponent<PlaySequenceFrameOld>().Pause();
			}
			spriteBackground.color = new Color(0, 0, 0, bgAlpha);
			labelContent.text = content;
			// Zero means no timer; the panel stays until Close is called.
			if (autoCloseTime != 0)
			{
				StartCoroutine(autoClose(autoCloseTime));
			}
			
		}
		IEnumerator autoClose(float time)
		{
			yield return new WaitForSeconds(time);
			// Goes through the static Close, which destroys whichever panel instance currently
			// refers to.
			Close();			
		}
		public static void Show(float bgAlpha = 0.01f, string content ="", float autoCloseTime = 0,bool isAnimate = true)
		{	
			// The alpha is clamped to at least 0.01; e.g. 0 becomes 0.01.
			if (bgAlpha < 0.01f)
			{
				bgAlpha = 0.01f;
			}
			if (instance == null)
			{
				GameObject obj = ResManager.getOne().Load(ResKey.Common_Window_WaitingPanel, string.Empty) as GameObject;
				instance = GameObject.Instantiate(obj) as GameObject;
				instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, false).transform;
				instance.transform.localPosition = Vector3.zero;
				instance.transform.localScale = Vector3.one;
				instance.transform.localEulerAngles = Vector3.zero;
				instance.GetComponent<Window_Waiting>().bgAlpha = bgAlpha;
				instance.GetComponent<Window_Waiting>().content = content;
				instance.GetComponent<Window_Waiting>().autoCloseTime = autoCloseTime;
				instance.GetComponent<Window_Waiting>().isAnimate = isAnimate;
			}
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
		
		public static void Close()
		{
			// Does nothing when no panel exists.
			if (instance != null)
			{
				GameObject.Destroy(instance);
				instance = null;
			}
		}
	}
}
