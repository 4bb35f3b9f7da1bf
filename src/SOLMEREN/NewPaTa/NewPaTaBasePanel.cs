/*
 * Base for child activity panels. Init always shows the panel and calls DoItemAim. Only the first
 * call reparents it, resets its transform, stores the id and calls setContent. Later Init calls
 * keep the first id, so one panel instance serves one activity.
 */
using SOLMEREN;
using SOLMEREN.NewPaTa;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
	public class NewPaTaBasePanel : MonoBehaviour
	{

		protected bool isCreated = false;

		protected bool isShow = false;

		public int ActivityId
		{
			get { return activityId; }
		}
		[HideInInspector]
		public NewPaTaSecondBasePanel CurrentSecondPanel;

		protected int activityId;

		public virtual void Init(int id, Transform parent)
		{
			Show();
			if (!isCreated)
			{
				this.transform.SetParent(parent);
				this.transform.localPosition = Vector3.zero;
				this.transform.localScale = Vector3.one;
				this.transform.localEulerAngles = Vector3.zero;
				activityId = id;
				setContent();
			}
            DoItemAim();
			isCreated = true;
		}

		public virtual void setContent()
		{
		}

		public virtual void DoItemAim()
		{
		}

		//刷新
		public virtual void Refresh()
		{
		}

		//显示
		public void Show()
		{
			// Activates only when isShow is false; Hide overrides are what reset it.
			if (!isShow)
			{
				isShow = true;
				gameObject.SetActive(true);
			}
		}

		public virtual void Hide()
		{
		}
	}
}
