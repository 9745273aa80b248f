using System;
using Android.App;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Widget;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Widgets;

namespace Ralsaza.Client.Android.Activities
{
	[Activity(Label = "Ralsaza", ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden)]
	internal sealed class AboutActivity : BaseActivityWithMenuButton
	{
		protected override DoormanActionBar.Data ActionBarData
		{
			get
			{
                // The menu icon calls OpenMenu from the base class, which slides the left drawer
                // open.
                return DoormanActionBar.Data.Backward(Resource.Drawable.icon_menu, OpenMenu);
			}
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Initialize(Resource.Layout.About);

			FindViewById<TextView>(Resource.Id.TextViewCreatedBy).Text = string.Format(AboutStrings.CreatedBy, "Example Systems Ltd");
			FindViewById<TextView>(Resource.Id.TextViewCopyright).Text = "© 2013-2014 Example Systems Ltd";

            var textViewCurrentVersion = FindViewById<TextView>(Resource.Id.TextViewCurrentVersion);

            try
            {
                // Package info is looked up with flags 0. If the lookup or the formatting throws,
                // the exception is dropped and the version text stays as the layout defined it.
                var pInfo = PackageManager.GetPackageInfo(PackageName, 0);
                textViewCurrentVersion.Text = string.Format(AboutStrings.Version, pInfo.VersionName);
            }
            catch (Exception)
            {
            }
		}

		protected override void OnPause()
		{
			base.OnPause();
			StoreModule<AboutActivity>();
		}

		protected override void OnResume()
		{
			base.OnResume();
			RestoreModule<AboutActivity>();
			CheckLogin();
		}
	}
}
