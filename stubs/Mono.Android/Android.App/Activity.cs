// Stand-in for the Android host (Xamarin.Android API), no pixels: activities on one back stack, moved on the UI queue.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        internal static readonly List<Activity> Stack = new List<Activity>();
        internal readonly List<Dialog> Dialogs = new List<Dialog>();
        private readonly List<Action> _results = new List<Action>();
        private Window _window;
        private Activity _starter;
        private Action<Result, Intent> _deliver;
        private Result _resultCode = Result.Canceled;
        private Intent _resultData;
        private bool _resumed;

        internal static Activity Top { get { return Stack.Count == 0 ? null : Stack[Stack.Count - 1]; } }

        public Intent Intent { get; set; }

        public bool IsFinishing { get; private set; }

        // Set only for activities embedded in another (ActivityGroup), which this app has none of.
        public Activity Parent { get { return null; } }

        public Window Window { get { return _window ?? (_window = new Window(this)); } }

        public IWindowManager WindowManager { get { return Window.WindowManager; } }

        public LayoutInflater LayoutInflater { get { return new LayoutInflater(this); } }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public void SetTheme(int resid)
        {
            ThemeId = resid;
        }

        /// <summary>
        /// The feature is ignored and true is always returned, whereas Android's
        /// requestWindowFeature applies the feature and returns whether it is supported.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId)
        {
            return true;
        }

        public void SetContentView(int layoutResID)
        {
            Window.Decor.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Window.Decor, true);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Window.Decor.FindViewById<T>(id);
        }

        public void RunOnUiThread(Action action)
        {
            if (Thread.CurrentThread == Looper.MainLooper.Thread)
            {
                action();
            }
            else
            {
                Looper.MainLooper.Post(action, 0);
            }
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        public void StartActivity(Intent intent)
        {
            Start(intent, null);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Start(intent, (code, data) => OnActivityResult(requestCode, code, data));
        }

        public void SetResult(Result resultCode)
        {
            SetResult(resultCode, null);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            _resultCode = resultCode;
            _resultData = data;
        }

        public void Finish()
        {
            if (IsFinishing)
            {
                return;
            }
            IsFinishing = true;
            Looper.MainLooper.Post(() =>
            {
                var wasTop = Top == this;
                Pause();
                Stack.Remove(this);
                Dialogs.Clear();
                _window?.Decor.Detach();
                if (_deliver != null)
                {
                    var deliver = _deliver;
                    var code = _resultCode;
                    var data = _resultData;
                    _starter._results.Add(() => deliver(code, data));
                }
                if (wasTop && Top != null)
                {
                    Top.Resume();
                }
            }, 0);
        }

        // Starts an activity after the current callback, as Android does; a call Uri only prints the number.
        internal void Start(Intent intent, Action<Result, Intent> deliver)
        {
            if (intent.Action == Intent.ActionCall)
            {
                Console.WriteLine("Dialling " + intent.Data.SchemeSpecificPart);
                return;
            }
            Looper.MainLooper.Post(() => Launch(intent, this, deliver), 0);
        }

        internal static void Launch(Intent intent, Activity starter, Action<Result, Intent> deliver)
        {
            // Only explicit intents start anything: one with no component class throws
            // InvalidOperationException, whereas Android would look for a matching activity and
            // throw ActivityNotFoundException if there is none.
            var type = intent.Component ?? throw new InvalidOperationException("No Activity found to handle " + intent.Action);
            var existing = (intent.Flags & ActivityFlags.ClearTop) != 0 ? Stack.FindIndex(a => a.GetType() == type) : -1;
            for (var i = Stack.Count - 1; existing >= 0 && i >= existing; i--)
            {
                Stack[i].IsFinishing = true;
                Stack[i].Pause();
                Stack[i]._window?.Decor.Detach();
                Stack.RemoveAt(i);
            }
            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            activity._starter = starter;
            activity._deliver = deliver;
            Top?.Pause();
            Stack.Add(activity);
            // Activities get only OnCreate, OnResume and OnPause here, with none of the OnStart,
            // OnStop or OnDestroy calls Android makes.
            activity.OnCreate(null);
            activity.Resume();
        }

        // Results come in just before the activity resumes.
        private void Resume()
        {
            var results = _results.ToArray();
            _results.Clear();
            foreach (var result in results)
            {
                result();
            }
            _resumed = true;
            OnResume();
        }

        private void Pause()
        {
            if (_resumed)
            {
                _resumed = false;
                OnPause();
            }
        }
    }

    public class Application : Context
    {
        internal static Content.Res.Resources Res;
        internal static string DataDir;

        public static Context Context { get; private set; }

        // The phone installs the app: its assembly (for the Resource ids) and the folder that keeps its data.
        internal static void Install(System.Reflection.Assembly app, string dataDir)
        {
            DataDir = dataDir;
            Res = new Content.Res.Resources(app, AppContext.BaseDirectory);
            Context = new Application();
        }
    }
}
