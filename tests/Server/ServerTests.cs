/*
 * Runs the client library end to end against the server started once for the "server" collection
 * and shared by these tests, so locks, keys and logs they change remain for the tests that follow.
 * Each test signs in as admin through a fresh TestContext and reads results either from the
 * context and its recorded messages or from the Either values the API returns.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralsaza.Client;
using Ralsaza.Client.ApiV1.Model.Passage;
using Ralsaza.Client.Model;
using Xunit;

namespace Ralsaza.Tests.Server
{
    [Collection("server")]
    public sealed class ServerTests
    {
        private readonly string _url;

        public ServerTests(ServerFixture server)
        {
            _url = server.Url;
        }

        /// <summary>
        /// The result of LoginAsync is not returned; callers read it from the context, where a
        /// failed sign-in leaves Account null and records one message.
        /// </summary>
        private async Task<(RalsazaApi, TestContext)> SignIn(string password = "Admin123")
        {
            var context = new TestContext(password);
            var api = new RalsazaApi(context);
            await api.LoginAsync(new Credentials(_url, "admin", password, "1234"));
            return (api, context);
        }

        [Fact]
        public async Task SignInWithGoodPassword()
        {
            var (_, context) = await SignIn();
            Assert.True(context.IsAdmin);
            Assert.Equal(1, context.Account.ApiVersion);
            Assert.Empty(context.Navigator.Shown);
        }

        [Fact]
        public async Task SignInWithWrongPasswordShowsError()
        {
            var (_, context) = await SignIn("Wrong123");
            Assert.Null(context.Account);
            Assert.Equal("Wrong user name or password.", context.Navigator.Shown.Single().Body);
        }

        [Fact]
        public async Task LockAndUnlockShowInStatusAndLog()
        {
            var (api, _) = await SignIn();
            foreach (var locked in new[] { true, false })
            {
                // Locks and then unlocks lock 1; after each step the first lock reports that
                // state, and the first log entry names the event with admin as its author.
                Assert.True((locked ? await api.LockAsync(1) : await api.UnlockAsync(1)).HasValue);
                Assert.Equal(locked, (await api.GetLocksAsync()).Right.First().Right.IsLocked);
                var log = (await api.GetLogsAsync()).Right.First();
                Assert.Equal((locked ? "Locked" : "Unlocked", "admin"), (log.EventType, log.PerformedBy));
            }
        }

        [Fact]
        public async Task CodeIsCreatedActivatedAndDeleted()
        {
            var (api, _) = await SignIn();
            // The new key starts with no active locks, gains some on activation, and is gone from
            // the key list after deletion.
            var id = (await api.CreateOrUpdateAsync(new DoormanKey { Type = KeyType.Code, Name = "Plumber", Code = new Code { Value = "123456" } })).Right;
            var key = (await api.GetKeyAsync(id)).Right;
            Assert.Equal(("Plumber", 0), (key.Name, key.ActiveLocks.Count()));
            Assert.True((await api.ActivateAsync(key)).HasValue);
            Assert.NotEmpty((await api.GetKeyAsync(id)).Right.ActiveLocks);
            Assert.True((await api.DeleteAsync(key)).HasValue);
            Assert.DoesNotContain((await api.GetKeysAsync()).Right, k => k.Id == id);
        }
    }
}
