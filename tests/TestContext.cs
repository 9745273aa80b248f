/*
 * Gives the library an AppContext whose settings are plain properties kept in memory, whose
 * navigator records every message shown, and whose password service returns the password passed to
 * the constructor. Language is fixed to en, and instructions always count as not yet shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Ralsaza.Client;
using Ralsaza.Client.Model;
using Ralsaza.Client.Monad;
using Ralsaza.Client.Services;

namespace Ralsaza.Tests
{
    /// <summary>
    /// The library's AppContext with settings in memory, the messages it shows recorded and a fixed password.
    /// </summary>
    sealed class TestContext : Ralsaza.Client.AppContext
    {
        public TestContext(string password = null) : this(new RecordingNavigator(), password)
        {
        }

        /// <summary>
        /// The public constructor chains here so the one navigator instance reaches both the base
        /// class and the Navigator property, which the tests read.
        /// </summary>
        private TestContext(RecordingNavigator navigator, string password) : base(navigator, new PasswordService(password))
        {
            Navigator = navigator;
        }

        public RecordingNavigator Navigator { get; private set; }

        public override string Server { get; set; }
        public override string Username { get; set; }
        public override string Pincode { get; set; }
        public override Account Account { get; set; }
        public override bool IsForcedLogout { get; set; }
        public override CultureInfo CurrentCulture { get; set; }
        protected override bool IsLoggedIn { get; set; }
        protected override DateTime? LastActivityTime { get; set; }
        protected override string Language { get { return "en"; } }

        /// <summary>
        /// Always false, and the setter below ignores its value, so instructions are treated as
        /// never shown.
        /// </summary>
        public override bool HasShownInstructionsFor(string key)
        {
            return false;
        }

        public override void HasShownInstructionsFor(string key, bool value)
        {
        }

        protected override IRequestHandler GetRequestHandler(IThreadHandler threadHandler)
        {
            return new RequestHandler(threadHandler);
        }

        public sealed class RecordingNavigator : INavigator
        {
            /// <summary>
            /// Messages in the order Show received them; ServerTests checks that this is empty
            /// after a good sign-in and holds one message after a wrong password.
            /// </summary>
            public readonly List<Message> Shown = new List<Message>();

            public bool IsLoading { get; set; }

            public void Show(Message message)
            {
                Shown.Add(message);
            }
        }

        private sealed class PasswordService : IPasswordService
        {
            private readonly string _password;

            public PasswordService(string password)
            {
                _password = password;
            }

            public Either<ErrorResponse, string> GetPassword()
            {
                // Wraps the constructor's password as a success each time it is asked for.
                return _password.ToEither();
            }
        }
    }
}
