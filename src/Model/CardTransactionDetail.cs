/*
 * One transaction of a card, with invoice, amount, a sign flag, type and date, all as received
 * from the server.
 */
namespace Elvirix.Model
{
    public class CardTransactionDetail
    {
        public string InvoiceNo { get; set; }
        public int Value { get; set; }
        public bool IsPostiveValue { get; set; }
        public string TrxType { get; set; }
        public string TrxDate { get; set; }
    }
}
