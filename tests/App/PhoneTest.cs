using System;
using System.IO;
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

        public void Dispose()
        {
            _phone?.Dispose();
            Server.Dispose();
            Directory.Delete(Data, true);
        }
    }
}
