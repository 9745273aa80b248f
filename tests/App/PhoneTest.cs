using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Ralsaza.Client;
using Ralsaza.Client.Model;
using Ralsaza.Tests.Server;

namespace Ralsaza.Tests.App
{
    /// <summary>
    /// Each test gets a fresh server stand-in and a new phone with an empty data folder.
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        protected readonly ServerFixture Server = new ServerFixture();
        protected readonly string Data = Directory.CreateTempSubdirectory("phone").FullName;
        private Phone _phone;

        /// <summary>
        /// The running phone; Restart switches it off and on again with the same data, doing whileOff between.
        /// </summary>
        internal Phone Phone
        {
            get { return _phone ?? (_phone = new Phone(Data)); }
        }

        internal Phone Restart(Action whileOff = null)
        {
            _phone?.Dispose();
            _phone = null;
            whileOff?.Invoke();
            return Phone;
        }

        internal string SignIn(string user = "admin", string password = "Admin123")
        {
            return Phone.Last(Phone.SignIn(Server, user, password));
        }

        /// <summary>
        /// The library signed in to the test's server, for reading and changing its state beside the phone.
        /// </summary>
        internal async Task<RalsazaApi> Api(string user = "admin", string password = "Admin123")
        {
            var api = new RalsazaApi(new TestContext());
            await api.LoginAsync(new Credentials(Server.Url, user, password, "1234"));
            return api;
        }

        /// <summary>
        /// Someone opens or closes the front door (the server stand-in's door sensor).
        /// </summary>
        internal void Door(bool closed)
        {
            using (var http = new HttpClient())
                http.PutAsync($"{Server.Url}/doors/1/closed/{closed}", null).Result.EnsureSuccessStatusCode();
        }

        public void Dispose()
        {
            _phone?.Dispose();
            Server.Dispose();
            Directory.Delete(Data, true);
        }
    }
}
