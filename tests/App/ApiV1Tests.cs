/*
 * Tests API version 1 accounts: swipe locking, refresh, the helpline and unlock by password, the
 * key list with key details, new codes and the log. Lock colour and door status are checked on
 * screen, and changes are read back through the version 1 client. Key rows follow seeded order: #2
 * Painter, #3 the service key, #5 the spare key.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralsaza.Client;
using Ralsaza.Client.Model;
using Xunit;

namespace Ralsaza.Tests.App
{
    public class ApiV1Tests : PhoneTest
    {
        // Lock colours (Resources/values/colors.xml: LockLocked, LockUnlocked).
        const string Locked = "path #FFC62828", Unlocked = "path #FF2E7D32", Swipe = "swipe LockButtonView 600", Wait = "wait 5000";
        const string Fwd = "click doormanActionBarForward";

        async Task<bool> IsLocked() => (await (await Api()).GetLocksAsync()).Right.First().Right.IsLocked;

        [Fact]
        public async Task SwipeLocksTheDoor()
        {
            Assert.DoesNotContain(Locked, SignIn());
            Assert.Contains(Locked, Phone.Last(Swipe, Wait));
            Assert.True(await IsLocked());
            // Logs are newest first, so the swipe's lock is entry one, credited to admin.
            var log = (await (await Api()).GetLogsAsync()).Right.First();
            Assert.Equal(("Locked", "admin"), (log.EventType, log.PerformedBy));
        }

        [Fact]
        public void RefreshReadsTheDoorAgainAndLockingNeedsAStatus()
        {
            SignIn();
            Door(false);
            // Each refresh reads the door again. An open door shows the warning at full alpha, and
            // a closed one hides it and keeps the unlocked colour. Once the server is gone, the
            // swipe finds no lock it may lock.
            Assert.Matches("not closed\" at \\S+ alpha=255", Phone.Last(Fwd, "wait 2000"));
            Door(true);
            Assert.Matches(Unlocked + "(.|\n)*not closed\" at \\S+ alpha=0 ", Phone.Last(Fwd, "wait 3000"));
            Server.Dispose();
            Assert.Contains(PassageStrings.NoLockApplicableForLocking, Phone.Last(Fwd, "click button1", Swipe));
        }

        [Fact]
        public void HelplineOpensWhenTheLockStatusCannotBeRead()
        {
            SignIn();
            Phone.Do(Swipe, Wait);
            Server.Dispose();
            // Tapping the locked bar opens the helpline list even after the refresh failed.
            Assert.Contains("== JournumbersActivity ==", Phone.Last(Fwd, "click button1", "tap LockButtonView"));
        }

        [Fact]
        public void LimitedUserSeesOnlyStartTabAndNoCreateCode()
        {
            // Indices count from the commands Phone.SignIn returns. The limited account gets only
            // the first six version 1 functions, none of them for keys. So it has no Keys tab, and
            // its helpline screen has no forward button.
            var s = Phone.Do(Phone.SignIn(Server, "limited", "Limited123").Concat(new[] { Swipe, Wait, "tap LockButtonView" }).ToArray());
            Assert.DoesNotContain("\"Keys\"", s[4]);
            Assert.DoesNotContain("doormanActionBarForward", s[7]);
        }

        [Fact]
        public async Task HelplineDialsAndUnlocks()
        {
            SignIn();
            // Unlock is served as PasswordRequired, so bUnlock asks for the password, and Admin123
            // lets it through.
            var s = Phone.Do(Swipe, Wait, "tap LockButtonView", "click Caretaker", "click button1",
                "click bUnlock", "type editTextPassword Admin123", "click btn_positive", "wait 1000");
            Assert.Contains("Button \"Helpline\"", s[2]);
            Assert.Contains("Dialling +4790000000", s[4]);
            Assert.Contains("== dialog ProgressBarDialog ==", s[5]);
            Assert.Contains(Unlocked, s[8]);
            Assert.False(await IsLocked());
        }

        [Fact]
        public async Task UnlockCancelledOrRefusedKeepsTheDoorLocked()
        {
            SignIn();
            var s = Phone.Do(Swipe, Wait, "tap LockButtonView", "click bUnlock", "click btn_negative",
                "click bUnlock", "type editTextPassword Wrong123", "click btn_positive", "click button1", Fwd);
            Assert.DoesNotContain("== dialog", s[4]);
            Assert.Contains("Wrong user name or password.", s[7]);
            Assert.Contains("KeyDetailsActivity ==", s[9]);
            Assert.True(await IsLocked());
        }

        [Fact]
        public void KeysTabOpensKeyInfoAndNewCode()
        {
            SignIn();
            var s = Phone.Do("click Keys", "click ImageViewMore#2", "back", Fwd);
            // Painter is seeded blocked at both doors, hence the blocked icon. Fwd on the list
            // opens an empty new-code form.
            Assert.Matches("codeblocked_light\\s+\\S+ TextView \"Painter\"", s[0]);
            Assert.Contains("lblname TextView \"Painter\"", s[1]);
            Assert.Contains("txtName EditText \"\"", s[3]);
        }

        [Fact]
        public async Task KeyInfoActivatesEditsAndDeletes()
        {
            SignIn();
            var s = Phone.Do("click Keys", "click ImageViewMore#2", "click btnActivateKey");
            Assert.Matches("\"Code\"\\s+.*\"From: -  To: -\"\\s+.*\"Logging on\"(.|\n)*Button \"Activate\"", s[1]);
            Assert.Contains("Button \"Deactivate\"", s[2]);
            // Painter was the third seeded key, so its id is 3.
            Assert.NotEmpty((await (await Api()).GetKeyAsync(3)).Right.ActiveLocks);
            // button2 cancels the first delete prompt and button1 confirms the second.
            s = Phone.Do("click btnEdit", "back", "click btnDelete", "click button2", "click btnDelete", "click button1");
            Assert.Contains("txtName EditText \"Painter\"", s[0]);
            Assert.Contains("YesOrNoQuestionDialog", s[2]);
            Assert.DoesNotContain("== dialog", s[3]);
            Assert.Contains("ListViewKeys", s[5]);
            Assert.DoesNotContain("Painter", s[5]);
            Assert.DoesNotContain((await (await Api()).GetKeysAsync()).Right, k => k.Name == "Painter");
        }

        [Fact]
        public void ServiceAndSpareKeysShowWarningsInsteadOfEditing()
        {
            SignIn();
            var s = Phone.Do("click Keys", "click ImageViewMore#3", "click btnEdit", "click button1", "back", "click ImageViewMore#5", "click btnEdit");
            Assert.DoesNotContain("btnDelete", s[1]);
            Assert.Contains(PassageStrings.UnableToEditServiceKeys, s[2]);
            Assert.Contains(PassageStrings.UnableToEditSpareKeys, s[6]);
        }

        [Fact]
        public async Task NewCodeIsSavedWithScheduleAndOpensItsInfo()
        {
            SignIn();
            // The From date and time come from the schedule screen. One click on each switch gives
            // logging off and entrance code on.
            var info = Phone.Last("click Keys", Fwd, "type txtName Plumber", "type viewUsercode 123456",
                "click lblIntervalContent", "click chk_from", "type datepicker_from 2030-01-05", "type timepicker_from 08:00",
                Fwd, "click switchAllowLogging", "click switchAllowCodeInEntrance", Fwd);
            Assert.Contains("lblname TextView \"Plumber\"", info);
            Assert.Contains("\"From: 2030-01-05 08:00  To: -\"", info);
            var key = (await (await Api()).GetKeysAsync()).Right.Last();
            Assert.Equal(("Plumber", "123456", false, true), (key.Name, key.Code.Value, key.AllowLogging, key.AllowCodeInEntrance));
        }

        [Fact]
        public async Task CodeOfWrongLengthIsNotSaved()
        {
            SignIn();
            var screen = Phone.Last("click Keys", Fwd, "type txtName Short", "type viewUsercode 12345", Fwd);
            Assert.Contains(PassageStrings.UsercodeMustBe6Digits, screen);
            // The five-digit code is rejected, so the six seeded keys stay six.
            Assert.Equal(6, (await (await Api()).GetKeysAsync()).Right.Count());
        }

        [Fact]
        public void EventsTabShowsTheLog()
        {
            SignIn();
            var screen = Phone.Last("click Log");
            // [0] is the seeded unlock from ten minutes ago, and [2] is admin's seeded lock from a
            // day ago.
            Assert.Matches("\\[0\\]\\s+.*unlocked_light", screen);
            Assert.Matches("\\[2\\]\\s+.*image=ic_action_locked_light\\s+.*\"Locked from the app\"\\s+.*\"admin\"\\s+.*\"Yesterday, \\d\\d:\\d\\d\"", screen);
        }
    }
}
