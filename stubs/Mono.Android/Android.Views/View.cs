// Stand-in for the Android host (Xamarin.Android API), no pixels: a view keeps what the app sets and raises its events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        private View _focus;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
            var id = AttributeSet.Get(attrs, "android:id");
            if (id != null)
            {
                Id = Resources.Id(id.Substring(1).Replace("+", ""), true);
            }
            var visibility = AttributeSet.Get(attrs, "android:visibility");
            Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            var onClick = AttributeSet.Get(attrs, "android:onClick");
            if (onClick != null)
            {
                // As Android does: the context's public method of that name taking a View, looked up at click time.
                Click += (s, e) => (Context.GetType().GetMethod(onClick, new[] { typeof(View) })
                    ?? throw new InvalidOperationException("Could not find method " + onClick + "(View) in " + Context.GetType().Name)).Invoke(Context, new object[] { this });
            }
        }

        public Context Context { get; }

        public Resources Resources { get { return Context.Resources; } }

        public int Id { get; set; }

        public ViewStates Visibility { get; set; }

        public bool Clickable { get; set; }

        public bool LongClickable { get; set; }

        public bool Selected { get; set; }

        public bool Focusable { get; set; }

        public IViewParent Parent { get; internal set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        // No layout pass runs, so every view sits at 0,0 with no size or padding.
        public int Left { get { return 0; } }
        public int Top { get { return 0; } }
        public int Right { get { return 0; } }
        public int Bottom { get { return 0; } }
        public int Width { get { return Right - Left; } }
        public int Height { get { return Bottom - Top; } }
        public int PaddingLeft { get { return 0; } }
        public int PaddingTop { get { return 0; } }
        public int PaddingRight { get { return 0; } }
        public int PaddingBottom { get { return 0; } }

        /// <summary>
        /// WindowToken is always null here; Android gives a non-null token while the view is
        /// attached to a window.
        /// </summary>
        public IBinder WindowToken { get { return null; } }

        public IOnFocusChangeListener OnFocusChangeListener { get; set; }

        public bool IsFocused { get { return Root._focus == this; } }

        internal bool WillNotDraw { get; private set; }

        internal View Root { get { return Parent is View p ? p.Root : this; } }

        internal View Focused { get { return Root._focus; } }

        // Set on a window's root view: a view is in a window while its root is one.
        internal bool IsDecor { get; set; }

        public event EventHandler Click;

        public event EventHandler<KeyEventArgs> KeyPress;

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Find(id);
        }

        internal virtual View Find(int id)
        {
            return Id == id ? this : null;
        }

        internal virtual IEnumerable<View> Children()
        {
            yield break;
        }

        protected virtual void OnDetachedFromWindow()
        {
        }

        // This view and all below it leave their window.
        internal void Detach()
        {
            foreach (var view in Tree())
            {
                view.OnDetachedFromWindow();
            }
        }

        // This view and all below it, in layout order.
        internal IEnumerable<View> Tree()
        {
            return new[] { this }.Concat(Children().SelectMany(c => c.Tree()));
        }

        internal bool Shown { get { return Visibility == ViewStates.Visible && (Parent as View)?.Shown != false; } }

        public virtual bool PerformClick()
        {
            if (Click == null)
            {
                return false;
            }
            Click(this, EventArgs.Empty);
            return true;
        }

        public bool RequestFocus()
        {
            return TakeFocus();
        }

        // One focused view per window (view tree).
        internal virtual bool TakeFocus()
        {
            // Only the view's own Focusable and Visibility are checked here. Android also refuses
            // focus in touch mode unless the view is focusable in touch mode, and refuses it when
            // an ancestor blocks focus for its descendants.
            if (!Focusable || Visibility != ViewStates.Visible)
            {
                return false;
            }
            var root = Root;
            var old = root._focus;
            if (old != this)
            {
                root._focus = this;
                old?.OnFocusChanged(false, FocusSearchDirection.Down, null);
                OnFocusChanged(true, FocusSearchDirection.Down, null);
            }
            return true;
        }

        internal void LoseFocusIn(View gone)
        {
            for (var v = _focus; v != null; v = v.Parent as View)
            {
                if (v == gone)
                {
                    _focus = null;
                    return;
                }
            }
        }

        protected virtual void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            OnFocusChangeListener?.OnFocusChange(this, gainFocus);
        }

        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (KeyPress != null)
            {
                var args = new KeyEventArgs(true, e.KeyCode, e);
                KeyPress(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }
            return e.Action == KeyEventActions.Down && OnKeyDown(e.KeyCode, e);
        }

        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            return false;
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            return OnTouchEvent(e);
        }

        /// <summary>
        /// OnTouchEvent always returns false here and never clicks. Android's View.OnTouchEvent
        /// consumes the touches of a clickable view and calls PerformClick when the finger lifts.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        public void Draw(Canvas canvas)
        {
            // Draw only calls OnDraw here. Android's View.Draw also paints the background, the
            // children and the scroll bars.
            OnDraw(canvas);
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        public void SetWillNotDraw(bool willNotDraw)
        {
            WillNotDraw = willNotDraw;
        }

        /// <summary>
        /// Nothing is redrawn here; Android schedules a later Draw of the view.
        /// </summary>
        public void Invalidate()
        {
        }

        public void RequestLayout()
        {
        }

        public interface IOnFocusChangeListener
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }
    }

    public interface IViewParent
    {
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum FocusSearchDirection
    {
        Down = 130
    }

    [Flags]
    public enum GravityFlags
    {
        Left = 3,
        Start = 8388611
    }

    public enum Keycode
    {
        Enter = 66,
        Del = 67
    }

    public enum KeyEventActions
    {
        Down = 0
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }
}
