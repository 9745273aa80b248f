/*
 * An indicator bound to a ViewPager that also listens for its page changes; a separate listener
 * can be supplied, and an initial position can be given.
 */
using Android.Support.V4.View;

namespace Ralsaza.Client.Android.Widgets
{
    public interface IPageIndicator : ViewPager.IOnPageChangeListener
    {
        int CurrentItem { get; set; }
        void SetViewPager(ViewPager view);
        void SetViewPager(ViewPager view, int initialPosition);
        void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener);
        void NotifyDataSetChanged();
    }
}
