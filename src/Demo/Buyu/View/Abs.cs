/*
 * Base for drawable controls that holds a visibility flag and a control id; subclasses implement
 * draw.
 */
namespace Demo.Buyu.View
{
	public abstract class Abs
	{
		protected bool _isShow;
		protected ControlID id;

		public abstract void draw();

		public void setShow(bool show)
		{
			_isShow = show;
		}

		public bool isShow()
		{
			return _isShow;
		}
	}
}
