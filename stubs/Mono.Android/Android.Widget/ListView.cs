// Stand-in for the Android host (Xamarin.Android API), no pixels: a list whose rows its adapter builds.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
            {
                return false;
            }
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                // Only Position is kept; Xamarin's ItemClickEventArgs also exposes Parent, View
                // and Id.
                Position = position;
            }

            public int Position { get; }
        }
    }

    public class ListView : AdapterView
    {
        private IListAdapter _adapter;

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        // The rows are the list's children, one per adapter position.
        public IListAdapter Adapter
        {
            get
            {
                return _adapter;
            }
            set
            {
                // Every row is built at once here and is never rebuilt. Android's ListView builds
                // only the rows on screen, reuses them as convertView and refreshes when the
                // adapter reports a change.
                _adapter = value;
                RemoveAllViews();
                for (var i = 0; value != null && i < value.Count; i++)
                {
                    AddView(value.GetView(i, null, this));
                }
            }
        }
    }

    public interface IListAdapter
    {
        int Count { get; }
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public class ArrayAdapter<T> : Java.Lang.Object, IListAdapter
    {
        private readonly int _resource;
        private readonly IList<T> _objects;

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
        {
            Context = context;
            _resource = textViewResourceId;
            _objects = objects;
        }

        public Context Context { get; }

        public virtual int Count { get { return _objects.Count; } }

        public T GetItem(int position)
        {
            return _objects[position];
        }

        public virtual View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? new LayoutInflater(Context).Inflate(_resource, parent, false);
            ((TextView)view).Text = _objects[position].ToString();
            return view;
        }
    }
}
