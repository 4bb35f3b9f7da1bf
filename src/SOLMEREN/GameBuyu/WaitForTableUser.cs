/*
 * Fades a CanvasGroup in when the pointer enters and out five seconds after it leaves, adding the
 * group in Start if none exists. Update raises alpha_Enter toward 1 and lowers alpha_Exit toward 0
 * by deltaTime. Start calls both handlers with null to play one fade-in and a delayed fade-out.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SOLMEREN.GameBuyu
{
    public class WaitForTableUser : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        float alpha_Enter = 1f;
        float alpha_Exit;
        bool IsShow = false;
        public void OnPointerEnter(PointerEventData eventData)
        {
            // Cancels a pending fade-out, so re-entering within five seconds keeps the element
            // visible.
            StopAllCoroutines();
            // IsShow is set while fading in, so entering mid-fade does not restart from zero.
            if (IsShow)
            {
                return;
            }
            alpha_Enter = 0;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            StartCoroutine(WaitFor5s());
        }
        
        IEnumerator WaitFor5s()
        {
            yield return new WaitForSeconds(5f);
            alpha_Exit = 1f;
        }
        
        // Use this for initialization
        void Start()
        {
            if (!GetComponent<CanvasGroup>())
            {
                gameObject.AddComponent<CanvasGroup>();
            }
            OnPointerEnter(null);
            OnPointerExit(null);
        }

        void Update()
        {
            if (alpha_Enter < 1)
            {
                alpha_Enter += Time.deltaTime;
                GetComponent<CanvasGroup>().alpha = alpha_Enter;
                IsShow = true;
            }
            if (alpha_Exit > 0)
            {
                alpha_Exit -= Time.deltaTime;
                GetComponent<CanvasGroup>().alpha = alpha_Exit;
                IsShow = false;
            }
        }
    }
}
