// Stand-in for the Android host (Xamarin.Android API), no pixels: a pager that shows its adapter's current page.
using System;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    public class ViewPager : ViewGroup
    {
        private PagerAdapter _adapter;
        private IOnPageChangeListener _listener;
        private int _current;
        private int _shown = -1;
        private bool _layoutPosted;

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PagerAdapter Adapter
        {
            get
            {
                return _adapter;
            }
            set
            {
                if (_shown >= 0)
                {
                    _adapter.Hide(this, _shown);
                    _shown = -1;
                }
                _adapter = value;
                _current = 0;
                RequestPages();
            }
        }

        public int CurrentItem
        {
            get
            {
                return _current;
            }
            set
            {
                SetCurrentItem(value, true);
            }
        }

        /// <summary>
        /// The smoothScroll argument is ignored here, and the listener only ever gets
        /// OnPageSelected; Android animates a smooth scroll and also reports OnPageScrolled and
        /// OnPageScrollStateChanged.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null)
            {
                return;
            }
            item = Math.Max(0, Math.Min(item, _adapter.Count - 1));
            var changed = item != _current;
            _current = item;
            if (changed)
            {
                _listener?.OnPageSelected(item);
            }
            RequestPages();
        }

        public void SetOnPageChangeListener(IOnPageChangeListener listener)
        {
            _listener = listener;
        }

        // Pages are made in the layout pass that follows the current callback.
        private void RequestPages()
        {
            if (!_layoutPosted)
            {
                _layoutPosted = true;
                Looper.MainLooper.Post(() =>
                {
                    _layoutPosted = false;
                    if (_adapter != null && _shown != _current)
                    {
                        if (_shown >= 0)
                        {
                            _adapter.Hide(this, _shown);
                        }
                        _shown = _current;
                        _adapter.Show(this, _current);
                    }
                }, 0);
            }
        }

        public interface IOnPageChangeListener
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return null;
        }

        /// <summary>
        /// Pages appear through this internal Show and Hide pair, where Android's PagerAdapter uses
        /// InstantiateItem, DestroyItem and IsViewFromObject.
        /// </summary>
        internal virtual void Show(ViewGroup pager, int position)
        {
        }

        internal virtual void Hide(ViewGroup pager, int position)
        {
        }
    }
}
