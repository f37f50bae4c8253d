/*
 * Profile fields of a member, all held as strings (the birth date included), plus the
 * EnableUpdateBirthDate flag. MyProfileViewModel loads it from GetMyProfile and sends it back
 * through UpdateProfile.
 */
namespace Elvirix.Models
{
    public class Member
    {
        public string Name { get; set; }
        public string Gender { get; set; }
        public string DOB { get; set; }
        public string MobileNo { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string PostCode { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public bool EnableUpdateBirthDate { get; set; }
    }
}
