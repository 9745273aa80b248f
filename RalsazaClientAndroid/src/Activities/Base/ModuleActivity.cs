/*
 * Ties an activity to one module, named by the intent's module-name extra and resolved by name
 * against Context.Modules. StoreModule and RestoreModule keep that name in the default shared
 * preferences, keyed by the activity type's simple name. This lets an instance that was resumed
 * without the extra recover it.
 */
using System.Linq;
using Android.OS;
using Android.Preferences;
using Ralsaza.Client.Model;

namespace Ralsaza.Client.Android.Activities.Base
{
	public abstract class ModuleActivity : BaseActivity
	{
		private Module _module;
		private string _moduleName;

		public Module Module
		{
			get
			{
				// Null when no module has the name. A null result is not cached, so the search
				// repeats on the next access.
				return _module ?? (_module = Context.Modules.FirstOrDefault(m => m.Name == _moduleName));
			}
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			_moduleName = Intent.GetStringExtra(Intents.MODULE_NAME);
			_module = Module;
		}

		protected void StoreModule<T>() where T : ModuleActivity
		{
			var prefs = PreferenceManager.GetDefaultSharedPreferences(ApplicationContext);
			var editor = prefs.Edit();
			editor.PutString(typeof(T).Name, _moduleName);
			editor.Commit();
		}

		protected void RestoreModule<T>() where T : ModuleActivity
		{
			// The intent's name wins; preferences are read only when it is null or empty. A
			// missing key yields an empty string, which leaves Module null unless some module has
			// an empty name.
			if (string.IsNullOrEmpty(_moduleName))
			{
				var prefs = PreferenceManager.GetDefaultSharedPreferences(ApplicationContext);
				_moduleName = prefs.GetString(typeof(T).Name, string.Empty);
			}

			_module = Context.Modules.FirstOrDefault(m => m.Name == _moduleName);
		}
	}
}
