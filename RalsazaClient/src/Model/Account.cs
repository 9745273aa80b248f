using System;
using System.Collections.Generic;
using Ralsaza.Client.ApiV1.Model;
using Newtonsoft.Json;

namespace Ralsaza.Client.Model
{
    public sealed class Account
    {
        /// <summary>
        /// Security code for the account. ALWAYS null if not registered.
        /// </summary>
        public string SecurityCode { get; set; }
        /// <summary>
        /// Modules accessible with this account
        /// </summary>
        public IEnumerable<Module> Modules { get; set; } 
        /// <summary>
        /// The type of the account. Always null if not registered.
        /// </summary>
        public AccountType TypeValue { get; set; }


        public enum AccountType
        {
            Administrator,
            Limited,
        }

        public string Type { get; set; }

        /// <summary>
        /// When was the account created
        /// </summary>
        public string AccountCreatedTime { get; set; }
        /// <summary>
        /// Url to change password on the account
        /// </summary>
        public string ChangePasswordUrl { get; set; }
        /// <summary>
        /// Password requirement regular expression. Example "^(?=.*[a-z])(?=.*[A-Z])(?=.*\d).{7,}$"
        /// </summary>
        public string PasswordRequirementReqexp { get; set; }
        /// <summary>
        /// Password requirement description for presentation to user. Example "Lower + Upper + digits >7"
        /// </summary>
        public string PasswordRequirementDescription { get; set; }
        /// <summary>
        /// The Api version that this credentials has been created on
        /// </summary>
        public int ApiVersion { get; set; }
    }
}
