/*
 * A voucher list reply: BaseResponseModel's IsSuccess plus HasData and the Rewards list.
 */
using System.Collections.Generic;
using Elvirix.Models;

namespace Elvirix.Model
{
    public class VoucherResponseModel : BaseResponseModel
    {
        public bool HasData { get; set; }
        public List<VoucherItem> Rewards { get; set; }
    }
}
