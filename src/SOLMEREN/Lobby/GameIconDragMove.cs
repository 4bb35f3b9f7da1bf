/*
 * Makes an icon draggable, keeps it inside the screen and saves its position in PlayerPrefs under
 * BtnGuildPos as "x|y". Awake computes the allowed area and restores a saved position clamped to
 * it. Each drop clamps the icon and stores the position it was released at.
 */
using System;
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.Lobby
{
	public class GameIconDragMove : UIDragDropItem
	{
		public static Vector3 iconPosition;

		private Vector3 screenMaxValue;

		private float xHori = 5.0f;

		private float yVert = 10.0f;

		private void Awake()
		{
			Vector2 iconVec = this.transform.Find("Icon").GetComponent<UISprite>().localSize;
			// The span is the 1920x1080 layout widened by SetAlign offsets on both sides, minus
			// the icon size and a margin of 5 across and 10 down. For example, with zero offsets
			// and a 100-wide icon, x is limited to ±907.5.
			this.screenMaxValue = new Vector3(SetAlign.offsetH * 2.0f + 1920 - (iconVec.x + xHori), SetAlign.offsetV * 2.0f + 1080 - (iconVec.y + yVert), 0);

			iconPosition = this.gameObject.transform.localPosition;
			if (PlayerPrefs.HasKey("BtnGuildPos")) {
				string pos = PlayerPrefs.GetString("BtnGuildPos");
				if (pos.Trim() != string.Empty)
				{
					string[] poss = pos.Split(new char[]{'|'});
					iconPosition = GetRightPos(new Vector3(Convert.ToSingle(poss[0]),Convert.ToSingle(poss[1]),0f));
				}
			}
			this.gameObject.transform.localPosition = iconPosition;
		}

		protected override void OnDragDropRelease(GameObject surface)
		{
			base.OnDragDropRelease(surface);

			Vector3 curPosition = this.gameObject.transform.localPosition;
			this.gameObject.transform.localPosition = GetRightPos(curPosition);

			PlayerPrefs.SetString("BtnGuildPos", curPosition.x + "|" + curPosition.y);
		}

		/// <summary>
		/// Clamps each axis separately to plus or minus half the span and keeps z.
		/// </summary>
		private Vector3 GetRightPos(Vector3 pos)
		{
			if (pos.x > this.screenMaxValue.x / 2)
			{
				pos = new Vector3(this.screenMaxValue.x / 2, pos.y, pos.z);
			}
			else if (pos.x < this.screenMaxValue.x / -2)
			{
				pos = new Vector3(this.screenMaxValue.x / -2, pos.y, pos.z);
			}
			if (pos.y > this.screenMaxValue.y / 2)
			{
				pos = new Vector3(pos.x, this.screenMaxValue.y / 2, pos.z);
			}
			else if (pos.y < this.screenMaxValue.y / -2)
			{
				pos = new Vector3(pos.x, this.screenMaxValue.y / -2, pos.z);
			}

			return pos;
		}
	}
}
