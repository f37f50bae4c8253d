/*
 * Builds a store-location page entirely in code: a pull-to-refresh list of store cards bound to a
 * view model's Stores collection. Prism's locator, switched on inside InitializeComponent,
 * supplies the view model as BindingContext, and the constructor depends on that happening before
 * it starts InitData. Each card comes from CreateStoreTemplate, whose tap gestures carry a bound
 * value (the whole StoreInfo, its Telephone or its email) to handlers that forward it to
 * view-model actions for directions, calling, WhatsApp and email. Tapping a list item turns the
 * item's slug into an id with GetCategoryId and passes it to GotoStoreListPage.
 */
using System;
using Elvirix.Helpers;
using Elvirix.Models;
using Elvirix.ViewModels.ContactUs;
using FFImageLoading.Forms;
using Prism.Mvvm;
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using System.Threading.Tasks;


namespace Elvirix.Views.ContactUs
{
    public partial class StoreLocationPage : ContentPage
    {
        /// <summary>
        /// Re-read from BindingContext on every access; the as-cast yields null whenever the
        /// context is not a StoreLocationViewModel, so every handler that uses it relies on
        /// autowiring having run.
        /// </summary>
        private StoreLocationViewModel _context => this.BindingContext as StoreLocationViewModel;

        public StoreLocationPage()
        {
            // Must run before the Task.Run below, because autowiring here is what sets the
            // BindingContext that _context reads.
            InitializeComponent();
            // InitData runs on a thread-pool thread and is not awaited, so the constructor returns
            // before data loads; a failed request leaves the list empty until a pull reloads it.
            _ = Task.Run(async () => await _context.InitData());
        }

        /// <summary>
        /// Builds the page tree by hand: an SfListView inside a RefreshView. ItemsSource binds to
        /// the view model's Stores and IsRefreshing to its IsRefreshing. Each generated card gets
        /// its own StoreInfo item as binding context, so the card paths such as Store_Name,
        /// Telephone and email resolve against the item, not the view model.
        /// </summary>
        private void InitializeComponent()
        {
            ViewModelLocator.SetAutowireViewModel(this, true);
            var storeList = new Syncfusion.ListView.XForms.SfListView { ItemTemplate = new DataTemplate(CreateStoreTemplate) };
            storeList.SetBinding(Syncfusion.ListView.XForms.SfListView.ItemsSourceProperty, "Stores");
            storeList.ItemTapped += SfListView_ItemTapped;
            var refreshView = new RefreshView { Content = storeList };
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");
            refreshView.Refreshing += Handle_Refreshing;
            Content = refreshView;
        }

        /// <summary>
        /// Handles taps raised by the SfListView. Being async void, any exception from
        /// GotoStoreListPage is raised on the UI context instead of reaching a caller.
        /// </summary>
        private async void SfListView_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // Taps that carry no item data are ignored.
            if (e.ItemData != null)
            {
                // Despite the variable name, this holds the store's slug, which GetCategoryId
                // turns into the id GotoStoreListPage expects.
                var selectedCategory = (e.ItemData as StoreInfo).slug;
                await this._context.GotoStoreListPage(selectedCategory.GetCategoryId());
            }
        }

        /// <summary>
        /// RefreshView raises Refreshing after the user pulls. Setting IsRefreshing back to false
        /// once LoadData finishes is what hides the spinner, because the RefreshView shows it for
        /// as long as the bound value is true.
        /// </summary>
        private async void Handle_Refreshing(object sender, EventArgs e)
        {
            _context.IsRefreshing = true;
            await _context.LoadData();
            _context.IsRefreshing = false;
        }

        /// <summary>
        /// The direction row binds its CommandParameter to ".", so Parameter is the whole StoreInfo
        /// behind the tapped card.
        /// </summary>
        private void OnOpenGetDirection_Tapped(object sender, EventArgs e)
        {
            // Event args of any other type are ignored.
            if (e is TappedEventArgs tappedEvent)
            {
                var storeInfo = tappedEvent.Parameter as StoreInfo;
                _context.OpenGetDirections(storeInfo);
            }
        }
        /// <summary>
        /// Parameter holds the card's bound Telephone value; ToString gives the text passed to
        /// Call.
        /// </summary>
        private void OnCall_Tapped(object sender, EventArgs e)
        {
            if (e is TappedEventArgs tappedEvent)
            {
                _context.Call(tappedEvent.Parameter.ToString());
            }
        }

        /// <summary>
        /// Uses the same Telephone binding as the call row, so WhatsApp is opened for the store's
        /// ordinary phone number.
        /// </summary>
        private void WhatsApp_Tapped(object sender, EventArgs e)
        {
            if (e is TappedEventArgs tappedEvent)
            {
                _context.WhatsAppCall(tappedEvent.Parameter.ToString());
            }
        }

