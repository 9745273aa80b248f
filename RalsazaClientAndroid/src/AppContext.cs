/*
 * Android implementation of the app context that keeps every setting in a private shared
 * preferences file named "doorman". Each property reads its key on every get, and each setter
 * commits immediately through Set, so values survive restarts. The account is stored as JSON and
 * the last activity as UTC ticks in text. The culture goes to the current thread and to the
 * defaults for new threads, and the language comes from the app's configuration locale.
 */
using System;
using System.Globalization;
using System.Threading;
using Android.App;
using Android.Content;
using Ralsaza.Client.Android.Activities.Base;
using Ralsaza.Client.Android.Services;
using Ralsaza.Client.Model;
using Ralsaza.Client.Services;

namespace Ralsaza.Client.Android
{
    public sealed class AppContext : Client.AppContext
	{
        private readonly ISharedPreferences _settings;

        public AppContext(BaseActivity activity)
            : base(activity, new PasswordService(activity))
		{
		    // Assigned only after the base constructor has run; the overrides that constructor
		    // calls (Language, CurrentCulture, GetRequestHandler) don't read _settings.
		    _settings = global::Android.App.Application.Context.GetSharedPreferences("doorman", FileCreationMode.Private);
		}


        public override String Server
        {
            get
            {
                return _settings.GetString("url", String.Empty);
            }
            set
            {
                Set("url", value);
            }
        }

        public override String Username
        {
            get
            {
                return _settings.GetString("username", String.Empty);
            }
            set
            {
                Set("username", value);
            }
        }

        public override string Pincode
        {
            get
            {
                return _settings.GetString("pincode", String.Empty);
            }
            set
            {
                Set("pincode", value);
            }
        }

        public override Account Account
        {
            get
            {
                // The empty-string default used when nothing is stored deserializes to null, so
                // Account is null before the first login.
                var account = _settings.GetString("account", String.Empty);
                return Json.Deserialize<Account>(account);
            }
            set
            {
                Set("account", Json.Serialize(value));
            }
        }

	    public override CultureInfo CurrentCulture
	    {
	        get
	        {
	            return Thread.CurrentThread.CurrentCulture;
	        }
	        set
	        {
	            Thread.CurrentThread.CurrentCulture = value;
	            Thread.CurrentThread.CurrentUICulture = value;

	            // The current-thread setting above covers only the calling thread, so the culture
	            // is also set as the default for threads created later.
	            CultureInfo.DefaultThreadCurrentCulture = value;
	            CultureInfo.DefaultThreadCurrentUICulture = value;
	        }
	    }

	    public override Boolean IsForcedLogout
	    {
		    get
		    {
			    // Defaults to true when the key has never been written.
			    return _settings.GetBoolean("forced_logout", true);
		    }
		    set
		    {
			    Set("forced_logout", value);	
		    }
	    }

        protected override bool IsLoggedIn
        {
            get
            {
                return _settings.GetBoolean("isloggedin", false);
            }
            set
            {
                Set("isloggedin", value);
            }
        }

        protected override DateTime? LastActivityTime
        {
            get
            {
                // A missing key gives empty text, which FromStringAsTicks turns into null.
                return FromStringAsTicks(_settings.GetString("last_login", String.Empty));
            }
            set
            {
                Set("last_login", ToStringAsTicks(value));
            }
        }

		protected override string Language
	    {
		    get
		    {
                var configuration = global::Android.App.Application.Context.Resources.Configuration;
                return configuration.Locale.Language;
		    }
	    }

		public override bool HasShownInstructionsFor(string key)
		{
			// One boolean per key, stored under "instructions_" plus the key and false until set.
			return _settings.GetBoolean(String.Format("instructions_{0}", key), false);
		}
		
		public override void HasShownInstructionsFor(string key, bool value)
		{
			Set(String.Format("instructions_{0}", key), value);
		}

        protected override IRequestHandler GetRequestHandler(IThreadHandler threadHandler)
        {
            return new RequestHandler(threadHandler);
        }

        private void Set(string key, string value)
        {
            var editor = _settings.Edit();
            editor.PutString(key, value);
            // Commit writes synchronously, so the value is stored when Set returns.
            editor.Commit();
        }

        private void Set(string key, Boolean value)
        {
            var editor = _settings.Edit();
            editor.PutBoolean(key, value);
            editor.Commit();
        }
	}
}
