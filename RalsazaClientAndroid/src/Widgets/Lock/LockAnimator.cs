/*
 * Moves the lock widget between its visual states by animating plain properties on four drawn
 * parts and on the host view. The constructor sets the parts' starting values and builds one
 * AnimatorSet per state. The MoveTo methods only start one of these prebuilt sets, and
 * CancelAllAnimations stops all of them. Each child animator names a property ("Y", "Alpha" or
 * "Color") that Android finds by reflection through the targets' Java getters and setters. Every
 * child invalidates the view on each frame so the parts get redrawn. Most children give only an
 * end value, so a transition starts from wherever the parts are when it begins.
 */
namespace Ralsaza.Client.Android.Widgets.Lock
{
	using global::Android.Animation;
	using global::Android.Content.Res;
	using global::Android.Views;
	using global::Android.Views.Animations;

	internal sealed class LockAnimator
	{
		private readonly Resources _resources;
		private readonly View _view;

		private readonly LockPartText _lockPartText;
		private readonly LockPartRing _lockPartRing;
		private readonly LockPartBody _lockPartBody;
		private readonly LockPartBatteryIndicator _lockPartBatteryIndicator;

		/// <summary>
		/// Each set is built once and reused on every call, so starting it again replays it from
		/// the current property values.
		/// </summary>
		private readonly AnimatorSet _toUnlockedDoor;
		private readonly AnimatorSet _toLockedDoor;
		private readonly AnimatorSet _toLockingDoor;
		private readonly AnimatorSet _toUpdating;
		private readonly AnimatorSet _toOpenDoor;

		public LockAnimator(Resources resources, View view, LockPartText lockPartText, LockPartRing lockPartRing, LockPartBody lockPartBody, LockPartBatteryIndicator lockPartBatteryIndicator)
		{
			_resources = resources;
			_view = view;

			_lockPartText = lockPartText;
			// The text starts fully transparent, and only the locking set makes it visible.
			_lockPartText.Alpha = 0;

			_lockPartRing = lockPartRing;
			// These starting values match the targets of the unlocked set: the ring raised at -62,
			// and the body and battery indicator lowered at 68.
			_lockPartRing.Y = -62.0f;

			_lockPartBody = lockPartBody;
			_lockPartBody.Y = +68.0f;

			_lockPartBatteryIndicator = lockPartBatteryIndicator;
			_lockPartBatteryIndicator.Y = +68.0f;

			// Colors are read from resources here, once, while the sets are built; later calls
			// reuse those values.
			_toUnlockedDoor = CreateUnlockedDoorAnimation();
			_toLockedDoor = CreateLockedDoorAnimation();
			_toLockingDoor = CreateLockingAnimation();
			_toOpenDoor = CreateUnlockedDoorAnimation();
			_toUpdating = CreateUpdatingAnimation();
		}

		private Resources Resources
		{
			get
			{
				return _resources;
			}
		}

		/// <summary>
		/// Cancel stops each set where it is and leaves the properties at their in-between values,
		/// so a later MoveTo call continues smoothly from there. The MoveTo methods do not stop
		/// other sets that drive the same properties.
		/// </summary>
		public void CancelAllAnimations()
		{
			_toUnlockedDoor.Cancel();
			_toLockedDoor.Cancel();
			_toLockingDoor.Cancel();
			_toUpdating.Cancel();
			_toOpenDoor.Cancel();
		}

		/// <summary>
		/// Starts the prebuilt set unless it is already running; a repeated call during the
		/// animation is ignored rather than restarting it.
		/// </summary>
		public void MoveToUnlocked()
		{
			if (!_toUnlockedDoor.IsRunning)
			{
				_toUnlockedDoor.Start();
			}
		}

		/// <summary>
		/// Ends with the ring at -28, the body and indicator at 40, and locked colors on the view,
		/// ring and body.
		/// </summary>
		public void MoveToLocked()
		{
			if (!_toLockedDoor.IsRunning)
			{
				_toLockedDoor.Start();
			}
		}

		/// <summary>
		/// Plays the chained locking sequence, which ends in the same positions and colors as the
		/// locked set.
		/// </summary>
		public void MoveToLockingDoor()
		{
			if (!_toLockingDoor.IsRunning)
			{
				_toLockingDoor.Start();
			}
		}

		/// <summary>
		/// Returns the parts to the unlocked positions but gives them neutral colors.
		/// </summary>
		public void MoveToUpdating()
		{
			if (!_toUpdating.IsRunning)
			{
				_toUpdating.Start();
			}
		}

