/*
 * Builds a member card page whose carousel shows each item either as a card view or as a QR code
 * view. Both views are built in code, and the constructor hands their factories to the template
 * selector taken from the page resources. The views read CardImage, ExpiryDate and CardNumber from
 * the carousel item and take their width from the carousel. Each time the page appears, it asks
 * the view model to load user info and sets its width from App.layoutWidth.
 */
using Elvirix.ViewModels;
using Elvirix.ViewModels.Navigation;
using Elvirix.TemplateSelectors;
using FFImageLoading.Forms;
using Syncfusion.SfBarcode.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MemberCardDetailPage : ContentPage
    {
        /// <summary>
        /// Cast on every read, so BindingContext must already be a MemberCardDetailViewModel when
        /// OnAppearing runs, or the cast throws.
        /// </summary>
        MemberCardDetailViewModel _context => (MemberCardDetailViewModel)BindingContext;
        MemberCardDetailPage _page;

        public MemberCardDetailPage()
        {
            InitializeComponent();
            _page = this;
            this.Title = "Profile";
            // Each carousel item gets a fresh view tree from its template, and its source-less
            // bindings resolve against that item.
            var selector = (CardTemplateSelector)Resources["CardTemplate"];
            selector.CardDetailsTemplate = new DataTemplate(CreateCardDetailView);
            selector.QrCodeTemplate = new DataTemplate(CreateQrCodeView);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, not only the first one, so the user info is reloaded when
            // the user comes back to this page.
            _context.GetUserInfo();
            WidthRequest = App.layoutWidth;
        }

        private object CreateCardDetailView()
        {
            var grid = new Grid();
            // This binding names the carousel as its explicit source, so each card matches the
            // carousel's current width. The other bindings have no source and read from the item.
            grid.SetBinding(VisualElement.WidthRequestProperty, new Binding("Width", source: Carousel));
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The first two rows size to their content and the barcode row takes the remaining
            // height.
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
                FontFamily = (OnPlatform<string>)Application.Current.Resources["Montserrat-SemiBold"],
                TextColor = Color.Black,
                VerticalTextAlignment = TextAlignment.End
            };
            // An ExpiryDate value of X is shown as "Exp X".
            expiryLabel.SetBinding(Label.TextProperty, new Binding("ExpiryDate", stringFormat: "Exp {0}"));
            expiryLayout.Children.Add(expiryLabel);
            grid.Children.Add(expiryLayout);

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

        View CreateQrCodeView()
        {
            var grid = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(5),
                BackgroundColor = Color.White
            };
            grid.SetBinding(VisualElement.WidthRequestProperty, new Binding("Width", source: Carousel));
            // The star rows split the height 0.7 : 0.15 : 0.15, so a 200-unit area gives 140, 30
            // and 30. The barcode sits in row 0 by default and row 2 stays empty.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.7, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.15, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.15, GridUnitType.Star) });

            var barcode = new SfBarcode
            {
                BackgroundColor = Color.White,
                TextFont = Font.SystemFontOfSize(15),
                Symbology = BarcodeSymbolType.QRCode,
                ShowText = false,
                VerticalOptions = LayoutOptions.Center
            };
            // This encodes the same CardNumber as the linear barcode. ShowText is false, so the
            // number itself is not printed and only the caption row appears under the code.
            barcode.SetBinding(SfBarcode.TextProperty, new Binding("CardNumber"));
            grid.Children.Add(barcode);

            var memberIdLabel = new Label
            {
                Text = "Member ID",
                FontSize = 18,
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(memberIdLabel, 1);
            grid.Children.Add(memberIdLabel);

            return grid;
        }
    }
}
