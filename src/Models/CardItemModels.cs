/*
 * A family of card display items. Every one carries CardNumber, only the detail item adds an image
 * and an expiry date, and the other three add nothing.
 */
using Xamarin.Forms;

namespace Elvirix.Models
{
    public class BaseCardItemModel
    {
        public string CardNumber { get; set; }
    }

    public class CardDetailTemplateModel : BaseCardItemModel
    {
        public ImageSource CardImage { get; set; }
        public string ExpiryDate { get; set; }
    }

    /// <summary>
    /// Adds no members; it is told apart from its siblings only by its type.
    /// </summary>
    public class QrCodeTemplateModel : BaseCardItemModel
    {
    }

    public class BarCodeTemplateModel : BaseCardItemModel
    {
    }

    public class RedemptionPinTemplateModel : BaseCardItemModel
    {
    }
}
