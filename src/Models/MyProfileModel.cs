/*
 * Reply of GetMyProfile; MyProfileViewModel uses its Member only when IsSuccess is true.
 */
namespace Elvirix.Models
{
    public class MyProfileModel : BaseResponseModel
    {
        public Member Member { get; set; }
    }
}
