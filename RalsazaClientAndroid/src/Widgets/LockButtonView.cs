/*
 * Implements a swipe-to-lock bar: dragging right slides the lock prompt out and a second prompt
 * in, a fast rightward fling raises TryLockDoor, and a tap raises ShowJournumbers or
 * ReadDoorstatus depending on the status. Touches pass from OnTouchEvent to a GestureDetector
 * whose callbacks are this view's own methods; they update _isPressed and _offset and request a
 * redraw, and OnDraw places the three texts from _offset. The host reports the door state through
 * the Status setter, which resets text alphas, slides the prompts with an offset animation, or
 * starts the door-not-closed fade that then flashes in a loop. DisplayMetrics must be set before
 * any locked status or fling, because the slide distance is read from it.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Java.Interop;
using Java.Lang;
using Android.Content.Res;
using Ralsaza.Client.Android.Widgets.Lock;
using Art = Ralsaza.Client.Android.Resource.Drawable;

namespace Ralsaza.Client.Android.Widgets
{
    sealed class LockButtonView : View, GestureDetector.IOnGestureListener, View.IOnFocusChangeListener
    {
        private readonly GestureDetector _gestureDetector;
        private readonly TextWithIcon _lockDoorText;
        private readonly TextWithIcon _lockedOutText;
        private readonly TextWithIcon _doorNotClosedText;
        private readonly AnimatorSet _animFadeInDoorNotClosed;
        private readonly AnimatorSet _animFlashingDoorNotClosed;
        /// <summary>
        /// Gates gestures: drags and flings work only while unlocked, and taps only while locked or
        /// open.
        /// </summary>
        private LockButtonStatus _status;
        private bool _isPressed;
        /// <summary>
        /// Pixels the lock prompt is shifted right; drags clamp it at zero and the slide animators
        /// move it.
        /// </summary>
        private float _offset;

        public event EventHandler ReadDoorstatus;
        public event EventHandler TryLockDoor;
        public event EventHandler ShowJournumbers;

        private DisplayMetrics _displayMetrics;
        public DisplayMetrics DisplayMetrics
        {
            get { return _displayMetrics; }
            set { _displayMetrics = value; }
        }

        /// <summary>
        /// Setter only: it records _status and restyles the texts, while the fling path writes the
        /// field directly and skips all of this.
        /// </summary>
        public LockButtonStatus Status
        {
            set
            {
                _status = value;

                switch (value)
                {
                    case LockButtonStatus.DoorIsUnlocked:
                        // Cancelled first so its animators stop changing the alphas set below.
                        if (_animFadeInDoorNotClosed.IsRunning)
                        {
                            _animFadeInDoorNotClosed.Cancel();
                        }
                        _animFlashingDoorNotClosed.Cancel();
                        _doorNotClosedText.Alpha = 0;
                        _lockDoorText.Alpha = 255;
                        _lockedOutText.Alpha = 255;
                        Invalidate();
                        UnanimateJournumbers();
                        break;
                    case LockButtonStatus.DoorIsOpened:
                        _animFadeInDoorNotClosed.Start();
                        _lockDoorText.Alpha = 0;
                        _lockedOutText.Alpha = 0;
                        Invalidate();
                        break;
                    case LockButtonStatus.DoorIsLocked:
                        if (_animFadeInDoorNotClosed.IsRunning)
                        {
                            _animFadeInDoorNotClosed.Cancel();
                        }
                        _animFlashingDoorNotClosed.Cancel();
                        _doorNotClosedText.Alpha = 0;
                        _lockDoorText.Alpha = 255;
                        _lockedOutText.Alpha = 255;
                        Invalidate();
                        // Locked slides the prompts to the locked-out position; unlocked slides
                        // them back to zero.
                        AnimateJournumbers();
                        break;
                }
            }
        }

        public LockButtonView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // The view is its own gesture listener, so the detector calls OnDown, OnScroll,
            // OnFling and OnSingleTapUp on this view.
            _gestureDetector = new GestureDetector(context, this);
            _status = LockButtonStatus.DoorIsUnlocked;
            OnFocusChangeListener = this;
            LongClickable = true;

            _lockDoorText = new TextWithRightSidedIcon(context, PassageStrings.LockCommand, 30f, BitmapFactory.DecodeResource(context.Resources, Art.locked))
            {
                IsBold=true
            };
            _lockedOutText = new TextWithLeftSidedIcon(context, PassageStrings.OutlockedCommand, 20f, BitmapFactory.DecodeResource(context.Resources, Art.journumbers));
            _doorNotClosedText = new TextWithLeftSidedIcon(context, PassageStrings.DoorIsNotClosed, 20f, BitmapFactory.DecodeResource(context.Resources, Art.journumbers));
            _doorNotClosedText.Alpha = 0;

            _lockDoorText.Alpha = 255;
            _lockedOutText.Alpha = 255;


            // The fade-in's end handler reads _animFlashingDoorNotClosed when it fires, not when
            // it is built, and the flashing set is assigned on the next line, before any status
            // change can start the fade.
            _animFadeInDoorNotClosed = GetDoorNotClosedAnimatorSet();
            _animFlashingDoorNotClosed = GetFlashingDoorNotClosedAnimatorSet();


        }

        public void OnFocusChange(View v, bool hasFocus)
        {
            // Losing focus mid-press clears the pressed colour, since no Up may arrive to do it.
            if (!hasFocus)
            {
                _isPressed = false;
                Invalidate();
            }
        }

        public override bool OnTouchEvent(MotionEvent ev)
        {
            // This runs before the detector sees the Up, so on a fling the status is still
            // DoorIsUnlocked here and the spring-back starts before OnFling runs.
            if (ev.Action == MotionEventActions.Up || ev.Action == MotionEventActions.Cancel)
            {
                if (_isPressed)
                {
                    _isPressed = false;
                    if (_offset > 0 && _status == LockButtonStatus.DoorIsUnlocked)
                    {
                        // Springs the prompt back to zero over 300 ms; "Offset" names the Java
                        // property behind the exported getOffset/setOffset pair, and each frame
                        // requests a redraw.
                        var animOffset = ObjectAnimator.OfFloat(this, "Offset", getOffset(), 0);
                        animOffset.SetInterpolator(new DecelerateInterpolator());
                        animOffset.Update += (s, e) => { Invalidate(); };
                        animOffset.SetDuration(300);
                        animOffset.Start();
                    }
                    Invalidate();
                }
            }
            // OnDown returns true, so the detector reports true and the rest of the gesture keeps
            // coming to this view.
            return _gestureDetector.OnTouchEvent(ev);
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            // Released with the view: without their end handlers, cancelling cannot restart the flashing.
            _animFadeInDoorNotClosed.RemoveAllListeners();
            _animFlashingDoorNotClosed.RemoveAllListeners();
            _animFadeInDoorNotClosed.Cancel();
            _animFlashingDoorNotClosed.Cancel();
        }

        public bool OnDown(MotionEvent e)
        {
            _isPressed = true;
            Invalidate();
            return true;
        }

        public bool OnFling(MotionEvent event1, MotionEvent event2, float xVelocity, float yVelocity)
        {
            if (_status != LockButtonStatus.DoorIsUnlocked)
            {
                return false;
            }

            // Counts only if the finger ended more than 100 px right of its down point and moved
            // right faster than 1000 px/s; e.g. 150 px at 1500 px/s locks, while 150 px at 800
            // px/s springs back.
            if (event2.GetX() - event1.GetX() > 100 && xVelocity > 1000)
            {
                // Leaving DoorIsUnlocked makes later drags and flings return false until the host
                // sets a status.
                _status = LockButtonStatus.TryToLockDoor;
                if (TryLockDoor != null)
                {
                    TryLockDoor(this, EventArgs.Empty);
                }
                AnimateJournumbers();
            }
            return false;
        }

        public void OnLongPress(MotionEvent e) { }

        public bool OnScroll(MotionEvent event1, MotionEvent event2, float distX, float distY)
        {
            if (_status != LockButtonStatus.DoorIsUnlocked)
            {
                return false;
            }

            if (_isPressed)
            {
                // distX is the previous x minus the current x, so subtracting it follows the
                // finger; e.g. offset 40 and a 15 px move right give distX -15 and offset 55.
                _offset = _offset - distX;
                if (_offset < 0)
                {
                    _offset = 0;
                }
                Invalidate();
                return true;
            }
            return false;
        }

        public void OnShowPress(MotionEvent e) { }

        public bool OnSingleTapUp(MotionEvent e)
        {
            if (_status == LockButtonStatus.DoorIsLocked)
            {
                if (ShowJournumbers != null)
                {
                    ShowJournumbers(this, EventArgs.Empty);
                }
                return true;
            }
            if (_status == LockButtonStatus.DoorIsOpened)
            {
                if (ReadDoorstatus != null)
                {
                    ReadDoorstatus(this, EventArgs.Empty);
                }
                return true;
            }
            return false;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            if (!_isPressed)
            {
                canvas.DrawColor(Color.White);
            }
            else
            {
                canvas.DrawColor(Context.Resources.GetColor(Resource.Drawable.lock_color));
            }

            // The lock prompt starts centred and moves right with _offset; the locked-out prompt
            // trails it by half its own width plus 50 px, so at zero it lies left of the view and
            // slides in as the offset grows.
            _lockDoorText.SetPosition(canvas.Width / 2 + _offset, canvas.Height / 2);
            _lockDoorText.Draw(canvas);
            _lockedOutText.SetPosition(_offset - (_lockedOutText.TotalWidth / 2 + 50), canvas.Height / 2);
            _lockedOutText.Draw(canvas);


            _doorNotClosedText.SetPosition(canvas.Width / 2, canvas.Height / 2);
            _doorNotClosedText.Draw(canvas);
        }

        public enum LockButtonStatus : byte
        {
            DoorIsUnlocked,
            DoorIsOpened,
            DoorIsLocked,
            TryToLockDoor
        }

        /// <summary>
        /// [Export] gives these Java names so ObjectAnimator can reach the Offset property; they
        /// only set the field, so redraws come from the animators' update handlers.
        /// </summary>
        [Export]
        private float getOffset()
        {
            return _offset;

        }

        [Export]
        private void setOffset(float value)
        {
            _offset = value;
        }


        private void AnimateJournumbers()
        {
            // Puts the locked-out prompt's x at half the display width: a width of 1080 and a text
            // width of 200 give 640 + 50 = 690, and subtracting 100 + 50 leaves 540.
            // DisplayMetrics is read without a null check, so it must be set first.
            var toOffset = (DisplayMetrics.WidthPixels + _lockedOutText.TotalWidth) / 2 + 50;
            var anim = ObjectAnimator.OfFloat(this, "Offset", getOffset(), toOffset);
            anim.SetInterpolator(new DecelerateInterpolator());
            anim.Update += (s, e) => { Invalidate(); };
            anim.SetDuration(300);
            anim.Start();
        }

        private void UnanimateJournumbers()
        {
            var anim = ObjectAnimator.OfFloat(this, "Offset", getOffset(), 0);
            anim.SetInterpolator(new DecelerateInterpolator());
            anim.Update += (s, e) => { Invalidate(); };
            anim.SetDuration(300);
            anim.Start();
        }


        private AnimatorSet GetDoorNotClosedAnimatorSet()
        {
            // One-value OfInt animators start from the target's current Alpha. The two prompts
            // fade out together over 500 ms, then the door-not-closed text fades in over 200 ms.
            var animInvalidateDoorIsUnlocked = ObjectAnimator.OfInt(_lockDoorText, "Alpha", 0);
            animInvalidateDoorIsUnlocked.Update += (s, e) => { Invalidate(); };
            animInvalidateDoorIsUnlocked.SetDuration(500);

            var animInvalidateJournumbers = ObjectAnimator.OfInt(_lockedOutText, "Alpha", 0);
            animInvalidateJournumbers.Update += (s, e) => { Invalidate(); };
            animInvalidateJournumbers.SetDuration(500);

            var animInvalidateDoorIsNotClosed = ObjectAnimator.OfInt(_doorNotClosedText, "Alpha", 255);
            animInvalidateDoorIsNotClosed.Update += (s, e) => { Invalidate(); };
            animInvalidateDoorIsNotClosed.SetDuration(200);



            var result = new AnimatorSet();
            result.Play(animInvalidateDoorIsUnlocked).With(animInvalidateJournumbers);
            result.Play(animInvalidateDoorIsNotClosed).After(animInvalidateDoorIsUnlocked);


            result.AnimationEnd += (s, e) => { _animFlashingDoorNotClosed.Start(); };



            return result;
        }

        private AnimatorSet GetFlashingDoorNotClosedAnimatorSet()
        {
            // Two 200 ms blinks, then a 2000 ms hold at full alpha, for 2800 ms per cycle, in the
            // order fixed by the Before chain.
            var doorNotClosedFadeFlashOut = ObjectAnimator.OfInt(_doorNotClosedText, "Alpha", 0);
            doorNotClosedFadeFlashOut.Update += (s, e) => { Invalidate(); };
            doorNotClosedFadeFlashOut.SetDuration(200);

            var doorNotClosedFadeFlashIn = ObjectAnimator.OfInt(_doorNotClosedText, "Alpha", 255);
            doorNotClosedFadeFlashIn.Update += (s, e) => { Invalidate(); };
            doorNotClosedFadeFlashIn.SetDuration(200);

            var doorNotClosedFadeFlashOut2 = ObjectAnimator.OfInt(_doorNotClosedText, "Alpha", 0);
            doorNotClosedFadeFlashOut2.Update += (s, e) => { Invalidate(); };
            doorNotClosedFadeFlashOut2.SetDuration(200);

            var doorNotClosedFadeFlashIn2 = ObjectAnimator.OfInt(_doorNotClosedText, "Alpha", 255);
            doorNotClosedFadeFlashIn2.Update += (s, e) => { Invalidate(); };
            doorNotClosedFadeFlashIn2.SetDuration(200);

            var doorNotClosedStayIn = ObjectAnimator.OfInt(_doorNotClosedText, "Alpha", 255);
            doorNotClosedStayIn.Update += (s, e) => { Invalidate(); };
            doorNotClosedStayIn.SetDuration(2000);


            var result = new AnimatorSet();
            result.Play(doorNotClosedFadeFlashOut).Before(doorNotClosedFadeFlashIn);
            result.Play(doorNotClosedFadeFlashIn).Before(doorNotClosedFadeFlashOut2);
            result.Play(doorNotClosedFadeFlashOut2).Before(doorNotClosedFadeFlashIn2);
            result.Play(doorNotClosedFadeFlashIn2).Before(doorNotClosedStayIn);

            // Restarting the set from its own end handler makes the cycle repeat.
            result.AnimationEnd += (s, e) => { if (_status == LockButtonStatus.DoorIsOpened) (s as AnimatorSet).Start(); };

            return result;
        }
    }
}
