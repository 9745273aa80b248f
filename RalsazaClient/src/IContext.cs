/*
 * Holds session state: server, username, security code, pincode, account, admin and login flags,
 * forced-logout flag and modules. It also records per-key instruction flags, takes activity
 * notices and resolves services by type, and Login takes credentials with an account.
 */
using Ralsaza.Client.Model;
using System;
using System.Collections.Generic;

namespace Ralsaza.Client
{
    public interface IContext
    {
        String Server { get; }
        String Username { get; }
        String SecurityCode { get; set; }
        String Pincode { get; set; }
        Account Account { get; set; }
        Boolean IsAdmin { get; }
        Boolean HasLoggedInBefore { get; }
        Boolean LoginIsActive { get; }
        Boolean IsForcedLogout { get; set; }
        IEnumerable<Module> Modules { get; }
        void Login(Credentials credentials, Account account);
        void Logout();
        Boolean HasShownInstructionsFor(String key);
        void HasShownInstructionsFor(String key, Boolean value);
        void NotifyActivity();
        T Resolve<T>();
    }
}
