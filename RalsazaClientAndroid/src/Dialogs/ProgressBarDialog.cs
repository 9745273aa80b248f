/*
 * Shows a title-less dialog holding the progress-bar layout; with Cancelable false the user cannot
 * close it, so the code that shows it must dismiss it.
 */
using Android.App;
using Android.OS;

namespace Ralsaza.Client.Android.Dialogs
{
    sealed class ProgressBarDialog : global::Android.Support.V4.App.DialogFragment
    {
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Cancelable = false;

            var dialog = new Dialog(Activity);
            dialog.Window.RequestFeature(global::Android.Views.WindowFeatures.NoTitle);
            dialog.SetContentView(Resource.Layout.dialog_progressbar);
            return dialog;
        }
    }
}
