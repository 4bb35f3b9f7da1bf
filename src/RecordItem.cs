/*
 * Fills one record row: cfg[0] goes into the time label and cfg[1] into the name label, so cfg
 * needs at least two entries.
 */
using UnityEngine;

using GalveDor;

public class RecordItem : BasePanel
{
    public UILabel itemTime;
    public UILabel itemName;
    public void SetData(string[] cfg)
    {
		TextAddFunc.SetText(itemTime, cfg[0]);
		TextAddFunc.SetText(itemName, cfg[1]);
    }
}
