/*
 * One stamp transaction: invoice, item name, quantity, type and date as text.
 */
namespace Elvirix.Models
{
    public class CardStampTransactionDetail
    {
        public string InvoiceNo { get; set; }
        public string Name { get; set; }
        public int Qty { get; set; }
        public string TrxType { get; set; }
        public string TrxDate { get; set; }
    }
}
