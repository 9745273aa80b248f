/*
 * A row of tabs titled by the pager adapter's page titles, laid out on an IcsLinearLayout. Tapping a
 * tab shows its page; whenever the pager selects a page the tab is marked and TabSelected is raised.
 */
using System;
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Ralsaza.Client.Android.Widgets
{
    public sealed class TabPageIndicator : HorizontalScrollView, IPageIndicator
    {
        /// <summary>
        /// Holds one TextView per page. It is created in the constructor, so it exists before any
        /// pager is set, and it fills the height of the scroll view.
        /// </summary>
        private readonly IcsLinearLayout _tabLayout;
        private ViewPager _viewPager;
        private ViewPager.IOnPageChangeListener _listener;
        /// <summary>
        /// Kept even without a pager, so an index set before SetViewPager survives and is clamped
        /// later by NotifyDataSetChanged.
        /// </summary>
        private int _selectedTabIndex;

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public TabPageIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _tabLayout = new IcsLinearLayout(context, Resource.Attribute.vpiTabPageIndicatorStyle);
            AddView(_tabLayout, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent));
        }

        public int CurrentItem
        {
            get { return _selectedTabIndex; }
            set
            {
                _selectedTabIndex = value;
                // Without a pager only the index is stored; no tab is marked and no page changes.
                if (_viewPager == null)
                {
                    return;
                }
                _viewPager.CurrentItem = value;
                // Marks only the tab at value. A value outside the range of tabs, such as -1,
                // marks none.
                for (var i = 0; i < _tabLayout.ChildCount; i++)
                {
                    _tabLayout.GetChildAt(i).Selected = i == value;
                }
            }
        }

        public void SetViewPager(ViewPager view)
        {
            // Passing the same pager again does nothing, so the tabs are not rebuilt and the
            // listener is not registered twice.
            if (_viewPager == view)
            {
                return;
            }
            if (_viewPager != null)
            {
                // Detaches from the previous pager so its page changes stop reaching this
                // indicator.
                _viewPager.SetOnPageChangeListener(null);
            }
            // The tabs are built from the adapter's count and titles, so a pager without an
            // adapter is refused.
            if (view.Adapter == null)
            {
                throw new InvalidOperationException("ViewPager does not have adapter instance.");
            }
            _viewPager = view;
            // The indicator registers itself as the pager's listener. A listener given through
            // SetOnPageChangeListener receives the forwarded callbacks instead of registering on
            // the pager.
            view.SetOnPageChangeListener(this);
            NotifyDataSetChanged();
        }

        public void SetViewPager(ViewPager view, int initialPosition)
        {
            SetViewPager(view);
            // Runs after the tabs are built, so initialPosition 2 selects both the third tab and
            // the third page.
            CurrentItem = initialPosition;
        }

        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// Reads _viewPager.Adapter, so it may only be called after a pager has been set.
        /// </summary>
        public void NotifyDataSetChanged()
        {
            _tabLayout.RemoveAllViews();
            var adapter = _viewPager.Adapter;
            for (var i = 0; i < adapter.Count; i++)
            {
                // The index is copied for each pass of the loop, so every click handler keeps its
                // own tab's index.
                var index = i;
                var tab = new TextView(Context) { Text = adapter.GetPageTitleFormatted(i).ToString() };
                tab.Click += (s, e) => CurrentItem = index;
                // A width of 0 with weight 1 gives every tab an equal share of the row.
                _tabLayout.AddView(tab, new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent, 1));
            }
            // Keeps the old selection unless it is past the new last page. For example, tab 4
            // selected with 3 pages gives 2, and an empty adapter gives -1, which marks no tab.
            CurrentItem = Math.Min(_selectedTabIndex, adapter.Count - 1);
        }

        public void OnPageScrollStateChanged(int state)
        {
            if (_listener != null)
            {
                _listener.OnPageScrollStateChanged(state);
            }
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            if (_listener != null)
            {
                _listener.OnPageScrolled(position, positionOffset, positionOffsetPixels);
            }
        }

        public void OnPageSelected(int position)
        {
            // The tab is marked and the index stored before anything is forwarded, so the listener
            // and TabSelected already see CurrentItem equal to position.
            CurrentItem = position;
            if (_listener != null)
            {
                _listener.OnPageSelected(position);
            }
            if (TabSelected != null)
            {
                TabSelected(this, new TabSelectedEventArgs(position));
            }
        }

        public sealed class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; private set; }
        }
    }
}
