/*
 * Each update, sets one of two mirrored rotations depending on local x movement.
 */
using UnityEngine;

public class ZiJinHuLu : SOLMEREN.GameBuyu.FishBase
{
	private float lastX;
    
	public ZiJinHuLu()
	{
	}
	
	protected override void SubClassUpdate()
	{
		// A drop in x since the last update picks the -93 yaw pose, while an equal or rising x
		// picks +93.
		if (this.lastX > base.transform.localPosition.x)
		{
			this.lastX = base.transform.localPosition.x;
			base.transform.localEulerAngles = new Vector3(-39f, -93f, 19f);
		}
		else
		{
			this.lastX = base.transform.localPosition.x;
			base.transform.localEulerAngles = new Vector3(-39f, 93f, -19f);
		}
	}
}
