/*
 * Picks one of four data templates for each item by the item's runtime model type, so one list can
 * show card details, bar codes, QR codes and redemption PINs; the four template properties must be
 * set before items are shown.
 */
using Elvirix.Models;
using Xamarin.Forms;

namespace Elvirix.TemplateSelectors
{
    public class CardTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CardDetailsTemplate { get; set; }
        public DataTemplate BarCodeTemplate { get; set; }
        public DataTemplate QrCodeTemplate { get; set; }
        public DataTemplate RedemptionPinTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is CardDetailTemplateModel)
                return CardDetailsTemplate;
            if (item is BarCodeTemplateModel)
                return BarCodeTemplate;
            if (item is QrCodeTemplateModel)
                return QrCodeTemplate;
            // Any other item type, null included, gets no template.
            if (item is RedemptionPinTemplateModel)
                return RedemptionPinTemplate;
            else
                return null;
        }
    }
}
