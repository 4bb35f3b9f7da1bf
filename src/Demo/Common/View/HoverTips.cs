/*
 * Pops up a tips widget with fixed content at a set position while the pointer hovers over this
 * object, and cancels it when the hover ends.
 */
using UnityEngine;

namespace Demo.Common.View{
    public class HoverTips : MonoBehaviour
    {
        public Vector3 position = Vector3.zero;
        public string content;
        
        public bool showArrow =true;
        TipsWidget tips;
        
        void OnHover(bool isOver)
        {
            if (isOver)
            {
                tips = TipsWidget.Show(position, content, TipsWidget.speed.normal, showArrow);
                // The tip takes its depth from PanelDepth and sorting order 400.
                tips.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                tips.GetComponent<UIPanel>().sortingOrder = 400;
            }
            else
            {
                // The null check covers a hover-out with no tip open. Clearing the field stops a
                // second cancel.
                if (tips != null)
                {
                    tips.OnCancel(null);
                    tips = null;
                }
            }
        }
    }
}
