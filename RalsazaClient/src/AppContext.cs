/*
 * Holds the signed-in state of the app and acts as its service locator. Subclasses supply storage
 * for the server, user name, PIN, account, login flags and culture, and this class builds the
 * login rules on top of them. Login records the credentials and starts a ten-minute activity
 * window, NotifyActivity renews it, and Logout ends it while keeping the stored account and PIN.
 * The constructor picks the culture, builds one HTTP service and registers the login, account and
 * two passage services in a container that Resolve reads from.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using Ralsaza.Client.Model;
using Ralsaza.Client.Services;
using Ralsaza.Client.Services.Implementation;

namespace Ralsaza.Client
{
    public abstract class AppContext : IContext, IThreadHandler
    {
        /// <summary>
        /// Throws until a subclass has assigned an instance through the protected setter.
        /// </summary>
        public static AppContext Instance
        {
            get
            {
                if (_instance == null)
                {
                    throw new InvalidOperationException();
                }

                return _instance;
            }
            protected set
            {
                _instance = value;
            }
        }

        public string SecurityCode
        {
            get
            {
                return Account.SecurityCode;
            }
            set
            {
                // Account may hand back a fresh object on each read (the Android subclass
                // deserializes it from settings every time), so the change persists only because
                // the whole account is assigned back.
                var account = Account;

                account.SecurityCode = value;

                Account = account;
            }
        }

        /// <summary>
        /// LoginIsActive compares elapsed time against this value: last activity 9.5 minutes ago is
        /// still active, but 10 minutes ago is not.
        /// </summary>
        const double MINUTES_BEFORE_KICKED_OUT = 10;

        readonly IContainer _container;

        static AppContext _instance;

        public abstract string Server { get; set; }

        public abstract string Username { get; set; }

        public abstract string Pincode { get; set; }

        public abstract Account Account { get; set; }

        public abstract bool IsForcedLogout { get; set; }

        public abstract CultureInfo CurrentCulture { get; set; }

        public bool IsAdmin
        {
            get 
            { 
                if (Account == null)
                {
                    return false;
                }

                // API 0 accounts carry their type as text, while later versions carry it as an
                // enum value.
                if (Account.ApiVersion == 0)
                {
                    return Account.Type == AccountStrings.AccountType_Administrator;
                }

                return Account.TypeValue == Account.AccountType.Administrator;
            }
        }

        public bool HasLoggedInBefore
        {
            get
            {
                // Logout leaves Account and Pincode in place, so this stays true after logging
                // out.
                return Account != null && Account.SecurityCode != null && !string.IsNullOrEmpty(Pincode);
            }
        }

        public bool LoginIsActive
        {
            get
            {
                // LastActivityTime is kept in UTC, which matches DateTime.UtcNow here.
                return IsLoggedIn &&
                       LastActivityTime != null &&
                       (DateTime.UtcNow - LastActivityTime.Value).TotalMinutes < MINUTES_BEFORE_KICKED_OUT;
            }
        }

        public IEnumerable<Module> Modules
        {
            get
            {
                // Runs lazily, so Account is read only when enumeration starts. The two fixed
                // entries, which have no functions, always follow the account's own modules.
                foreach (var module in Account.Modules)
                {
                    yield return module;
                }

                yield return new Module { Type = "About", Name = AboutStrings.About, Functions = new Function[0] };

                yield return new Module { Type = "Usersettings", Name = AccountStrings.UserSettings, Functions = new Function[0] };
            }
        }

        public void Login(Credentials credentials, Account account)
        {
            Server = credentials.Server;
            Username = credentials.Username;
            // The PIN arrives as a number, so D4 restores its leading zeros: 42 becomes "0042",
            // the form that ChangePincodeByPincodeEventArgs compares against.
            Pincode = credentials.Pincode.Right.ToString("D4");
            Account = account;

            // The session flags are set last, after the account data is stored.
            IsLoggedIn = true;
            LastActivityTime = DateTime.UtcNow;
        }

        public void Logout()
        {
            // Server, user name, PIN and account stay stored; only the session flags change.
            IsForcedLogout = true;
            IsLoggedIn = false;
            LastActivityTime = null;
        }

        public void NotifyActivity()
        {
            LastActivityTime = DateTime.UtcNow;
        }

        public abstract bool HasShownInstructionsFor(string key);

        public abstract void HasShownInstructionsFor(string key, bool value);

        public T Resolve<T>()
        {
            // Fails when T was never registered under exactly that type.
            return _container.Resolve<T>();
        }

        protected abstract IRequestHandler GetRequestHandler(IThreadHandler threadHandler);

        protected abstract bool IsLoggedIn { get; set; }

        protected abstract DateTime? LastActivityTime { get; set; }

        protected abstract string Language { get; }

        /// <summary>
        /// These calls reach abstract and virtual members before a subclass constructor body runs.
        /// Overrides of Language, CurrentCulture, GetHttpService and GetRequestHandler must
        /// therefore not rely on the subclass's own fields.
        /// </summary>
        protected AppContext(INavigator navigator, IPasswordService passwordService)
        {
            var culture = GetCulture(Language); // Because multi-threading is dumb on this platform, don't rely on accessing the Language property from different threads, it will sometimes throw an exception and crash the app (patched version? new bug?)

            // One HTTP service instance is shared by all the services registered below.
            var http = GetHttpService();

            CurrentCulture = culture;

            _container = new Container();
            // Registered under the argument's static type, INavigator.
            _container.Register(navigator);
            // The explicit interface type arguments make each key the interface that callers later
            // pass to Resolve.
            _container.Register<ILoginService>(new LoginService(this, http, passwordService));
            _container.Register<IAccountService>(new AccountService(this, http, passwordService));
            _container.Register<IPassageServiceV0>(new ApiV0.Services.PassageService(this, http, passwordService));
            _container.Register<IPassageServiceV1>(new ApiV1.Services.PassageService(this, http, passwordService));
        }

        /// <summary>
        /// Empty text and non-numeric text both give null, and a number outside DateTime's tick
        /// range throws.
        /// </summary>
        protected static DateTime? FromStringAsTicks(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            long ticks;
            if (!long.TryParse(value, out ticks))
            {
                return null;
            }

            return new DateTime(ticks, DateTimeKind.Utc);
        }

        protected static string ToStringAsTicks(DateTime? value)
        {
            if (value.HasValue)
            {
                // Stored as UTC ticks. Null becomes an empty string, which FromStringAsTicks reads
                // back as null.
                return value.Value.ToUniversalTime().Ticks.ToString();
            }

            return string.Empty;
        }

        protected virtual IHttpService GetHttpService()
        {
            // Virtual so a subclass can supply another HTTP service; the request handler gets this
            // context as its thread handler.
            return new HttpServiceBase(GetRequestHandler(this));
        }

        /// <summary>
        /// Lets subclasses add their own services to the shared container.
        /// </summary>
        protected void Register<T>(T instance) where T : class
        {
            _container.Register(instance);
        }

        static CultureInfo GetCulture(string language)
        {
            return new CultureInfo(GetLanguage(language));
        }

        static string GetLanguage(string language)
        {
            // Matching is by prefix of the language code, so "sv" and "sv-FI" both give "sv-SE".
            // Null, empty and unmatched codes fall back to "en-US".
            if (string.IsNullOrEmpty(language) || language.StartsWith("en"))
            {
                return "en-US";
            }
            else if (language.StartsWith("sv"))
            {
                return "sv-SE";
            }
            else if (language.StartsWith("nb") || language.StartsWith("nn") || language.StartsWith("no"))
            {
                return "nb-NO";
            }
            else if (language.StartsWith("da"))
            {
                return "da-DK";
            }
            else if (language.StartsWith("fi"))
            {
                return "fi-FI";
            }
            else if (language.StartsWith("fr"))
            {
                return "fr-FR";
            }

            return "en-US";
        }
    }
}
