// Stand-in for the Android host (Xamarin.Android API), no pixels: the support library's fragments and their manager.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class FragmentActivity : Activity
    {
        private FragmentManager _fragments;

        public FragmentManager SupportFragmentManager { get { return _fragments ?? (_fragments = new FragmentManager(this)); } }
    }

    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; internal set; }

        public Bundle Arguments { get; set; }

        public string Tag { get; internal set; }

        public View View { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
        }

        public void StartActivity(Intent intent)
        {
            Activity.StartActivity(intent);
        }

        // The result comes back to this fragment, not to its activity.
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Activity.Start(intent, (code, data) => OnActivityResult(requestCode, (int)code, data));
        }

        // Builds the view, puts it in its container, then tells the fragment (as the support library does).
        internal View CreateView(ViewGroup container)
        {
            View = OnCreateView(Activity.LayoutInflater, container, null);
            if (View != null)
            {
                container?.AddView(View);
                OnViewCreated(View, null);
            }
            return View;
        }
    }

    public class DialogFragment : Fragment
    {
        private bool _cancelable = true;
        private FragmentManager _manager;

        public bool Cancelable
        {
            get
            {
                return _cancelable;
            }
            set
            {
                _cancelable = value;
                Dialog?.SetCancelable(value);
            }
        }

        public Dialog Dialog { get; private set; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new Dialog(Activity);
        }

        public virtual void OnCancel(IDialogInterface dialog)
        {
        }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            Dismiss();
        }

        public void Show(FragmentManager manager, string tag)
        {
            _manager = manager;
            manager.Add(this, tag);
            var dialog = OnCreateDialog(null);
            var view = CreateView(null);
            if (view != null)
            {
                dialog.SetContentView(view);
            }
            dialog.SetCancelable(_cancelable);
            dialog.Canceled = () => OnCancel(dialog);
            dialog.Dismissed = () => OnDismiss(dialog);
            dialog.Owner = this;
            Dialog = dialog;
            dialog.Show();
        }

        public void Dismiss()
        {
            if (_manager != null)
            {
                var manager = _manager;
                _manager = null;
                manager.Remove(this);
                Dialog.Dismiss();
            }
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity _activity;
        private readonly List<Fragment> _added = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity)
        {
            _activity = activity;
        }

        public Fragment FindFragmentByTag(string tag)
        {
            return _added.LastOrDefault(f => f.Tag == tag);
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction();
        }

        internal void Add(Fragment fragment, string tag)
        {
            fragment.Activity = _activity;
            fragment.Tag = tag;
            _added.Add(fragment);
            fragment.OnCreate(null);
        }

        internal void Remove(Fragment fragment)
        {
            _added.Remove(fragment);
        }
    }

    // Fragments are added and removed at once here, so a transaction has nothing left to do.
    public class FragmentTransaction : Java.Lang.Object
    {
        public int Commit()
        {
            return -1;
        }
    }

    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        private readonly FragmentManager _manager;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            _manager = fm;
        }

        public abstract Fragment GetItem(int position);

        // A page's fragment is kept (under the pager's tag) and only gets a new view when shown again.
        internal override void Show(ViewGroup pager, int position)
        {
            var tag = "android:switcher:" + pager.Id + ":" + position;
            var fragment = _manager.FindFragmentByTag(tag);
            if (fragment == null)
            {
                fragment = GetItem(position);
                _manager.Add(fragment, tag);
            }
            fragment.CreateView(pager);
        }

        internal override void Hide(ViewGroup pager, int position)
        {
            var fragment = _manager.FindFragmentByTag("android:switcher:" + pager.Id + ":" + position);
            pager.RemoveView(fragment.View);
            fragment.View = null;
        }
    }
}