        /// <summary>
        /// Parameter holds the card's bound email value.
        /// </summary>
        private void OnEmail_Tapped(object sender, EventArgs e)
        {
            if (e is TappedEventArgs tappedEvent)
            {
                _context.Email(tappedEvent.Parameter.ToString());
            }
        }

        /// <summary>
        /// Same flow as SfListView_ItemTapped, but for the Xamarin.Forms ItemTappedEventArgs, where
        /// the tapped object is in e.Item.
        /// </summary>
        private async void ListView_ItemTappedAsync(object sender, ItemTappedEventArgs e)
        {
            if (e.Item != null)
            {
                var selectedCategory = (e.Item as StoreInfo).slug;
                await this._context.GotoStoreListPage(selectedCategory.GetCategoryId());
            }
        }

        /// <summary>
        /// The DataTemplate calls this once for each card it needs, so every card gets a fresh tree
        /// and its own gesture recognizers wired to this page's handlers. The card stacks six rows:
        /// image (0), name, distance and address (1), call (2), email (3), WhatsApp (4) and opening
        /// hours (5).
        /// </summary>
        private View CreateStoreTemplate()
        {
            // Store photo
            var storeImage = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                HeightRequest = 180
            };
            // A dynamic resource follows theme changes; this colour fills the 180-unit area until
            // the image loads.
            storeImage.SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-200");
            storeImage.SetBinding(CachedImage.SourceProperty, "ImagePath");

            // Wrapping the image in an SfBorder gives it rounded 15-unit corners and a shadow
            // inside the outer card.
            var imageBorder = new SfBorder
            {
                BackgroundColor = Color.White,
                BorderColor = Color.LightGray,
                BorderWidth = 1,
                CornerRadius = new Thickness(15),
                HasShadow = true,
                Content = storeImage
            };
            Grid.SetColumn(imageBorder, 0);

            var imageGrid = new Grid();
            // Row 0 of cardGrid, matching the first of its six Auto rows.
            Grid.SetRow(imageGrid, 0);
            imageGrid.Children.Add(imageBorder);

            // Name, distance and address
            var directionRow = new Grid { Padding = new Thickness(10) };
            Grid.SetRow(directionRow, 1);
            directionRow.SetDynamicResource(VisualElement.BackgroundColorProperty, "BasePageColor");
            var directionTap = new TapGestureRecognizer();
            directionTap.Tapped += OnOpenGetDirection_Tapped;
            // "." binds to the item itself, so OnOpenGetDirection_Tapped receives the full
            // StoreInfo rather than a single field.
            directionTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            directionRow.GestureRecognizers.Add(directionTap);

            // Font and colour are read once through FindStaticResource when the card is built, so
            // unlike the SetDynamicResource calls they do not follow later resource changes.
            var directionIcon = new Label
            {
                FontSize = 28,
                HorizontalOptions = LayoutOptions.Center,
                Text = "\uE729",
                FontFamily = (string)FindStaticResource("FontIcons"),
                TextColor = (Color)FindStaticResource("PrimaryColor"),
                VerticalTextAlignment = TextAlignment.Start
            };

            var storeNameLabel = new Label
            {
                FontSize = 15,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalTextAlignment = TextAlignment.Center
            };
            storeNameLabel.SetBinding(Label.TextProperty, "Store_Name");
            storeNameLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");

            var nameStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // Inside headerGrid the name sits in row 0 and the distance grid in row 1, so the
            // distance text shows below the store name.
            Grid.SetRow(nameStack, 0);
            nameStack.Children.Add(directionIcon);
            nameStack.Children.Add(storeNameLabel);

            var distanceLabel = new Label { HorizontalOptions = LayoutOptions.Center };
            Grid.SetRow(distanceLabel, 0);
            distanceLabel.SetBinding(Label.TextProperty, "DistanceStr");

            var distanceGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // Row 1 of headerGrid, directly under nameStack.
            Grid.SetRow(distanceGrid, 1);
            Grid.SetColumn(distanceGrid, 0);
            distanceGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            distanceGrid.Children.Add(distanceLabel);

            // Lands in row 0 of directionRow, with addressStack placed in row 1 under it.
            var headerGrid = new Grid();
            headerGrid.Children.Add(nameStack);
            headerGrid.Children.Add(distanceGrid);
            directionRow.Children.Add(headerGrid);

            var addressTitle = new Label
            {
                Text = "Address",
                FontSize = 15
            };
            addressTitle.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");

