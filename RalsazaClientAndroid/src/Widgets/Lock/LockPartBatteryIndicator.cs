/*
 * Draws the battery indicator icon in a 64 by 64 box centered on the origin, shifted vertically by
 * the part's animated Y offset.
 */
namespace Ralsaza.Client.Android.Widgets.Lock
{
	using global::Android.Content.Res;
	using global::Android.Graphics;
	using global::Android.Graphics.Drawables;

	/// <summary>
	/// Graphical representation of the E-lock part that shows the battery state.
	/// </summary>
	internal sealed class LockPartBatteryIndicator : LockPart
	{
		private readonly RectF _body = new RectF
		{
			Top = -32.0f,
			Bottom = 32.0f,
			Left = -32.0f,
			Right = 32.0f
		};

		public LockPartBatteryIndicator(Resources resources)
			: base(resources)
		{
		}

		public override void Draw(Canvas canvas)
		{
			// Save and Restore keep this translation from shifting anything drawn on the canvas
			// afterward.
			canvas.Save();
			canvas.Translate(0, Y);

			// The drawable is looked up from resources on every draw.
			Drawable d = Resources.GetDrawable(Resource.Drawable.battery_good);
			d.SetBounds((int)_body.Left, (int)_body.Top, (int)_body.Right, (int)_body.Bottom);
			d.Draw(canvas);
			canvas.Restore();
		}
	}
}