		/// <summary>
		/// This set comes from the same factory as the unlocked one, so it ends in the same
		/// positions and colors.
		/// </summary>
		public void MoveToOpenDoor()
		{
			if (!_toOpenDoor.IsRunning)
			{
				_toOpenDoor.Start();
			}
		}

		/// <summary>
		/// All seven animators start together and each lasts 500 ms, so they finish together. The
		/// parts move to the unlocked positions, the text fades out, and the view, ring and body
		/// take the neutral colors.
		/// </summary>
		private AnimatorSet CreateUpdatingAnimation()
		{
			ObjectAnimator animateRingOut = ObjectAnimator.OfFloat(_lockPartRing, "Y", -62.0f);
			// DecelerateInterpolator moves quickly at first and slows down near the target value.
			animateRingOut.SetInterpolator(new DecelerateInterpolator());
			// The parts are not Views, so nothing repaints unless the host view is invalidated on
			// every frame.
			animateRingOut.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateRingOut.SetDuration(500);

			ObjectAnimator animateColorHighlight = ObjectAnimator.OfInt(_view, "Color", Resources.GetColor(Resource.Color.LockBackgroundNeutral));
			// ArgbEvaluator blends each channel of the packed ARGB int on its own. Plain int
			// interpolation would step through unrelated colors between the two values.
			animateColorHighlight.SetEvaluator(new ArgbEvaluator());
			animateColorHighlight.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateColorHighlight.SetDuration(500);

			ObjectAnimator animateColorRing = ObjectAnimator.OfInt(_lockPartRing, "Color", Resources.GetColor(Resource.Color.LockNeutral));
			animateColorRing.SetEvaluator(new ArgbEvaluator());
			animateColorRing.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateColorRing.SetDuration(500);

			ObjectAnimator animateColorBody = ObjectAnimator.OfInt(_lockPartBody, "Color", Resources.GetColor(Resource.Color.LockNeutral));
			animateColorBody.SetEvaluator(new ArgbEvaluator());
			animateColorBody.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateColorBody.SetDuration(500);

			// Alpha is animated as a plain int from its current value down to 0, so no evaluator
			// is set.
			ObjectAnimator animLockText = ObjectAnimator.OfInt(_lockPartText, "Alpha", 0);
			animLockText.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animLockText.SetDuration(500);

			ObjectAnimator animateLockOut = ObjectAnimator.OfFloat(_lockPartBody, "Y", 68.0f);
			animateLockOut.SetInterpolator(new DecelerateInterpolator());
			animateLockOut.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateLockOut.SetDuration(500);

			ObjectAnimator animateBatteryIndicatorOut = ObjectAnimator.OfFloat(_lockPartBatteryIndicator, "Y", 68.0f);
			animateBatteryIndicatorOut.SetInterpolator(new DecelerateInterpolator());
			animateBatteryIndicatorOut.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateBatteryIndicatorOut.SetDuration(500);

			AnimatorSet animatorSet = new AnimatorSet();

			// With starts each listed animator at the same moment as the one passed to Play.
			animatorSet.Play(animateColorHighlight)
				.With(animateColorRing)
				.With(animateColorBody)
				.With(animLockText)
				.With(animateLockOut)
				.With(animateBatteryIndicatorOut)
				.With(animateRingOut);

			return animatorSet;
		}

