/*
 * Closes the rule panel by deactivating its own GameObject when ButtonGet is clicked.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.PaTa.Network;
using Demo.PaTa.Model;

namespace Demo.PaTa.View
{
	public class RulePanel : MonoBehaviour
	{
		public GameObject ButtonGet;

        void Start()
        {
			UIEventListener.Get(ButtonGet).onClick = onClick;
        }

		private void onClick(GameObject go)
		{
            gameObject.SetActive(false);
		}
	}
}
