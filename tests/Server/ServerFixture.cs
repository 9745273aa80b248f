using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Ralsaza.Tests.Server
{
    /// <summary>
    /// The stand-in server, started in this process on a free port for the tests of the "server" collection.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        private readonly WebApplication _app = RalsazaServer.Server.Create(new[] { "--Server:Port=0", "--Logging:LogLevel:Default=Warning" });

        public ServerFixture()
        {
            _app.StartAsync().Wait();
        }

        public string Url
        {
            get { return _app.Urls.First(); }
        }

        public void Dispose()
        {
            _app.StopAsync().Wait();
        }
    }

    [CollectionDefinition("server")]
    public sealed class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
