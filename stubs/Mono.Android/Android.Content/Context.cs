// Stand-in for the Android host (Xamarin.Android API), no pixels: what every context (application, activity) offers.
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string InputMethodService = "input_method";

        private static readonly InputMethodManager _inputMethods = new InputMethodManager();

        internal int ThemeId;

        /// <summary>
        /// Every context returns the one application-wide Resources here, while an Android activity
        /// has its own.
        /// </summary>
        public Resources Resources { get { return Application.Res; } }

        public AssetManager Assets { get { return Resources.Assets; } }

        public Context ApplicationContext { get { return Application.Context; } }

        public string PackageName { get { return Resources.Package; } }

        public PackageManager PackageManager { get { return new PackageManager(); } }

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            // The mode argument is ignored in this stub.
            return SharedPreferences.Get(name);
        }

        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService:
                    return new LayoutInflater(this);
                case InputMethodService:
                    return _inputMethods;
                default:
                    return null;
            }
        }

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
        {
            return Resources.Obtain(this, set, attrs, defStyleAttr, defStyleRes);
        }
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    [System.Flags]
    public enum ActivityFlags
    {
        ClearTop = 67108864
    }

    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    public sealed class DialogClickEventArgs : System.EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}
