// Stand-in for the Android host (Xamarin.Android API), no pixels: dialogs shown above their activity.
using System;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        internal bool Cancelable = true;
        internal Action Canceled;
        internal Action Dismissed;
        internal Java.Lang.Object Owner;

        public Dialog(Context context)
        {
            Context = context;
            Window = new Window(context);
        }

        public Context Context { get; }

        public Window Window { get; }

        public bool IsShowing { get; private set; }

        public void SetContentView(int layoutResID)
        {
            Window.Decor.RemoveAllViews();
            new LayoutInflater(Context).Inflate(layoutResID, Window.Decor, true);
        }

        public void SetContentView(View view)
        {
            Window.Decor.RemoveAllViews();
            Window.Decor.AddView(view);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Window.Decor.FindViewById<T>(id);
        }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        public void Show()
        {
            if (!IsShowing)
            {
                // Only an Activity context can show a dialog in this stub: any other context fails
                // with an InvalidCastException, and only after IsShowing is already set. Android
                // instead throws a WindowManager.BadTokenException when a non-activity context
                // shows a dialog.
                IsShowing = true;
                ((Activity)Context).Dialogs.Add(this);
            }
        }

        public void Dismiss()
        {
            if (IsShowing)
            {
                IsShowing = false;
                ((Activity)Context).Dialogs.Remove(this);
                Dismissed?.Invoke();
            }
        }

        public void Cancel()
        {
            Canceled?.Invoke();
            Dismiss();
        }
    }

    public class AlertDialog : Dialog
    {
        private AlertDialog(Context context) : base(context)
        {
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private string _title, _message, _positive, _negative;
            private EventHandler<DialogClickEventArgs> _onPositive, _onNegative;

            public Builder(Context context)
            {
                _context = context;
            }

            public Builder SetTitle(string title)
            {
                _title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _positive = text;
                _onPositive = handler;
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _negative = text;
                _onNegative = handler;
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context);
                var panel = new LinearLayout(_context) { Orientation = Orientation.Vertical };
                Add(panel, Resource.Id.Title, _title);
                Add(panel, Resource.Id.Message, _message);
                Add(panel, Resource.Id.Button2, _negative, dialog, _onNegative, -2);
                Add(panel, Resource.Id.Button1, _positive, dialog, _onPositive, -1);
                dialog.SetContentView(panel);
                return dialog;
            }

            // A button runs its handler, then closes the dialog.
            private void Add(LinearLayout panel, int id, string text, Dialog dialog = null, EventHandler<DialogClickEventArgs> handler = null, int which = 0)
            {
                if (text == null)
                {
                    return;
                }
                var view = dialog == null ? new TextView(_context) : new Button(_context);
                view.Id = id;
                view.Text = text;
                if (dialog != null)
                {
                    view.Click += (s, e) =>
                    {
                        handler?.Invoke(dialog, new DialogClickEventArgs(which));
                        dialog.Dismiss();
                    };
                }
                panel.AddView(view);
            }
        }
    }
}
