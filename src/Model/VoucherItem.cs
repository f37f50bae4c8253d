/*
 * One voucher: its number, decimal value and validity dates kept as text.
 */
namespace Elvirix.Model
{
    public class VoucherItem
    {
        public string VoucherNo { get; set; }
        public decimal VoucherValue { get; set; }
        public string ValidDate { get; set; }
        public string ExpireDate { get; set; }
    }
}