		/// <summary>
		/// Same parallel shape as the updating set, but with locked colors. It lowers the ring from
		/// -62 to -28, raises the body and indicator from 68 to 40, and hides the text.
		/// </summary>
		private AnimatorSet CreateLockedDoorAnimation()
		{
			ObjectAnimator animateColorHighlight = ObjectAnimator.OfInt(_view, "Color", Resources.GetColor(Resource.Color.LockBackgroundLocked));
			animateColorHighlight.SetEvaluator(new ArgbEvaluator());
			animateColorHighlight.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateColorHighlight.SetDuration(500);

			ObjectAnimator animateColorRing = ObjectAnimator.OfInt(_lockPartRing, "Color", Resources.GetColor(Resource.Color.LockLocked));
			animateColorRing.SetEvaluator(new ArgbEvaluator());
			animateColorRing.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateColorRing.SetDuration(500);

			ObjectAnimator animateColorBody = ObjectAnimator.OfInt(_lockPartBody, "Color", Resources.GetColor(Resource.Color.LockLocked));
			animateColorBody.SetEvaluator(new ArgbEvaluator());
			animateColorBody.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateColorBody.SetDuration(500);

			// -28 is the ring's locked position, which the locking set also reaches at its end.
			ObjectAnimator animateRingOut = ObjectAnimator.OfFloat(_lockPartRing, "Y", -28.0f);
			animateRingOut.SetInterpolator(new DecelerateInterpolator());
			animateRingOut.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateRingOut.SetDuration(500);

			ObjectAnimator animateLockIn = ObjectAnimator.OfFloat(_lockPartBody, "Y", 40.0f);
			animateLockIn.SetInterpolator(new DecelerateInterpolator());
			animateLockIn.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateLockIn.SetDuration(500);

			ObjectAnimator animateBatteryIndicatorIn = ObjectAnimator.OfFloat(_lockPartBatteryIndicator, "Y", 40.0f);
			animateBatteryIndicatorIn.SetInterpolator(new DecelerateInterpolator());
			animateBatteryIndicatorIn.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateBatteryIndicatorIn.SetDuration(500);

			ObjectAnimator animateHideLockText = ObjectAnimator.OfInt(_lockPartText, "Alpha", 0);
			animateHideLockText.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateHideLockText.SetDuration(500);

			AnimatorSet animatorSet = new AnimatorSet();

			animatorSet.Play(animateColorHighlight)
				.With(animateColorBody)
				.With(animateColorRing)
				.With(animateRingOut)
				.With(animateLockIn)
				.With(animateBatteryIndicatorIn)
				.With(animateHideLockText);

			return animatorSet;
		}

		/// <summary>
		/// The position targets equal the constructor's starting values, so after this set the
		/// parts sit as they did when created.
		/// </summary>
		private AnimatorSet CreateUnlockedDoorAnimation()
		{
			ObjectAnimator animateColorHighlight = ObjectAnimator.OfInt(_view, "Color", Resources.GetColor(Resource.Color.LockBackgroundUnlocked));
			animateColorHighlight.SetEvaluator(new ArgbEvaluator());
			animateColorHighlight.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateColorHighlight.SetDuration(500);

			ObjectAnimator animateColorRing = ObjectAnimator.OfInt(_lockPartRing, "Color", Resources.GetColor(Resource.Color.LockUnlocked));
			animateColorRing.SetEvaluator(new ArgbEvaluator());
			animateColorRing.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateColorRing.SetDuration(500);

			ObjectAnimator animateColorBody = ObjectAnimator.OfInt(_lockPartBody, "Color", Resources.GetColor(Resource.Color.LockUnlocked));
			animateColorBody.SetEvaluator(new ArgbEvaluator());
			animateColorBody.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateColorBody.SetDuration(500);

			ObjectAnimator animateRingOut = ObjectAnimator.OfFloat(_lockPartRing, "Y", -62.0f);
			animateRingOut.SetInterpolator(new DecelerateInterpolator());
			animateRingOut.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateRingOut.SetDuration(500);

			ObjectAnimator animateLockOut = ObjectAnimator.OfFloat(_lockPartBody, "Y", 68.0f);
			animateLockOut.SetInterpolator(new DecelerateInterpolator());
			animateLockOut.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateLockOut.SetDuration(500);

			ObjectAnimator animateBatteryIndicatorOut = ObjectAnimator.OfFloat(_lockPartBatteryIndicator, "Y", 68.0f);
			animateBatteryIndicatorOut.SetInterpolator(new DecelerateInterpolator());
			animateBatteryIndicatorOut.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateBatteryIndicatorOut.SetDuration(500);

			ObjectAnimator animateHideLockText = ObjectAnimator.OfInt(_lockPartText, "Alpha", 0);
			animateHideLockText.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateHideLockText.SetDuration(500);

			AnimatorSet animatorSet = new AnimatorSet();

			animatorSet.Play(animateColorHighlight)
				.With(animateColorRing)
				.With(animateColorBody)
				.With(animateRingOut)
				.With(animateLockOut)
				.With(animateBatteryIndicatorOut)
				.With(animateHideLockText);

			return animatorSet;
		}

