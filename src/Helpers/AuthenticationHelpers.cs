using System;
using Elvirix.Models;

namespace Elvirix.Helpers
{
    public static class AuthenticationHelpers
    {
        public static readonly TimeSpan SessionLength = TimeSpan.FromHours(24);

        /// <summary>
        /// A stored session is valid while it is a successful login, not marked expired, and
        /// younger than SessionLength.
        /// </summary>
        public static bool Valid(LoginResult loginResult)
        {
            return loginResult.LoginSuccess
                && !GlobalSettings.SessionExpired
                && DateTime.Now - loginResult.LoggedTime < SessionLength;
        }
    }
}
