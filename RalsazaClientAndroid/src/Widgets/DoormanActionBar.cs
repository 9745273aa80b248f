/*
 * An Android action bar view that inflates its own layout holding a title and two image buttons,
 * then shows, hides and wires those buttons from a Data value passed to Update. Data is built only
 * through three factory methods, where an icon of zero and a null action mark an absent side. The
 * click handlers read the last stored Data, so clicks before the first Update do nothing.
 */
using System;

using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;


namespace Ralsaza.Client.Android.Widgets
{
    public sealed class DoormanActionBar : LinearLayout
    {
        /// <summary>
        /// Describes which side buttons appear and what they run; the private constructor limits
        /// creation to the factories below.
        /// </summary>
        public struct Data
        {
            private readonly int _iconBackward;
            private readonly Action _actionBackward;
            private readonly int _iconForward;
            private readonly Action _actionForward;


            private Data(int iconBackward, Action actionBackward, int iconForward, Action actionForward)
            {
                _iconBackward = iconBackward;
                _actionBackward = actionBackward;
                _iconForward = iconForward;
                _actionForward = actionForward;
            }


            public int IconBackward { get { return _iconBackward; } }
            public Action ActionBackward { get { return _actionBackward; } }
            public int IconForward { get { return _iconForward; } }
            public Action ActionForward { get { return _actionForward; } }


            public static Data Backward(int iconBackward, Action actionBackward)
            {
                // The forward side is left as 0 and null, so Update hides the right button.
                return new Data(iconBackward, actionBackward, 0, null);
            }


            public static Data Forward(int iconForward, Action actionForward)
            {
                return new Data(0, null, iconForward, actionForward);
            }


            public static Data BackwardAndForward(int iconBackward, Action actionBackward, int iconForward, Action actionForward)
            {
                return new Data(iconBackward, actionBackward, iconForward, actionForward);
            }
        }

        private readonly TextView _titleView;
        private readonly ImageView _btnLeft;
        private readonly ImageView _btnRight;
        /// <summary>
        /// Nullable so the click handlers can tell whether Update has been called yet.
        /// </summary>
        private Data? _data;


        public DoormanActionBar(Context context, IAttributeSet attributeSet)
            : base(context, attributeSet)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Inflates with this view as root, which must happen before the FindViewById calls
            // below can find the children.
            inflater.Inflate(Resource.Layout.DoormanActionBar, this);

            _titleView = FindViewById<TextView>(Resource.Id.doormanActionBarTitle);

            _btnLeft = FindViewById<ImageView>(Resource.Id.doormanActionBarBack);
            _btnLeft.Clickable = true;
            _btnLeft.Click += OnLeftButtonClicked;

            _btnRight = FindViewById<ImageView>(Resource.Id.doormanActionBarForward);
            _btnRight.Clickable = true;
            _btnRight.Click += OnRightButtonClicked;
        }


        public void Update(Data data)
        {
            _data = data;

            // Visibility depends on the icon alone: a nonzero icon with a null action shows a
            // button whose click does nothing. Gone also frees the button's space in the layout.
            if (data.IconBackward != 0)
            {
                _btnLeft.SetImageResource(data.IconBackward);
                _btnLeft.Visibility = ViewStates.Visible;
            }
            else
            {
                _btnLeft.Visibility = ViewStates.Gone;
            }


            if (data.IconForward != 0)
            {
                _btnRight.SetImageResource(data.IconForward);
                _btnRight.Visibility = ViewStates.Visible;
            }
            else
            {
                _btnRight.Visibility = ViewStates.Gone;
            }
        }


        private void OnLeftButtonClicked(object sender, EventArgs e)
        {
            // Both checks are needed: Data may be absent, and a Forward-only Data carries a null
            // backward action.
            if (_data.HasValue)
            {
                if (_data.Value.ActionBackward != null)
                    _data.Value.ActionBackward();
            }
        }


        private void OnRightButtonClicked(object sender, EventArgs e)
        {
            if (_data.HasValue)
            {
                if (_data.Value.ActionForward != null)
                    _data.Value.ActionForward();
            }
        }
    }
}
