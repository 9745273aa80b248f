/*
 * Adds dividers to a LinearLayout. The constructor reads the divider drawable, its padding and the
 * show mode from a theme attribute, and SetDrawable caches the drawable's intrinsic size. During
 * measure, each child that gets a divider is given a leading margin of that size, and during draw
 * the drawable is painted into that margin. Both steps ask HasDividerBeforeChildAt, so the
 * reserved gaps and the drawn strips line up. Vertical orientation draws horizontal strips between
 * rows, and horizontal orientation draws vertical strips between columns.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Ralsaza.Client.Android.Widgets
{
    /**
     * A Linear layout that supports dividers.
     *
     * This class extends LinearLayout to add divider support.
     */
    sealed class IcsLinearLayout : LinearLayout
    {
        /// <summary>
        /// Read together in one styled-attributes call; the LL_ constants are indices into this
        /// array, so their order must match it.
        /// </summary>
        private static readonly int[] _ll = new int[] { global::Android.Resource.Attribute.Divider, global::Android.Resource.Attribute.ShowDividers, global::Android.Resource.Attribute.DividerPadding };

        private const int SHOW_DIVIDER_NONE = 0;
        private const int SHOW_DIVIDER_BEGINNING = 1;
        private const int SHOW_DIVIDER_MIDDLE = 2;
        private const int SHOW_DIVIDER_END = 4;

        private const int LL_DIVIDER = 0;
        private const int LL_SHOW_DIVIDER = 1;
        private const int LL_DIVIDER_PADDING = 2;

        private Drawable _divider;
        /// <summary>
        /// Cached intrinsic size of the divider, used both as the margin reserved per divider and
        /// as the drawn thickness.
        /// </summary>
        private int _dividerWidth;
        private int _dividerHeight;
        private int _showDividers;
        private int _dividerPadding;

        public IcsLinearLayout(Context context, int themeAttr)
                : base(context)
        {

            // themeAttr is passed as the default style attribute, so the values come from the
            // style it names in the theme; the array is recycled once read.
            TypedArray a = context.ObtainStyledAttributes(null, _ll, themeAttr, 0);
            SetDrawable(a.GetDrawable(LL_DIVIDER));
            _dividerPadding = a.GetDimensionPixelSize(LL_DIVIDER_PADDING, 0);
            _showDividers = a.GetInteger(LL_SHOW_DIVIDER, SHOW_DIVIDER_NONE);
            a.Recycle();
        }

        public void SetDrawable(Drawable value)
        {
            if (value == _divider)
            {
                return;
            }
            _divider = value;
            if (value != null)
            {
                _dividerWidth = value.IntrinsicWidth;
                _dividerHeight = value.IntrinsicHeight;
            }
            else
            {
                _dividerWidth = 0;
                _dividerHeight = 0;
            }
            // Without a drawable the view is marked not to draw, so OnDraw is skipped;
            // RequestLayout remeasures the children with the new divider size.
            SetWillNotDraw(value == null);
            RequestLayout();
        }

        protected override void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {

            // Room for a divider before this child is made by setting its leading margin to the
            // divider thickness: the top margin when vertical, the left margin when horizontal.
            // The base measure then counts it as used space. That side's margin is overwritten on
            // every measure.
            int index = IndexOfChild(child);
            Orientation orientation = Orientation;
            LayoutParams lp = (LayoutParams)child.LayoutParameters;
            if (HasDividerBeforeChildAt(index))
            {
                if (orientation == Orientation.Vertical)
                {
                    lp.TopMargin = _dividerHeight;
                }
                else
                {
                    lp.LeftMargin = _dividerWidth;
                }
            }

            int count = ChildCount;
            if (index == count - 1 && HasDividerBeforeChildAt(count))
            {
                if (orientation == Orientation.Vertical)
                {
                    lp.BottomMargin = _dividerHeight;
                }
                else
                {
                    lp.RightMargin = _dividerWidth;
                }
            }

            base.MeasureChildWithMargins(child, parentWidthMeasureSpec, widthUsed, parentHeightMeasureSpec, heightUsed);
        }

        protected override void OnDraw(Canvas canvas)
        {
            // Dividers are painted first; the children are drawn afterwards by the view group's
            // dispatch and sit above them.
            if (_divider != null)
            {
                if (Orientation == Orientation.Vertical)
                {
                    DrawDividersVertical(canvas);
                }
                else
                {
                    DrawDividersHorizontal(canvas);
                }
            }
            base.OnDraw(canvas);
        }

        private void DrawDividersVertical(Canvas canvas)
        {
            int count = ChildCount;
            for (int i = 0; i < count; i++)
            {
                View child = GetChildAt(i);
                // Gone children get no divider; the strip's top is the child's top minus its top
                // margin, which is the start of the gap reserved during measure.
                if ((child != null) && (child.Visibility != ViewStates.Gone))
                {
                    if (HasDividerBeforeChildAt(i))
                    {
                        LayoutParams lp = (LayoutParams)child.LayoutParameters;
                        int top = child.Top - lp.TopMargin;
                        DrawHorizontalDivider(canvas, top);
                    }
                }
            }

            if (HasDividerBeforeChildAt(count))
            {
                View child = GetChildAt(count - 1);
                int bottom = 0;
                if (child == null)
                {
                    bottom = Height - PaddingBottom - _dividerHeight;
                }
                else
                {
                    bottom = child.Bottom;
                }
                DrawHorizontalDivider(canvas, bottom);
            }
        }

        private void DrawDividersHorizontal(Canvas canvas)
        {
            int count = ChildCount;
            for (int i = 0; i < count; i++)
            {
                View child = GetChildAt(i);
                if ((child != null) && (child.Visibility != ViewStates.Gone))
                {
                    if (HasDividerBeforeChildAt(i))
                    {
                        LayoutParams lp = (LayoutParams)child.LayoutParameters;
                        int left = child.Left - lp.LeftMargin;
                        DrawVerticalDivider(canvas, left);
                    }
                }
            }

            if (HasDividerBeforeChildAt(count))
            {
                View child = GetChildAt(count - 1);
                int right = 0;
                if (child == null)
                {
                    right = Width - PaddingRight - _dividerWidth;
                }
                else
                {
                    right = child.Right;
                }
                DrawVerticalDivider(canvas, right);
            }
        }

        private void DrawHorizontalDivider(Canvas canvas, int top)
        {
            // Spans the inner width, inset by _dividerPadding at both ends; e.g. Width 300, side
            // padding 10 and divider padding 5 give x from 15 to 285, and a top of 100 with a 2 px
            // tall drawable ends at 102.
            _divider.SetBounds(PaddingLeft + _dividerPadding, top,
                    Width - PaddingRight - _dividerPadding, top + _dividerHeight);
            _divider.Draw(canvas);
        }

        private void DrawVerticalDivider(Canvas canvas, int left)
        {
            _divider.SetBounds(left, PaddingTop + _dividerPadding,
                    left + _dividerWidth, Height - PaddingBottom - _dividerPadding);
            _divider.Draw(canvas);
        }

        private bool HasDividerBeforeChildAt(int childIndex)
        {
            if (childIndex == 0 || childIndex == ChildCount)
            {
                return false;
            }
            // Only middle mode places dividers, and only when some earlier child is not Gone, so
            // no divider leads the visible items; e.g. with A (Gone), B, C, index 1 gives false
            // since only A precedes it, while index 2 gives true because B is visible.
            if ((_showDividers & SHOW_DIVIDER_MIDDLE) != 0)
            {
                bool hasVisibleViewBefore = false;
                for (int i = childIndex - 1; i >= 0; i--)
                {
                    if (GetChildAt(i).Visibility != ViewStates.Gone)
                    {
                        hasVisibleViewBefore = true;
                        break;
                    }
                }
                return hasVisibleViewBefore;
            }
            return false;
        }
    }
}
