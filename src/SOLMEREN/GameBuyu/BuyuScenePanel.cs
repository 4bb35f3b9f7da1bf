/*
 * A panel that, when paused, keeps its CanvasGroup fully visible but stops it from blocking
 * raycasts. Without a CanvasGroup, pausing does nothing.
 */
using UnityEngine;
using SOLMEREN.UserInfo;
using Spine;

namespace SOLMEREN.GameBuyu
{
    public class BuyuScenePanel : BasePanel
    {
        void Start()
        {
            
        }

        public override void OnPause()
        {
            if (GetComponent<CanvasGroup>())
            {
                GetComponent<CanvasGroup>().alpha = 1f;
                GetComponent<CanvasGroup>().blocksRaycasts = false;
            }
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
