/*
 * Adds a left side drawer that lists the context's modules, and a logout button. Initialize wires
 * the drawer, the logout confirmation and the module list after the base has set the content view.
 * Subclasses must call it in OnCreate, because OnResume closes the drawer. Tapping a module starts
 * the activity that module reports for the account's API version, passing the module name as an
 * extra. Confirming logout logs out and opens the PIN login screen with ClearTop.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V4.Widget;
using Android.Widget;
using Ralsaza.Client.Android.Dialogs;
using Ralsaza.Client.Model;

namespace Ralsaza.Client.Android.Activities.Base
{
	public abstract class BaseActivityWithMenuButton : BaseActivityWithActionBar
	{
		private DrawerLayout _drawerLayout;
		private ListView _listView;
		private Button _buttonLogout;

		public void OpenMenu()
		{
			_drawerLayout.OpenDrawer((int)global::Android.Views.GravityFlags.Left);
		}

		protected override void OnResume()
		{
			base.OnResume();
			// The drawer is closed on every resume, so coming back to this screen shows the
			// content. This needs _drawerLayout, which Initialize sets.
			_drawerLayout.CloseDrawer((int)global::Android.Views.GravityFlags.Left);
		}

		protected override void Initialize(int id)
		{
			base.Initialize(id);
			_drawerLayout = FindViewById<DrawerLayout>(Resource.Id.DrawerLayout);
			_buttonLogout = FindViewById<Button>(Resource.Id.ButtonLogout);
			_buttonLogout.Text = AccountStrings.Logout;
			_buttonLogout.Clickable = true;
			// The click only opens the confirmation dialog; logout happens in OnConfirmLogout when
			// the user confirms.
			_buttonLogout.Click += delegate
			{
				var dialog = new LogoutDialog(OnConfirmLogout);
				dialog.Show(SupportFragmentManager, "logout_dialog");
			};
			_listView = FindViewById<ListView>(Resource.Id.ListViewMenu);
			// The list shows Context.Modules as read at this call.
			PrepareModules(Context.Modules);
		}

		private void PrepareModules(IEnumerable<Module> modules)
		{
			var adapter = new ModuleArrayAdapter(this, modules);
			_listView.Adapter = adapter;
			_listView.Clickable = true;
			_listView.ItemClick += OnModuleClicked;
		}

		private void OnModuleClicked(object sender, AdapterView.ItemClickEventArgs e)
		{
			var lv = sender as ListView;

			if (lv == null)
			{
				return;
			}

			var adapter = lv.Adapter as ModuleArrayAdapter;

			if (adapter == null)
			{
				return;
			}

			var module = adapter.GetItem(e.Position);
			var activityType = module.GetActivity(Context.Account.ApiVersion);

			// The comparison is against the runtime type of this activity. Tapping any module that
			// maps to the current screen's activity type does nothing, even if its name differs.
			if (activityType != GetType())                    // Don't start this activity twice
			{
				StartActivityWithModule(activityType, module.Name);
			}
		}

		private void OnConfirmLogout()
		{
			Context.Logout();
			// With ClearTop, if a PinCodeLoginActivity is already in the task, the activities
			// above it are removed.
			StartActivity(new Intent(this, typeof(PinCodeLoginActivity)).SetFlags(ActivityFlags.ClearTop));
		}

		private sealed class ModuleArrayAdapter : ArrayAdapter<Module>
		{
			private readonly Context _context;
			private readonly IEnumerable<Module> _modules;

			/// <summary>
			/// The base adapter gets a list copy, but GetView reads _modules with ElementAt, which
			/// enumerates from the start on each call.
			/// </summary>
			public ModuleArrayAdapter(Context context, IEnumerable<Module> modules)
				: base(context, Resource.Layout.ModuleItem, modules.ToList())
			{
				_context = context;
				_modules = modules;
			}

			public override global::Android.Views.View GetView(int position, global::Android.Views.View convertView, global::Android.Views.ViewGroup parent)
			{
				// Each call inflates a new row and fills the name and logo from the module at that
				// position.
				global::Android.Views.LayoutInflater inflater = (global::Android.Views.LayoutInflater)_context.GetSystemService(Context.LayoutInflaterService);
				global::Android.Views.View view = inflater.Inflate(Resource.Layout.ModuleItem, parent, false);
				TextView name = view.FindViewById<TextView>(Resource.Id.TextViewModuleName);
				name.Text = _modules.ElementAt(position).Name;
				ImageView logo = view.FindViewById<ImageView>(Resource.Id.ImageViewModuleLogo);
				logo.SetImageResource(_modules.ElementAt(position).GetImageId());
				return view;
			}
		}
	}
}
