/*
 * Draws a padlock scaled to the view's height and passes state changes to a LockAnimator that
 * animates the parts. Each To... method first cancels every running animation and then asks for
 * the new state. OnDraw paints the background and the parts in a fixed order, clipping the shackle
 * to the body's current edge.
 */
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Java.Interop;
using Java.Lang;
using Ralsaza.Client.Android.Widgets.Lock;

namespace Ralsaza.Client.Android.Widgets
{
    sealed class LockView : View
    {
        private int _backgroundColor;
        /// <summary>
        /// Parts are drawn in units where the view height is 400 with the origin at its centre;
        /// e.g. an 800 px tall view is scaled by 2, so y runs from -200 to 200.
        /// </summary>
        private const float SCALE = 400f;
        private readonly LockAnimator _lockAnimator;
        private readonly LockPartText _lockPartText;
        private readonly LockPartRing _lockPartRing;
        private readonly LockPartBody _lockPartBody;
        private readonly LockPartBatteryIndicator _lockPartBatteryIndicator;

        private bool _showBatteryIndicator;
        /// <summary>
        /// Setting this does not invalidate; the change appears on the next redraw.
        /// </summary>
        public bool ShowBatteryIndicator
        {
            get { return _showBatteryIndicator; }
            set
            {
                _showBatteryIndicator = value;
            }
        }

        public LockView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _backgroundColor = Resources.GetColor(Resource.Drawable.lock_background);

            _lockPartText = new LockPartText(Resources, PassageStrings.DoorIsLocked, 25f);
            _lockPartRing = new LockPartRing(Resources);
            _lockPartBody = new LockPartBody(Resources);
            _lockPartBatteryIndicator = new LockPartBatteryIndicator(Resources);
            _lockAnimator = new LockAnimator(Resources, this, _lockPartText, _lockPartRing, _lockPartBody, _lockPartBatteryIndicator);

            // A new view begins in the updating state.
            ToUpdating();
        }


        public void ToUpdating()
        {
            _lockAnimator.CancelAllAnimations();
            _lockAnimator.MoveToUpdating();
        }

        public void ToUnlocked()
        {
            _lockAnimator.CancelAllAnimations();
            _lockAnimator.MoveToUnlocked();
        }
        public void ToLocked()
        {
            _lockAnimator.CancelAllAnimations();
            _lockAnimator.MoveToLocked();
        }
        public void ToLocking()
        {
            _lockAnimator.CancelAllAnimations();
            _lockAnimator.MoveToLockingDoor();
        }
        public void ToOpened()
        {
            _lockAnimator.CancelAllAnimations();
            _lockAnimator.MoveToOpenDoor();
        }

        /// <summary>
        /// Exported under Java names so an ObjectAnimator can address the background colour as a
        /// property named color.
        /// </summary>
        [Export]
        public int getColor()
        {
            return _backgroundColor;
        }

        [Export]
        public void setColor(int color)
        {
            _backgroundColor = color;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            canvas.DrawColor(new Color(_backgroundColor));
            canvas.Translate(canvas.Width / 2, canvas.Height / 2);
            canvas.Scale(canvas.Height / SCALE, canvas.Height / SCALE);
            _lockPartText.Draw(canvas);
            // The ring takes the body's current clipping y on every frame and is drawn before the
            // body, which paints over it.
            _lockPartRing.SetClippingY(_lockPartBody.ClippingY);
            _lockPartRing.Draw(canvas);
            _lockPartBody.Draw(canvas);

            if (ShowBatteryIndicator)
            {
                _lockPartBatteryIndicator.Draw(canvas);
            }

        }
    }
}
