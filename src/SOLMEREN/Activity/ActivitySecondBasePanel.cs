/*
 * Base for secondary activity windows, whose OnClose does nothing unless overridden.
 */
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.Activity
{
    public class ActivitySecondBasePanel : BasePanel
    {
        public virtual void OnClose(GameObject Btn)
        {

        }
    }
}
