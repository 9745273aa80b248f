// Stand-in for the Android host (Xamarin.Android API), no pixels: a view holding child views.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public abstract class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
            SetWillNotDraw(true);
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetWillNotDraw(true);
        }

        public int ChildCount { get { return _children.Count; } }

        public View GetChildAt(int index)
        {
            return index >= 0 && index < _children.Count ? _children[index] : null;
        }

        public int IndexOfChild(View child)
        {
            return _children.IndexOf(child);
        }

        public void AddView(View child)
        {
            AddView(child, child.LayoutParameters ?? NewLayoutParams());
        }

        public void AddView(View child, LayoutParams @params)
        {
            if (child.Parent != null)
            {
                throw new Java.Lang.RuntimeException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            child.LayoutParameters = @params;
            child.Parent = this;
            _children.Add(child);
        }

        public void RemoveView(View view)
        {
            if (_children.Remove(view))
            {
                Root.LoseFocusIn(view);
                if (Root.IsDecor)
                {
                    view.Detach();
                }
                view.Parent = null;
            }
        }

        public void RemoveAllViews()
        {
            foreach (var child in _children.ToList())
            {
                RemoveView(child);
            }
        }

        internal virtual LayoutParams NewLayoutParams()
        {
            return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        }

        internal override View Find(int id)
        {
            return base.Find(id) ?? _children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
        }

        internal override IEnumerable<View> Children()
        {
            return _children;
        }

        internal override bool TakeFocus()
        {
            return base.TakeFocus() || Visibility == ViewStates.Visible && _children.Any(c => c.TakeFocus());
        }

        // No measure pass runs here.
        protected virtual void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
        }

        /// <summary>
        /// This stub's ViewGroup never calls this method and does not override DispatchTouchEvent,
        /// so a touch goes only to the group's own OnTouchEvent. Android's ViewGroup first asks
        /// OnInterceptTouchEvent and then passes the touch to the child under the finger.
        /// </summary>
        public virtual bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
        }
    }
}
