/*
 * The outcome of a login, stored as GlobalSettings.UserInfo.
 */
using System;

namespace Elvirix.Models
{
    public class LoginResult
    {
        public bool LoginSuccess { get; set; }
        public string SesCode { get; set; }
        public string MemberID { get; set; }
        public string MemberName { get; set; }
        public string MobileNo { get; set; }
        /// <summary>
        /// AuthenticationHelpers.Valid compares this with the current time against the 24-hour
        /// SessionLength.
        /// </summary>
        public DateTime LoggedTime { get; set; }
    }
}
