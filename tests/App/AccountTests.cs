/*
 * Tests the signed-in account: the PIN screen on restart, the side menu with About, Settings and
 * logout, and the password and PIN dialogs in user settings. Each test signs in and then drives
 * the app with text commands. The asserts read screens[i] as the view just after command i.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Ralsaza.Tests.App
{
    public class AccountTests : PhoneTest
    {
        [Fact]
        public void RestartAsksForThePinUnlessTheSessionIsActive()
        {
            SignIn();
            // 9999 is a wrong PIN and 1234 is the one this sign-in accepts. So screen 0 shows the
            // error, button1 dismisses it, and screen 3 reaches the lock screen.
            var screens = Restart().Do("type pincode 9999", "click button1", "key pincode del", "type pincode 1234");
            Assert.Contains("== PinCodeLoginActivity ==", screens[0]);
            Assert.Contains("\"Wrong PIN.\"", screens[0]);
            Assert.Contains("== LockActivity ==", screens[3]);

            // Signed in with the PIN, an active session goes straight through; ten idle minutes end it.
            Assert.Contains("== LockActivity ==", Restart().Last());
            // The lambda given to Restart sets last_login in the app's stored preferences to
            // eleven minutes ago, written as UTC ticks in a string. That is one minute past the
            // idle limit, so the restart stops at the PIN screen.
            Assert.Contains("== PinCodeLoginActivity ==", Restart(() =>
            {
                var file = Path.Combine(Data, "shared_prefs", "doorman.json");
                var prefs = JsonNode.Parse(File.ReadAllText(file));
                prefs["last_login"] = DateTime.UtcNow.AddMinutes(-11).Ticks.ToString();
                File.WriteAllText(file, prefs.ToJsonString());
            }).Last());
        }

        [Fact]
        public void MenuOpensAboutAndSettingsAndLogoutAsksFirst()
        {
            SignIn();
            // Back on the action bar opens the menu, where item 1 is About and item 2 is Settings.
            // Logout asks in a dialog and button1 confirms it, which leads to the PIN screen, and
            // "Forgot PIN" there returns to the full login.
            var screens = Phone.Do(
                "click doormanActionBarBack", "item ListViewMenu 1", "click doormanActionBarBack", "item ListViewMenu 2",
                "click doormanActionBarBack", "click ButtonLogout", "click button1", "click btn_forgot_pincode");

            Assert.Contains("\"Front door\"", screens[0]);
            Assert.Contains("\"User settings\"", screens[0]);
            Assert.Contains("TextViewCreatedBy TextView \"Created by Example Systems Ltd\"", screens[1]);
            Assert.Contains("TextViewCopyright TextView \"© 2013-2014 Example Systems Ltd\"", screens[1]);
            Assert.Contains("TextViewCurrentVersion TextView \"Version 1.0\"", screens[1]);
            Assert.Contains("== SettingsActivity ==", screens[3]);
            Assert.Contains("== dialog LogoutDialog ==", screens[5]);
            Assert.Contains("== PinCodeLoginActivity ==", screens[6]);
            Assert.Contains("== LoginActivity ==", screens[7]);
        }

        [Fact]
        public void UserSettingsChangeThePasswordAndThePin()
        {
            SignIn();
            // Each dialog fails before it succeeds: first a wrong old password, then Door9999
            // against Door4567, then the matching repeat at step 13. Next come a wrong old PIN and
            // 5678 against 5679, then Forgot PIN, which uses the new password Door4567. Door4567
            // meets the account's rule of seven or more characters with lower case, upper case and
            // a digit.
            var s = Phone.Do(
                "click doormanActionBarBack", "item ListViewMenu 2", "click btnChangePassword",
                "type oldpwd Wrong123", "type newpwd Door4567", "type verifypwd Door4567", "click btn_positive",
                "click button1", "type oldpwd Admin123", "type verifypwd Door9999", "click btn_positive",
                "click button1", "type verifypwd Door4567", "click btn_positive",
                "click button1", "click btnChangePincode", "type oldpin 9999", "type newpin 5678", "type verifypin 5679", "click btn_positive",
                "click button1", "key oldpin del", "type oldpin 1234", "click btn_positive",
                "click button1", "key verifypin del", "type verifypin 5678", "click btn_positive",
                "click button1", "click btnForgotPincode", "type editTextPassword Door4567", "type pinCodeViewNew 2468", "type pinCodeViewVerify 2468", "click btn_positive");

            Assert.Contains("lblName TextView \"admin\"", s[1]);
            Assert.Contains("lblType TextView \"Administrator\"", s[1]);
            // This is admin's seeded Created date on the server, formatted yyyy-MM-dd.
            Assert.Contains("lblCreated TextView \"Created 2021-03-01\"", s[1]);
            Assert.Contains("Wrong user name or password.", s[6]);
            Assert.Contains(Client.AccountStrings.VerifyPasswordPlaceholder, s[10]);
            Assert.DoesNotContain("ChangePasswordDialog", s[13]);
            Assert.Contains(Client.AccountStrings.WrongPincode, s[19]);
            Assert.Contains(Client.AccountStrings.PincodeConfirmationFailed, s[23]);
            Assert.Contains(Client.AccountStrings.PincodeUpdated, s[27]);
            Assert.DoesNotContain("ChangePincodeDialog", s[27]);
            Assert.Contains(Client.AccountStrings.PincodeUpdated, s[33]);
            Assert.DoesNotContain("ForgotPincodeDialog", s[33]);

            // The PIN from "Forgot PIN" signs in with the security code that came with the new password.
            Phone.Do("click button1", "click doormanActionBarBack", "click ButtonLogout", "click button1");
            Assert.Contains("== LockActivity ==", Restart().Last("type pincode 2468"));
        }
    }
}
