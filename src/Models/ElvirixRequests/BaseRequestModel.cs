/*
 * The fields that every session-bound member request sends. The subclasses add what their command
 * needs.
 */
namespace Elvirix.Models.ElvirixRequests
{
    /// <summary>
    /// Besides Command, Client and Locking, it carries the session code and member id that identify
    /// the logged-in member.
    /// </summary>
    public class BaseRequestModel
    {
        public string Command { get; set; }
        public string Client { get; set; }
        public string Locking { get; set; }
        public string Sescode { get; set; }
        public string Memberid { get; set; }
    }

    /// <summary>
    /// Adds nothing to the base fields.
    /// </summary>
    public class MyCardRequestModel : BaseRequestModel
    {
    }

    public class CardRequestModel : BaseRequestModel
    {
        public string CardNumber { get; set; }
    }

    /// <summary>
    /// Sends the card number together with the new card PIN.
    /// </summary>
    public class ChangePINModel : BaseRequestModel
    {
        public string CardNumber { get; set; }
        public string CardPin { get; set; }
    }

    public class ChangePasswordModel : BaseRequestModel
    {
        public string Password { get; set; }
    }

    public class UpdateProfileRequestModel : BaseRequestModel
    {
        public string Name { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// The birth date is sent as text, not as a DateTime.
        /// </summary>
        public string DOB { get; set; }
        public string MobileNo { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string PostCode { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
    }
}
