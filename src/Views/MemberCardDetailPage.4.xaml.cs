using Syncfusion.SfBarcode.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MemberCardDetailPage : ContentPage
	{
        MemberCardDetailPage _Page;
	 	public MemberCardDetailPage ()
		{
			InitializeComponent ();
		   _Page = this;          
			this.Title = "Profile";
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Applied on every appearance, so App.layoutWidth is read again each time the page is
			// shown.
			WidthRequest = App.layoutWidth;
		}

		View CreateCardView()
		{
			var grid = new Grid
			{
				RowSpacing = 0,
				Padding = new Thickness(5),
				BackgroundColor = Color.White
			};
			// Ties each card's width to the carousel's current width, so a card re-sizes when the
			// carousel is laid out or resized instead of keeping a fixed size.
			grid.SetBinding(VisualElement.WidthRequestProperty, new Binding("Width", source: Carousel));
			// Star heights split the card 70/15/15: on a 200-unit-tall card the QR code gets 140
			// and each caption row 30. The third row has no child here.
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
			// Bound to the card's BindingContext, so each card shows its own CardNumber.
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
