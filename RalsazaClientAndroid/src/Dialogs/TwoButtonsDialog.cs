/*
 * Base for the app's two-button dialogs. It builds an untitled window from twobuttonsdialog,
 * widens it to most of the screen, fills in the title and button captions from the abstract
 * properties, and inflates the subclass layout into its content area. A subclass that overrides
 * OnCreateDialog must call the base first, because its own views exist only after that inflate.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace Ralsaza.Client.Android.Dialogs
{
    abstract class TwoButtonsDialog : global::Android.Support.V4.App.DialogFragment
    {
        /// <summary>
        /// Fraction of the display width; on a screen 1080 pixels wide, the dialog is 972 pixels
        /// wide.
        /// </summary>
        private const float DIALOG_WIDTH = 0.9f;

        private TextView _title;
        private LinearLayout _content;
        private Button _negative;
        private Button _positive;

		protected abstract String Title { get; }
        protected abstract int LayoutResourceId { get; }
		protected abstract String NegativeButtonCaption { get; }
		protected abstract String PositiveButtonCaption { get; }
		protected abstract void OnNegativeButtonClicked(object sender, EventArgs e);
		protected abstract void OnPositiveButtonClicked(object sender, EventArgs e);

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			var dialog = new Dialog(Activity);
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            dialog.SetContentView(Resource.Layout.twobuttonsdialog);
			
            var display = dialog.Window.WindowManager.DefaultDisplay;
            var size = new Point();
            display.GetSize(size);
            var lp = new WindowManagerLayoutParams();
            // Copying the current attributes first keeps everything except the width unchanged.
            lp.CopyFrom(dialog.Window.Attributes);
            lp.Width = (int)(size.X * DIALOG_WIDTH);
            dialog.Window.Attributes = lp;

			_negative = dialog.FindViewById<Button>(Resource.Id.btn_negative);
			_negative.Text = NegativeButtonCaption;
			_positive = dialog.FindViewById<Button>(Resource.Id.btn_positive);
			_positive.Text = PositiveButtonCaption;
			_title = dialog.FindViewById<TextView>(Resource.Id.tb_title);
			_title.Text = Title;
			_content = dialog.FindViewById<LinearLayout>(Resource.Id.content);

			var layoutInflater = (LayoutInflater)Activity.GetSystemService(Context.LayoutInflaterService);
	        // Because _content is the root, the subclass layout is attached to it, which lets the
	        // subclass find its views through the dialog.
	        layoutInflater.Inflate(LayoutResourceId, _content);
			
			_negative.Click += OnNegativeButtonClicked;
			_positive.Click += OnPositiveButtonClicked;

			return dialog;
		}
    }
}
