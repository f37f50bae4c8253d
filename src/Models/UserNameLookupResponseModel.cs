/*
 * Reply of GetEmailUserNameLookups: the e-mails matched to an ID number and a mobile number.
 */
using System.Collections.Generic;

namespace Elvirix.Models
{
    public class UserNameLookupResponseModel : BaseResponseModel
    {
        public List<string> Emails { get; set; }
    }
}