            var addressLabel = new Label();
            addressLabel.SetBinding(Label.TextProperty, "Address");

            var addressStack = new StackLayout { HorizontalOptions = LayoutOptions.Start };
            Grid.SetRow(addressStack, 1);
            addressStack.Children.Add(addressTitle);
            addressStack.Children.Add(addressLabel);
            directionRow.Children.Add(addressStack);

            // Call
            var callRow = new Grid { Padding = new Thickness(10) };
            Grid.SetRow(callRow, 2);
            callRow.SetDynamicResource(VisualElement.BackgroundColorProperty, "BasePageColor");
            var callTap = new TapGestureRecognizer();
            callTap.Tapped += OnCall_Tapped;
            // The call row passes only the bound Telephone string to OnCall_Tapped.
            callTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "Telephone");
            callRow.GestureRecognizers.Add(callTap);

            var callGrid = new Grid();
            // Star weights 0.2 and 0.8 split the width 1:4; on a 300-unit row that is 60 units for
            // the icon and 240 for the text.
            callGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            callGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) });

            var callIcon = new Label
            {
                FontSize = 28,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Text = "\uE72A",
                TextColor = (Color)FindStaticResource("PrimaryColor"),
                FontFamily = (string)FindStaticResource("FontIcons"),
                VerticalTextAlignment = TextAlignment.Center
            };
            var callIconGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(callIconGrid, 0);
            callIconGrid.Children.Add(callIcon);
            callGrid.Children.Add(callIconGrid);

            var callTitle = new Label
            {
                Text = "Call",
                FontSize = 15,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalTextAlignment = TextAlignment.Center
            };
            callTitle.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");

            var telephoneLabel = new Label();
            telephoneLabel.SetBinding(Label.TextProperty, "Telephone");

            var callStack = new StackLayout { HorizontalOptions = LayoutOptions.Start };
            Grid.SetColumn(callStack, 1);
            callStack.Children.Add(callTitle);
            callStack.Children.Add(telephoneLabel);
            callGrid.Children.Add(callStack);
            callRow.Children.Add(callGrid);

            // Email
            var emailRow = new Grid { Padding = new Thickness(10) };
            Grid.SetRow(emailRow, 3);
            emailRow.SetDynamicResource(VisualElement.BackgroundColorProperty, "BasePageColor");
            var emailTap = new TapGestureRecognizer();
            emailTap.Tapped += OnEmail_Tapped;
            // The email row passes the bound email string to OnEmail_Tapped.
            emailTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "email");
            emailRow.GestureRecognizers.Add(emailTap);

            var emailGrid = new Grid();
            emailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            emailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) });

            var emailIcon = new Label
            {
                FontSize = 28,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Text = "\uE725",
                TextColor = (Color)FindStaticResource("PrimaryColor"),
                FontFamily = (string)FindStaticResource("FontIcons"),
                VerticalTextAlignment = TextAlignment.Center
            };
            var emailIconGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(emailIconGrid, 0);
            emailIconGrid.Children.Add(emailIcon);
            emailGrid.Children.Add(emailIconGrid);

            var emailTitle = new Label
            {
                Text = "Email",
                FontSize = 15,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalTextAlignment = TextAlignment.Start
            };
            emailTitle.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");

            var emailLabel = new Label
            {
                FontSize = 15,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            emailLabel.SetBinding(Label.TextProperty, "email");

            var emailStack = new StackLayout { HorizontalOptions = LayoutOptions.Start };
            Grid.SetColumn(emailStack, 1);
            emailStack.Children.Add(emailTitle);
            emailStack.Children.Add(emailLabel);
            emailGrid.Children.Add(emailStack);
            emailRow.Children.Add(emailGrid);

            // WhatsApp
            var whatsappRow = new Grid { Padding = new Thickness(10) };
            Grid.SetRow(whatsappRow, 4);
            whatsappRow.SetDynamicResource(VisualElement.BackgroundColorProperty, "BasePageColor");
            var whatsappTap = new TapGestureRecognizer();
            whatsappTap.Tapped += WhatsApp_Tapped;
            whatsappTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, "Telephone");
            whatsappRow.GestureRecognizers.Add(whatsappTap);

            var whatsappGrid = new Grid();
            whatsappGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            whatsappGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) });

            var whatsappIcon = new Label
            {
                FontSize = 28,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Text = "\uE744",
                TextColor = (Color)FindStaticResource("PrimaryColor"),
                FontFamily = (string)FindStaticResource("BBQ"),
                VerticalTextAlignment = TextAlignment.Center
            };
            var whatsappIconGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(whatsappIconGrid, 0);
            whatsappIconGrid.Children.Add(whatsappIcon);
            whatsappGrid.Children.Add(whatsappIconGrid);

            var whatsappTitle = new Label
            {
                Text = "Whatsapp",
                FontSize = 15,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalTextAlignment = TextAlignment.Start
            };
            whatsappTitle.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");

            var whatsappLabel = new Label
            {
                FontSize = 15,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            // Shows the same Telephone value that the call row displays.
            whatsappLabel.SetBinding(Label.TextProperty, "Telephone");

            var whatsappStack = new StackLayout { HorizontalOptions = LayoutOptions.Start };
            Grid.SetColumn(whatsappStack, 1);
            whatsappStack.Children.Add(whatsappTitle);
            whatsappStack.Children.Add(whatsappLabel);
            whatsappGrid.Children.Add(whatsappStack);
            whatsappRow.Children.Add(whatsappGrid);

            // Opening hours
            var hoursRow = new Grid();
            // Row 5 has no gesture recognizer, so tapping the hours does nothing.
            Grid.SetRow(hoursRow, 5);
            hoursRow.SetDynamicResource(VisualElement.BackgroundColorProperty, "BasePageColor");

            var hoursTitle = new Label
            {
                Text = "Operation Hour",
                FontSize = 15,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalTextAlignment = TextAlignment.Center
            };
            hoursTitle.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");

            // Two Auto rows hold the day labels in column 0 and the bound hours in column 1; the
            // columns are created implicitly by the Grid.SetColumn calls.
            var hoursGrid = new Grid();
            hoursGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            hoursGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var weekdayTitle = new Label { Text = "Monday to Saturday" };
            Grid.SetRow(weekdayTitle, 0);
            Grid.SetColumn(weekdayTitle, 0);
            hoursGrid.Children.Add(weekdayTitle);

            var weekdayHours = new Label();
            Grid.SetRow(weekdayHours, 0);
            Grid.SetColumn(weekdayHours, 1);
            // The "Monday to Saturday" line shows only the item's Monday value, so one string
            // covers all six days.
            weekdayHours.SetBinding(Label.TextProperty, "Monday");
            hoursGrid.Children.Add(weekdayHours);

            var sundayTitle = new Label { Text = "Sunday" };
            Grid.SetRow(sundayTitle, 1);
            Grid.SetColumn(sundayTitle, 0);
            hoursGrid.Children.Add(sundayTitle);

            var sundayHours = new Label();
            Grid.SetRow(sundayHours, 1);
            Grid.SetColumn(sundayHours, 1);
            // Sunday has its own bound value in the second row.
            sundayHours.SetBinding(Label.TextProperty, "Sunday");
            hoursGrid.Children.Add(sundayHours);

            var hoursStack = new StackLayout { HorizontalOptions = LayoutOptions.Start };
            Grid.SetColumn(hoursStack, 0);
            hoursStack.Children.Add(hoursTitle);
            hoursStack.Children.Add(hoursGrid);

            var hoursContent = new Grid();
            hoursContent.Children.Add(hoursStack);
            hoursRow.Children.Add(hoursContent);

            // Card
            var cardGrid = new Grid
            {
                RowSpacing = 1,
                VerticalOptions = LayoutOptions.Center
            };
            // Six Auto rows match the row indices 0 to 5 set on the children; RowSpacing 1 leaves
            // a 1-unit gap between rows where the white SfBorder background shows through.
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            cardGrid.Children.Add(imageGrid);
            cardGrid.Children.Add(directionRow);
            cardGrid.Children.Add(callRow);
            cardGrid.Children.Add(emailRow);
            cardGrid.Children.Add(whatsappRow);
            cardGrid.Children.Add(hoursRow);

            // The outer border is the template's root view; its 8-unit margin spaces adjacent
            // cards in the list.
            return new SfBorder
            {
                Margin = new Thickness(8),
                Padding = new Thickness(10),
                BackgroundColor = Color.White,
                BorderColor = Color.LightGray,
                BorderWidth = 1,
                CornerRadius = new Thickness(15),
                HasShadow = true,
                Content = cardGrid
            };
        }

        /// <summary>
        /// Looks in the page's own Resources first and then in the application's resources. The
        /// application lookup uses the ResourceDictionary indexer, which throws
        /// KeyNotFoundException for a key that is missing there.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            // The theme's fonts are OnPlatform values, which a plain cast to string does not convert.
            var resource = Application.Current.Resources[key];
            // Casting OnPlatform<string> to string picks the value for the running platform. Any
            // other resource, such as the PrimaryColor value, is returned unchanged for the caller
            // to cast.
            return resource is OnPlatform<string> onPlatform ? (string)onPlatform : resource;
        }
    }
}
