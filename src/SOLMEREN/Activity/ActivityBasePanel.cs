/*
 * Base for each activity's content panel, driven by ActivityController. Init shows the panel every
 * time, but only the first call reparents it under the given parent, resets its transform, records
 * the id and builds content through setContent. Every call then runs DoItemAim, and later calls
 * keep the id from the first one.
 */
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.Activity
{
    public class ActivityBasePanel : MonoBehaviour
    {
        protected bool isCreated = false;
        protected bool isShow = false;

        protected int activityId;

        [HideInInspector]
        public ActivitySecondBasePanel CurrentSecondPanel;
        public int ActivityId
        {
            get
            {
                return activityId;
            }
        }

        public virtual void Init(int id, Transform parent)
        {
            Show();
            if (!isCreated)
            {
                transform.SetParent(parent);
                transform.localPosition = Vector3.zero;
                transform.localScale = Vector3.one;
                transform.localEulerAngles = Vector3.zero;
                activityId = id;
                setContent();
            }
            isCreated = true;
            DoItemAim();
        }

        public virtual void setContent()
        {

        }

        public virtual void DoItemAim()
        {
        }

        public virtual void Refresh()
        {

        }

        /// <summary>
        /// Show only activates the object when isShow is false; the base Hide does nothing, so a
        /// subclass clears isShow in its own Hide for the next Show to count.
        /// </summary>
        public void Show()
        {
            if (!isShow)
            {
                isShow = true;
                this.gameObject.SetActive(true);
            }
        }

        public virtual void Hide()
        {
        }
    }
}
