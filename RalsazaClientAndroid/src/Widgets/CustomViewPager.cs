/*
 * While IsPagingEnabled is false, both touch overrides return false without calling ViewPager. The
 * pager then neither intercepts nor handles touches, so swiping cannot change pages and touches
 * reach the pages' child views.
 */
using System;
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Object = Java.Lang.Object;

namespace Ralsaza.Client.Android.Widgets
{
    /// <summary>
    /// A viewpager with swipe possible to disable
    /// </summary>
    internal sealed class CustomViewPager : ViewPager
    {
        private bool _isPagingEnabled;
        
        public CustomViewPager(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Paging starts enabled, so the pager behaves like a plain ViewPager until
            // IsPagingEnabled is set to false.
            this._isPagingEnabled = true;
        }

        public bool IsPagingEnabled
        {
            get
            {
                return this._isPagingEnabled;
            }

            set
            {
                this._isPagingEnabled = value;
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return this._isPagingEnabled && base.OnTouchEvent(e);
        }
        
        public override bool OnInterceptTouchEvent(MotionEvent e)
        {
            // Short-circuit evaluation skips the base call entirely while paging is disabled, so
            // ViewPager tracks no drag from these events.
            return this._isPagingEnabled && base.OnInterceptTouchEvent(e);
        }
    }
}
