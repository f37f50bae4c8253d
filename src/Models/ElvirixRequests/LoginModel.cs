/*
 * The login request body: command fields plus the user name and password.
 */
namespace Elvirix.Models.ElvirixRequests
{
    public class LoginModel
    {
        public string Command { get; set; }
        public string Client { get; set; }
        public string Locking { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
