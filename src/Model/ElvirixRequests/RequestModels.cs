/*
 * Request bodies for commands that carry no session code or member id, unlike BaseRequestModel.
 * Each one still sends Command, Client and Locking.
 */
namespace Elvirix.Model.ElvirixRequests
{
    public class ForgotPasswordRequestModel
    {
        public string Command { get; set; }
        public string Client { get; set; }
        public string Locking { get; set; }
        public string UserName { get; set; }
        public string IdNo { get; set; }
    }

    public class UserNameLookupRequestModel
    {
        public string Command { get; set; }
        public string Client { get; set; }
        public string Locking { get; set; }
        public string IdNo { get; set; }
        public string MobileNo { get; set; }
    }

    /// <summary>
    /// Every signup field, including BirthDate, is sent as text.
    /// </summary>
    public class SignupRequestModel
    {
        public string Command { get; set; }
        public string Client { get; set; }
        public string Locking { get; set; }
        public string IdNo { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
        public string MobileNo { get; set; }
        public string BirthDate { get; set; }
    }
}
