/*
 * Tests an account on API version 0 (admin0): the lock tab with its swipe bar and door warning,
 * server refusals and outages, the helpline list, the per-lock key switches and the event log.
 * After driving the app with text commands, the tests read changed server state back through the
 * version 0 client as admin0.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralsaza.Client;
using Ralsaza.Client.Model;
using Xunit;

namespace Ralsaza.Tests.App
{
    public class ApiV0Tests : PhoneTest
    {
        // LockBackgroundUnlocked and LockBackgroundLocked in colors.xml.
        const string Unlocked = "~ color #FFE8F5E9", Locked = "~ color #FFFBE9E7", Bar = "Passage_Fragment_Lock_LockButtonView";

        [Fact]
        public async Task LockTabShowsTheDoorRefreshesAndLocksBySwiping()
        {
            var unlocked = SignIn0();
            // Door(false) opens the door before the refresh. The refreshed screen therefore hides
            // the swipe hint (alpha 0) and shows the not-closed warning. After the door is closed
            // on the server only, the tap shows the hint and the swipe locks.
            Door(false);
            var open = Phone.Do("click doormanActionBarForward", "wait 600");
            Door(true);
            var screens = Phone.Do("tap " + Bar, "swipe " + Bar + " 400", "wait 5000");

            Assert.Contains(Unlocked, unlocked);
            Assert.Matches(@"""Swipe to lock"" at \S+ alpha=0 ", open[1]);
            Assert.Matches(@"""The door is not closed"" at \S+ alpha=[1-9]", open[1]);
            Assert.Matches(@"""Swipe to lock"" at \S+ alpha=255", screens[0]);
            Assert.Contains(Locked, screens[2]);
            Assert.True((await Status()).IsLocked);
        }

        [Fact]
        public async Task LockRefusedByTheServerShowsWhyAndTheBarCanBeSwipedAgain()
        {
            SignIn0();
            Door(false);
            // The server refuses the lock while the door is open. Once button1 dismisses its
            // message, the bar returns to the unlocked colour, and a later swipe with the door
            // closed succeeds.
            var screens = Phone.Do("swipe " + Bar + " 400", "click button1", "wait 1000");
            Assert.Contains("message TextView \"Front door is not closed.\"", screens[0]);
            Assert.Contains(Unlocked, screens[2]);
            Assert.False((await Status()).IsLocked);

            Door(true);
            Phone.Do("swipe " + Bar + " 400");
            Assert.True((await Status()).IsLocked);
        }

        [Fact]
        public void LockWithoutAStatusShowsTheErrorAndGoesOn()
        {
            SignIn0();
            // With the server disposed, the refresh fails and button1 dismisses that error. The
            // swipe then raises an error dialog of its own.
            Server.Dispose();
            var screens = Phone.Do("click doormanActionBarForward", "click button1", "swipe " + Bar + " 400");
            Assert.Contains("== dialog ErrorMessageDialog ==", screens[2]);
        }

        [Fact]
        public async Task LockedBarOpensTheHelplineWhoseNumbersDialAfterConfirming()
        {
            await (await Admin0()).LockAsync();
            Assert.Contains(Locked, SignIn0());
            // button2 cancels the call prompt and button1 confirms it. +4790000000 is the
            // Caretaker number the server seeds.
            var screens = Phone.Do("tap " + Bar, "click Helpline", "click button2", "click Caretaker", "click button1");

            Assert.Contains("== JournumbersActivity ==", screens[0]);
            Assert.Contains("Button \"Helpline\"", screens[0]);
            Assert.Contains("== dialog ConfirmCallDialog ==", screens[1]);
            Assert.DoesNotContain("Dialling", screens[2] + screens[3]);
            Assert.Contains("Dialling +4790000000", screens[4]);
        }

        [Fact]
        public async Task KeysTabActivatesAndDeactivatesAKeyInOneLock()
        {
            SignIn0();
            var screens = Phone.Do("click Keys", "click Passage_Fragment_Keys_KeyView_ActivateButton#2", "click Passage_Fragment_Keys_KeyView_ActivateButton#3");

            // The twelve buttons are the six seeded keys, listed once per door. Rows [2] and [3]
            // are Cleaner, seeded active at door 1 and blocked at door 2. Clicking both swaps
            // their states, so the server then reports false, true.
            Assert.Equal(12, screens[0].Split("_ActivateButton Button").Length - 1);
            Assert.Matches(@"\[2\]\n.*codeactivated.*\n.*""Cleaner""\n.*""Deactivate""\n.*\[3\]\n.*codeblocked.*\n.*""Cleaner""\n.*""Activate""", screens[0]);
            Assert.Matches(@"\[2\]\n.*codeblocked.*\n.*""Cleaner""\n.*""Activate""\n.*\[3\]\n.*codeactivated.*\n.*""Cleaner""\n.*""Deactivate""", screens[2]);
            var cleaner = (await (await Admin0()).GetKeysV0Async()).Right.Where(k => k.Name == "Cleaner");
            Assert.Equal(new[] { false, true }, cleaner.Select(k => k.IsActivated));
        }

        [Fact]
        public async Task EventsTabShowsTheLogWithIconUserAndTime()
        {
            await (await Admin0()).LockAsync();
            SignIn0();
            var log = Phone.Last("click Log");
            // Logs are inserted at the front, so [0] is admin0's new lock, [1] the seeded unlock,
            // [2] Cleaner's code and [3] the seeded lock of a day ago.
            Assert.Matches(@"\[0\]\n.*ic_action_locked_light\n.*""Locked from the app""\n.*""admin0""\n.*""\d\d:\d\d""", log);
            Assert.Matches(@"\[1\]\n.*ic_action_unlocked_light\n", log);
            Assert.Matches(@"\[2\]\n.*ic_content_logs\n.*""Opened with a code""\n.*""Cleaner""", log);
            Assert.Matches(@"\[3\]\n(.*\n){3}.*""Yesterday, \d\d:\d\d""", log);
        }

        [Fact]
        public void AdministratorSeesAllThreeTabs()
        {
            Assert.Contains("pIndicator TabPageIndicator\n      TextView \"Start\" (selected)\n      TextView \"Keys\"\n      TextView \"Log\"\n", SignIn0());
        }

        [Fact]
        public void ApiV0AdministratorIsKnownByTheTypeText()
        {
            // Under version 0 the Type text decides and TypeValue is ignored. Under version 1, an
            // "Administrator" text with a Limited value does not make an admin.
            bool IsAdmin(int api, string type, Account.AccountType value) =>
                new TestContext { Account = new Account { ApiVersion = api, Type = type, TypeValue = value } }.IsAdmin;
            Assert.True(IsAdmin(0, "Administrator", Account.AccountType.Limited));
            Assert.False(IsAdmin(0, "Limited", Account.AccountType.Administrator));
            Assert.False(IsAdmin(1, "Administrator", Account.AccountType.Limited));
        }

        private string SignIn0()
        {
            SignIn("admin0", "Admin0pass");
            return Phone.Last("wait 1000");
        }

        private Task<RalsazaApi> Admin0()
        {
            return Api("admin0", "Admin0pass");
        }

        private async Task<Client.ApiV0.Model.Passage.Lockstatus> Status()
        {
            return (await (await Admin0()).GetLockstatusAsync()).Right;
        }
    }
}
