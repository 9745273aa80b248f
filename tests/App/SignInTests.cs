/*
 * Checks the phone's sign-in screen: where a fresh start lands, which lock screen a successful
 * sign-in opens, and that each kind of failed sign-in shows its error dialog over the sign-in
 * screen, which stays open.
 */
using System.IO;
using Xunit;

namespace Ralsaza.Tests.App
{
    public class SignInTests : PhoneTest
    {
        [Fact]
        public void FirstStartForwardsToTheSignInScreen()
        {
            // With no commands, Last returns what was printed before the marker, which is the
            // screen the phone starts on.
            Assert.Contains("== LoginActivity ==", Phone.Last());
        }

        [Fact]
        public void SignInOpensTheLockScreenOfTheAccountsApiVersion()
        {
            var screen = SignIn();
            Assert.Contains("== LockActivity ==", screen);
            Assert.Contains("indicator_v2 TabPageIndicator", screen);

            // Deleting the folder before the restart makes the next phone start without saved
            // state, so the second account signs in from scratch.
            Directory.Delete(Data, true);
            Restart();
            Assert.Contains("pIndicator TabPageIndicator", SignIn("admin0", "Admin0pass"));
        }

        [Fact]
        public void SignInErrorsShowTheirDialogAndStay()
        {
            var port = "localhost:" + new System.Uri(Server.Url).Port;
            // Dialogs are dismissed with button1 between attempts, which puts the login clicks at
            // indexes 4, 7, 10, 13 and 19 of the returned screens.
            var screens = Phone.Do(
                "type txtServer " + port, "type txtUsername admin", "type txtPassword Wrong123", "type viewPincode 1234", "click btnLogin",
                "click button1", "type txtServer http://" + port, "click btnLogin",
                "click button1", "type txtServer localhost:1", "click btnLogin",
                "click button1", "type txtServer", "click btnLogin",
                "click button1", "type txtServer " + port, "type txtPassword Admin123", "key viewPincode del", "type viewPincode 123", "click btnLogin");

            Assert.Contains("Wrong user name or password.", screens[4]);
            Assert.Contains(Client.ErrorStrings.InsecureHttpConnection, screens[7]);
            Assert.Contains(Client.ErrorStrings.CommunicationError, screens[10]);
            Assert.Contains(Client.ErrorStrings.NoServerSupplied, screens[13]);
            Assert.Contains(Client.AccountStrings.PincodeRequirementDescription, screens[19]);
            foreach (var i in new[] { 4, 7, 10, 13, 19 })
            {
                Assert.StartsWith("click btnLogin\n== LoginActivity ==", screens[i]);
                Assert.Contains("== dialog ErrorMessageDialog ==", screens[i]);
            }
        }
    }
}
