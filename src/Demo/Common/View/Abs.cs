/*
 * Abstract base for drawable views that keeps a visibility flag and a control id and leaves the
 * actual drawing to subclasses through draw().
 */
using UnityEngine;
using ControlID = Demo.Buyu.View.ControlID;

namespace Demo.Common.View
{
	public abstract class Abs
	{
		protected bool _isShow;

		protected ControlID id;

        protected Abs()
		{}
		//是否渲染
		public void setShow(bool show)
		{
			this._isShow = show;
		}
        //查看是否显示
		public bool isShow()
		{
			return this._isShow;
		}
		//渲染
		public abstract void draw();
	}
}