		/// <summary>
		/// Runs four chained phases rather than one parallel group. Phase one, 400 ms, moves the
		/// ring to 0 and the body and indicator to 68. When it ends, the text slides from -70 to
		/// -122 over 1000 ms and fades in within 200 ms. At the same time the view, ring and body
		/// turn to the locked colors in 500 ms. The fade-out waits for the slide to end at 1400 ms
		/// and then its own 1000 ms delay. Only after the fade-out do the ring, body and indicator
		/// move to -28 and 40 over 1000 ms.
		/// </summary>
		private AnimatorSet CreateLockingAnimation()
		{
			ObjectAnimator animateRingOut = ObjectAnimator.OfFloat(_lockPartRing, "Y", 0.0f);
			animateRingOut.SetInterpolator(new DecelerateInterpolator());
			animateRingOut.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateRingOut.SetDuration(400);

			ObjectAnimator animateLockIn = ObjectAnimator.OfFloat(_lockPartBody, "Y", 68.0f);
			animateLockIn.SetInterpolator(new DecelerateInterpolator());
			animateLockIn.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateLockIn.SetDuration(400);

			ObjectAnimator animateBatteryIndicatorIn = ObjectAnimator.OfFloat(_lockPartBatteryIndicator, "Y", 68.0f);
			animateBatteryIndicatorIn.SetInterpolator(new DecelerateInterpolator());
			animateBatteryIndicatorIn.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateBatteryIndicatorIn.SetDuration(400);

			// Unlike the other moves, this gives both a start and an end value, so the text always
			// slides from -70 wherever a previous run left it.
			ObjectAnimator animateLockTextIn = ObjectAnimator.OfFloat(_lockPartText, "Y", -70.0f, -122.0f);
			animateLockTextIn.SetInterpolator(new DecelerateInterpolator());
			animateLockTextIn.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateLockTextIn.SetDuration(1000);

			ObjectAnimator animateLockedDoorColor = ObjectAnimator.OfInt(_view, "Color", Resources.GetColor(Resource.Color.LockBackgroundLocked));
			animateLockedDoorColor.SetEvaluator(new ArgbEvaluator());
			animateLockedDoorColor.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateLockedDoorColor.SetDuration(500);

			ObjectAnimator animateLockedColorRing = ObjectAnimator.OfInt(_lockPartRing, "Color", Resources.GetColor(Resource.Color.LockLocked));
			animateLockedColorRing.SetEvaluator(new ArgbEvaluator());
			animateLockedColorRing.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateLockedColorRing.SetDuration(500);

			ObjectAnimator animateLockedColorBody = ObjectAnimator.OfInt(_lockPartBody, "Color", Resources.GetColor(Resource.Color.LockLocked));
			animateLockedColorBody.SetEvaluator(new ArgbEvaluator());
			animateLockedColorBody.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateLockedColorBody.SetDuration(500);

			ObjectAnimator animateVisibleText = ObjectAnimator.OfInt(_lockPartText, "Alpha", 255);
			animateVisibleText.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateVisibleText.SetDuration(200);

			ObjectAnimator animateHideText = ObjectAnimator.OfInt(_lockPartText, "Alpha", 0);
			animateHideText.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			// This delay adds to the ordering from Before, so the text stays fully visible for a
			// second after its slide ends.
			animateHideText.StartDelay = 1000;
			animateHideText.SetDuration(1000);

			ObjectAnimator animateRingIn = ObjectAnimator.OfFloat(_lockPartRing, "Y", -28.0f);
			animateRingIn.SetInterpolator(new DecelerateInterpolator());
			animateRingIn.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateRingIn.SetDuration(1000);

			ObjectAnimator animateLockOut = ObjectAnimator.OfFloat(_lockPartBody, "Y", 40.0f);
			animateLockOut.SetInterpolator(new DecelerateInterpolator());
			animateLockOut.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateLockOut.SetDuration(1000);

			ObjectAnimator animateBatteryIndicatorOut = ObjectAnimator.OfFloat(_lockPartBatteryIndicator, "Y", 40.0f);
			animateBatteryIndicatorOut.SetInterpolator(new DecelerateInterpolator());
			animateBatteryIndicatorOut.Update += (s, e) =>
			{
				_view.Invalidate();
			};
			animateBatteryIndicatorOut.SetDuration(1000);

			AnimatorSet animatorSet = new AnimatorSet();

			// Each Play call anchors one step, and Before makes the next step start when that
			// anchor ends. Here the text slide starts after the 400 ms ring move.
			animatorSet.Play(animateRingOut)
				.With(animateLockIn)
				.With(animateBatteryIndicatorIn)
				.Before(animateLockTextIn);

			// The anchor is the 1000 ms text slide, so the fade-out follows it rather than the
			// shorter color animators.
			animatorSet.Play(animateLockTextIn)
				.With(animateVisibleText)
				.With(animateLockedDoorColor)
				.With(animateLockedColorRing)
				.With(animateLockedColorBody)
				.Before(animateHideText);

			animatorSet.Play(animateHideText)
				.Before(animateRingIn);

			animatorSet.Play(animateRingIn)
				.With(animateLockOut)
				.With(animateBatteryIndicatorOut);

			return animatorSet;
		}
	}
}
