/*
 * Holds the state that one lock part draws with: a vertical offset and a Paint. It exposes this
 * state through Java-callable getters and setters so Android property animators can drive "Y",
 * "Alpha" and "Color" by name. Subclasses draw themselves from LockPaint and Y.
 */
namespace Ralsaza.Client.Android.Widgets.Lock
{
	using System;
	using global::Android.Content.Res;
	using global::Android.Graphics;

	/// <summary>
	/// Derives from Java.Lang.Object so instances can be passed to ObjectAnimator as Java targets.
	/// </summary>
	internal abstract class LockPart : Java.Lang.Object
	{
		protected const float SCALE = 400.0f;

		private readonly Resources _resources;
		private float _y;
		private readonly Paint _lockPaint;

		public LockPart(Resources resources)
		{
			_resources = resources;
			_lockPaint = new Paint
			{
				Color = new Color(resources.GetColor(Resource.Color.LockDefault)),
				Flags = PaintFlags.AntiAlias
			};
		}

		protected Paint LockPaint
		{
			get
			{
				return _lockPaint;
			}
		}

		protected Resources Resources
		{
			get
			{
				return _resources;
			}
		}

		public float Y
		{
			get
			{
				return getY();
			}

			set
			{
				setY(value);
			}
		}

		public int Alpha
		{
			get
			{
				return getAlpha();
			}

			set
			{
				setAlpha(value);
			}
		}

		/// <summary>
		/// Export publishes these methods to Java under exactly these names, which ObjectAnimator
		/// looks up by reflection.
		/// </summary>
		[Java.Interop.ExportAttribute]
		public int getAlpha()
		{
			return _lockPaint.Alpha;
		}

		[Java.Interop.ExportAttribute]
		public void setAlpha(int alpha)
		{
			_lockPaint.Alpha = alpha;
		}

		/// <summary>
		/// Replaces the whole color including its alpha, so a color animation overrides any alpha
		/// set earlier.
		/// </summary>
		[Java.Interop.ExportAttribute]
		public void setColor(int color)
		{
			_lockPaint.Color = new Color(color);
		}

		[Java.Interop.ExportAttribute]
		public int getColor()
		{
			return _lockPaint.Color;
		}

		[Java.Interop.ExportAttribute]
		public float getY()
		{
			return _y;
		}

		[Java.Interop.ExportAttribute]
		public void setY(float y)
		{
			_y = y;
		}

		public abstract void Draw(Canvas canvas);
	}
}
