using FFImageLoading.Forms;
using Elvirix.ViewModels;
using Syncfusion.SfBarcode.XForms;
using Xamarin.Forms;

namespace Elvirix.Views
{
    public partial class MemberCardDetailPage : ContentPage
    {
        public MemberCardDetailPage()
        {
            InitializeComponent();
            // Each carousel item gets a fresh view tree from CreateCardView, and its source-less
            // bindings resolve against that item.
            Carousel.ItemTemplate = new DataTemplate(CreateCardView);
        }

        private object CreateCardView()
        {
            var grid = new Grid();
            // Bound to the carousel rather than the item, so every card is as wide as the carousel
            // and follows it when it resizes.
            grid.SetBinding(VisualElement.WidthRequestProperty, new Binding("Width", source: Carousel));
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The barcode row takes whatever height the image and expiry rows leave.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            var cardImage = new CachedImage
            {
                HeightRequest = 200d,
                BackgroundColor = Color.White,
                Aspect = Aspect.AspectFit
            };
            Grid.SetRow(cardImage, 0);
            Grid.SetRowSpan(cardImage, 1);
            cardImage.SetBinding(CachedImage.SourceProperty, new Binding("CardImage"));
            grid.Children.Add(cardImage);

            var expiryLayout = new StackLayout
            {
                Spacing = 0d,
                VerticalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.White
            };
            Grid.SetRow(expiryLayout, 1);

            var expiryLabel = new Label
            {
                FontSize = 12d,
                FontFamily = (string)Application.Current.Resources["Montserrat-SemiBold"],
                TextColor = Color.Black,
                VerticalTextAlignment = TextAlignment.End
            };
            // An ExpiryDate of 12/25 shows as "Exp 12/25".
            expiryLabel.SetBinding(Label.TextProperty, new Binding("ExpiryDate", stringFormat: "Exp {0}"));
            expiryLayout.Children.Add(expiryLabel);
            grid.Children.Add(expiryLayout);

            // Code 128 set C encodes digits only, two per symbol, so CardNumber is expected to be
            // numeric.
            var barcode = new SfBarcode
            {
                BackgroundColor = Color.White,
                TextColor = Color.Black,
                Symbology = BarcodeSymbolType.Code128C,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(barcode, 2);
            barcode.SetBinding(SfBarcode.TextProperty, new Binding("CardNumber"));
            grid.Children.Add(barcode);

            return grid;
        }
    }
}
