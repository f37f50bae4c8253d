/*
 * Builds the whole page in code: a member card or a sign-in prompt, an auto-advancing article
 * carousel, a list of post categories and a social-media panel, all bound to the page's view
 * model. Labels, images and visibility bind to view-model properties, and taps bind to view-model
 * commands or go through handlers here that call its navigation methods. The constructor builds
 * the layout, then starts a background task that loads categories and then data. Each time the
 * page appears, it fetches the member's first card again.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using Elvirix.Controls;
using Elvirix.Converters;
using Elvirix.Helpers;
using Elvirix.Resources.Texts;
using FFImageLoading.Forms;
using PanCardView;
using PanCardView.Controls;
using Prism.Mvvm;
using Syncfusion.XForms.Border;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticleTilePage : ContentPage
    {
        /// <summary>
        /// Casts BindingContext again on every access, so it follows whatever view model the Prism
        /// autowire call in InitializeComponent assigned.
        /// </summary>
        private Elvirix.ViewModels.ArticleTileViewModel _context => (Elvirix.ViewModels.ArticleTileViewModel)BindingContext;
        private Grid giftGrid;
        private Grid signinGrid;
        private CoverFlowView sliders;
        private AspectRatioSlider articlesSlider;
        private StackLayout ListPostCategories;

        public ArticleTilePage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
            this.BackgroundColor = Color.WhiteSmoke;
            // Runs after InitializeComponent because _context needs the autowired BindingContext.
            // LoadCategories is awaited so that LoadData starts only after it finishes.
            Task.Run(async () =>
            {
                await _context.LoadCategories();
                _context.LoadData();
            });
        }

        /// <summary>
        /// Page resources, including the indicator styles, are added before any GetResource call
        /// that needs them. Row 0 of the content grid holds both the member frame and the sign-in
        /// frame; their visibility binds to MemberAuthenticated and MemberNotAuthenticated, so one
        /// shows at a time. The carousel, categories and social panel sit in rows 1 to 3. A line
        /// height of -1 on non-Android platforms leaves the default spacing.
        /// </summary>
        private void InitializeComponent()
        {
            var styles = new ResourceDictionary();
            styles.SetAndLoadSource(new Uri("Styles.xaml", UriKind.RelativeOrAbsolute), "Views/Styles.xaml", typeof(ArticleTilePage).GetTypeInfo().Assembly, null);
            var pageResources = new ResourceDictionary();
            pageResources.MergedDictionaries.Add(styles);
            pageResources.Add("BoolToStringConverter", new BooleanToStringConverter());

            SetDynamicResource(BackgroundColorProperty, "Gray-100");
            ViewModelLocator.SetAutowireViewModel(this, true);
            NavigationPage.SetHasNavigationBar(this, false);
            Shell.SetNavBarIsVisible(this, false);
            Resources.Add(pageResources);

            var activeIndicator = new Style(typeof(Frame));
            activeIndicator.Setters.Add(new Setter { Property = BackgroundColorProperty, Value = new Xamarin.Forms.Internals.DynamicResource("PrimaryColor") });
            Resources.Add("ActiveIndicator", activeIndicator);

            var inactiveIndicator = new Style(typeof(Frame));
            inactiveIndicator.Setters.Add(new Setter { Property = BackgroundColorProperty, Value = Color.Transparent });
            inactiveIndicator.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = Color.Black });
            Resources.Add("InactiveIndicator", inactiveIndicator);

            double lineHeight = Device.RuntimePlatform == Device.Android ? 1.25 : -1;
            double mediumSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));

            var contentGrid = new Grid();
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Member card: points, card image and vouchers
            var pointsLabel = new Label
            {
                Text = "Points",
                FontSize = 15,
                FontFamily = (string)GetResource("Montserrat-Regular"),
                TextColor = Color.Black,
                LineHeight = lineHeight,
                HorizontalOptions = LayoutOptions.Center
            };

            var pointBalanceLabel = new Label
            {
                FontFamily = (string)GetResource("Montserrat-Bold"),
                TextColor = Color.Black,
                FontSize = mediumSize,
                FontAttributes = FontAttributes.None,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            pointBalanceLabel.SetBinding(Label.TextProperty, "MyFirstCard.PointBalance");

            var pointsStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children = { pointsLabel, pointBalanceLabel }
            };
            Grid.SetColumn(pointsStack, 0);
            Grid.SetRow(pointsStack, 0);
            pointsStack.GestureRecognizers.Add(CreateTap("MemberInfoCommand"));

            var pointsBorder = new SfBorder
            {
                BorderWidth = 2,
                CornerRadius = new Thickness(5, 5, 5, 5),
                BorderColor = (Color)GetResource("PrimaryColor"),
                VerticalOptions = LayoutOptions.Center,
                Content = pointsStack
            };

            var cardImage = new Image { Aspect = Aspect.AspectFit };
            Grid.SetColumn(cardImage, 1);
            cardImage.SetBinding(Image.SourceProperty, "MyFirstCard.CardImage");

            var vouchersLabel = new Label
            {
                Text = (string)new TranslateExtension { Text = "Vouchers" }.ProvideValue(null),
                FontSize = 15,
                FontFamily = (string)GetResource("Montserrat-Regular"),
                TextColor = Color.Black,
                LineHeight = lineHeight,
                HorizontalOptions = LayoutOptions.Center
            };

            var voucherCountLabel = new Label
            {
                FontFamily = (string)GetResource("Montserrat-Bold"),
                TextColor = Color.Black,
                FontSize = mediumSize,
                FontAttributes = FontAttributes.None,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            voucherCountLabel.SetBinding(Label.TextProperty, "VoucherCount");

            var vouchersStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children = { vouchersLabel, voucherCountLabel }
            };
            Grid.SetColumn(vouchersStack, 2);
            Grid.SetRow(vouchersStack, 0);
            vouchersStack.GestureRecognizers.Add(CreateTap("MyVoucherCommand"));

            var vouchersBorder = new SfBorder
            {
                BorderWidth = 2,
                CornerRadius = new Thickness(5, 5, 5, 5),
                BorderColor = (Color)GetResource("PrimaryColor"),
                VerticalOptions = LayoutOptions.Center,
                Content = vouchersStack
            };
            Grid.SetColumn(vouchersBorder, 2);
            Grid.SetRow(vouchersBorder, 0);

            var cardGrid = new Grid();
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.35, GridUnitType.Star) });
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.25, GridUnitType.Star) });
            cardGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.35, GridUnitType.Star) });
            cardGrid.GestureRecognizers.Add(CreateTap("MemberInfoCommand"));
            cardGrid.Children.Add(pointsBorder);
            cardGrid.Children.Add(cardImage);
            cardGrid.Children.Add(vouchersBorder);

            var cardBorder = new SfBorder
            {
                BorderWidth = 0,
                VerticalOptions = LayoutOptions.Center,
                Content = cardGrid
            };

            giftGrid = new Grid();
            giftGrid.Children.Add(cardBorder);

            var authenticatedFrame = new CustomShadowFrame
            {
                VerticalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0),
                BackgroundColor = Color.Transparent,
                CornerRadius = 5,
                HasShadow = true,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = giftGrid
            };
            Grid.SetRow(authenticatedFrame, 0);
            authenticatedFrame.SetBinding(IsVisibleProperty, "MemberAuthenticated");
            authenticatedFrame.SetDynamicResource(Frame.BorderColorProperty, "Gray-White");
            contentGrid.Children.Add(authenticatedFrame);

            // Sign-in prompt for guests
            var loyaltyImage = new CachedImage
            {
                Aspect = Aspect.AspectFill,
                Opacity = 0.6,
                Source = "customer_loyalty.png"
            };
            loyaltyImage.SetDynamicResource(BackgroundColorProperty, "Gray-200");

            var loyaltyBorder = new SfBorder
            {
                CornerRadius = new Thickness(5),
                BorderWidth = 0,
                Content = loyaltyImage
            };

            var signInLabel = new Label
            {
                Margin = new Thickness(16),
                FontFamily = (string)GetResource("Montserrat-Bold"),
                FontSize = 16,
                LineBreakMode = LineBreakMode.TailTruncation,
                LineHeight = lineHeight,
                MaxLines = 2,
                Text = (string)new TranslateExtension { Text = "Sign In Now" }.ProvideValue(null),
                WidthRequest = 150
            };
            signInLabel.SetDynamicResource(Label.TextColorProperty, "Gray-White");

            var signInBorder = new SfBorder
            {
                BorderWidth = 0,
                HorizontalOptions = LayoutOptions.End,
                Opacity = 0.7,
                VerticalOptions = LayoutOptions.Center,
                Content = signInLabel
            };
            signInBorder.SetDynamicResource(SfBorder.BackgroundColorProperty, "PrimaryColor");

            signinGrid = new Grid();
            signinGrid.GestureRecognizers.Add(CreateTap("SignInCommand"));
            signinGrid.Children.Add(loyaltyBorder);
            signinGrid.Children.Add(signInBorder);

            var notAuthenticatedFrame = new CustomShadowFrame
            {
                VerticalOptions = LayoutOptions.Fill,
                Margin = new Thickness(20, 10, 20, 0),
                Padding = new Thickness(0),
                CornerRadius = 5,
                HasShadow = true,
                HeightRequest = 90,
                Content = signinGrid
            };
            Grid.SetRow(notAuthenticatedFrame, 0);
            notAuthenticatedFrame.SetBinding(IsVisibleProperty, "MemberNotAuthenticated");
            notAuthenticatedFrame.SetDynamicResource(BackgroundColorProperty, "Gray-White");
            notAuthenticatedFrame.SetDynamicResource(Frame.BorderColorProperty, "Gray-White");
            contentGrid.Children.Add(notAuthenticatedFrame);

            // Article carousel
            sliders = new CoverFlowView
            {
                Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 0, 0, 20) : new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            sliders.SetValue(CardsView.IsAutoNavigatingAnimationEnabledProperty, true);
            sliders.SetValue(CardsView.IsCyclicalProperty, true);
            sliders.SetValue(CardsView.IsPanSwipeEnabledProperty, true);
            sliders.SetValue(CardsView.IsUserInteractionEnabledProperty, true);
            sliders.SetBinding(CardsView.ItemsSourceProperty, "Sliders");
            sliders.SetValue(CoverFlowView.PositionShiftValueProperty, 0d);
            sliders.SetBinding(CardsView.SelectedIndexProperty, "CurrentIndex");
            sliders.SetValue(CardsView.SlideShowDurationProperty, 5000);
            sliders.SetValue(CardsView.ItemTemplateProperty, CreateSliderItemTemplate());

            var indicators = new IndicatorsControl
            {
                HeightRequest = 20,
                SelectedIndicatorStyle = (Style)GetResource("ActiveIndicator"),
                UnselectedIndicatorStyle = (Style)GetResource("InactiveIndicator")
            };
            indicators.SetValue(IndicatorsControl.ToFadeDurationProperty, 5000);
            sliders.Children.Add(indicators);

            articlesSlider = new AspectRatioSlider
            {
                BackgroundColor = Color.White,
                HeightRequest = 220,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = sliders
            };
            Grid.SetRow(articlesSlider, 2);
            articlesSlider.SetValue(AspectRatioSlider.AspectRatioProperty, 0.4);

            var sliderGrid = new Grid { RowSpacing = 0 };
            Grid.SetRow(sliderGrid, 1);
            sliderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            sliderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            sliderGrid.Children.Add(articlesSlider);
            contentGrid.Children.Add(sliderGrid);

            // Article categories
            ListPostCategories = new StackLayout();
            ListPostCategories.SetBinding(BindableLayout.ItemsSourceProperty, "PostCategories");
            BindableLayout.SetItemTemplate(ListPostCategories, CreatePostCategoryTemplate());

            var categoriesGrid = new Grid { VerticalOptions = LayoutOptions.Fill };
            Grid.SetRow(categoriesGrid, 2);
            categoriesGrid.Children.Add(ListPostCategories);
            contentGrid.Children.Add(categoriesGrid);

            // Social media panel
            var followLabel = new Label
            {
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Text = "Follow Us!",
                FontSize = 15,
                FontFamily = (string)GetResource("Montserrat-Bold")
            };

            var newsLabel = new Label
            {
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Text = "Get news, inspiration and much more",
                FontSize = 12,
                FontFamily = (string)GetResource("Montserrat-Medium")
            };

            var followStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Children = { followLabel, newsLabel }
            };
            Grid.SetRow(followStack, 0);

            var facebookGrid = new Grid { Padding = new Thickness(0, 0, 8, 0) };
            facebookGrid.GestureRecognizers.Add(CreateTap("FacebookCommand"));
            facebookGrid.Children.Add(new CachedImage { Source = "fbmin.png" });

            var instagramGrid = new Grid { Padding = new Thickness(8, 0, 8, 0) };
            instagramGrid.GestureRecognizers.Add(CreateTap("InstagramCommand"));
            instagramGrid.Children.Add(new CachedImage { Source = "igmin.png" });

            var youtubeGrid = new Grid { Padding = new Thickness(8, 0, 8, 0) };
            youtubeGrid.GestureRecognizers.Add(CreateTap("YoutubeCommand"));
            youtubeGrid.Children.Add(new CachedImage { Source = "ytubemin.png" });

            var socialStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Children = { facebookGrid, instagramGrid, youtubeGrid }
            };
            Grid.SetRow(socialStack, 1);

            var socialGrid = new Grid();
            socialGrid.Children.Add(followStack);
            socialGrid.Children.Add(socialStack);

            var socialBorder = new SfBorder
            {
                Padding = new Thickness(0),
                BackgroundColor = Color.White,
                BorderColor = (Color)GetResource("PrimaryColor"),
                BorderWidth = 1,
                CornerRadius = new Thickness(15, 15, 15, 15),
                HasShadow = true,
                Content = socialGrid
            };

            var socialContainer = new Grid
            {
                HeightRequest = 100,
                Margin = new Thickness(0, 10, 0, 0)
            };
            Grid.SetRow(socialContainer, 3);
            socialContainer.Children.Add(socialBorder);
            contentGrid.Children.Add(socialContainer);

            var scrollView = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = contentGrid
            };

            var rootGrid = new Grid();
            rootGrid.Children.Add(scrollView);

            Content = rootGrid;
        }

        /// <summary>
        /// Binds Command by path to the inherited BindingContext, so a tap runs the view-model
        /// command of that name. Each call makes a new recognizer because one recognizer is
        /// attached to one view.
        /// </summary>
        private static TapGestureRecognizer CreateTap(string commandPath)
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            return tap;
        }

        /// <summary>
        /// Searches the page's resources first, including the merged Styles dictionary. It then
        /// falls back to the application's dictionary, whose indexer throws KeyNotFoundException
        /// for a key found in neither.
        /// </summary>
        private object GetResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // The theme's fonts are OnPlatform values, which a plain cast to string does not convert.
            var resource = Application.Current.Resources[key];
            return resource is OnPlatform<string> onPlatform ? (string)onPlatform : resource;
        }

        /// <summary>
        /// Builds one view per item in the view model's Sliders collection, showing that item's
        /// featured image.
        /// </summary>
        private DataTemplate CreateSliderItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid { StyleId = "Grid" };

                var tapGesture = new TapGestureRecognizer();
                // Each slide's BindingContext is the slide item, so the carousel is used as the
                // source to reach the view model's CurrentIndex. OnSliderItemTapped ignores this
                // parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("BindingContext.CurrentIndex", source: sliders));
                tapGesture.Tapped += OnSliderItemTapped;
                grid.GestureRecognizers.Add(tapGesture);

                var image = new Image
                {
                    Aspect = Aspect.Fill,
                    HeightRequest = 180d
                };
                image.SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-200");
                image.SetBinding(Image.SourceProperty, "jetpack_featured_media_url");
                grid.Children.Add(image);

                return grid;
            });
        }

        /// <summary>
        /// Builds one tile per PostCategories item, with two recognizers: the inner grid sends the
        /// tapped Post to PostCategories_Tapped, and the border binds ViewPostCategoriesCommand.
        /// </summary>
        private DataTemplate CreatePostCategoryTemplate()
        {
            return new DataTemplate(() =>
            {
                var border = new SfBorder
                {
                    Padding = new Thickness(0d),
                    BorderColor = Color.LightGray,
                    BorderWidth = 1d,
                    HasShadow = true
                };
                border.SetValue(SfBorder.BackgroundColorProperty, Color.White);

                var grid = new Grid();

                var itemTapGesture = new TapGestureRecognizer();
                itemTapGesture.Tapped += PostCategories_Tapped;
                // "." makes the parameter the Post item itself, which PostCategories_Tapped casts
                // to read its slug.
                itemTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                grid.GestureRecognizers.Add(itemTapGesture);

                var image = new Image
                {
                    Aspect = Aspect.Fill,
                    HeightRequest = 220d
                };
                image.SetBinding(Image.SourceProperty, "jetpack_featured_media_url");
                grid.Children.Add(image);

                border.Content = grid;

                var commandTapGesture = new TapGestureRecognizer();
                // The item's BindingContext is a Post, so the command is taken from the list's
                // BindingContext, the view model.
                commandTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ViewPostCategoriesCommand", source: ListPostCategories));
                border.GestureRecognizers.Add(commandTapGesture);

                return border;
            });
        }

        /// <summary>
        /// Refreshes the first card on a background thread every time the page appears, not only on
        /// the first appearance.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            Task.Run(async () =>
            {
                await _context.GetFirstCard();
            });
        }
        private async void OnSliderItemTapped(object sender, EventArgs e)
        {
            await _context.GotoSlideDetailPage();
        }
        /// <summary>
        /// Chooses the destination by slug. For example, "outlet" opens store locations, while
        /// "news" goes through GetCategoryId to open that category's article list.
        /// </summary>
        private async void PostCategories_Tapped(object sender, EventArgs e)
        {
            var tappedEvent = e as TappedEventArgs;
            if (tappedEvent != null)
            {
                var slug = (tappedEvent.Parameter as Models.Posts.Post).slug;
                // The "promotion" slug opens the promotion page and "outlet" the store locations
                // instead of an article list.
                if (slug == "promotion")
                {
                    await _context.GotoPromotionPage();
                }
                else if (slug == "outlet")
                {
                    await _context.GotoStoreLocationPage();
                }
                else
                {
                    await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(slug));
                }
            }
        }

        /// <summary>
        /// Routes like PostCategories_Tapped, but without the "promotion" case, so a "promotion"
        /// slug goes to its article list.
        /// </summary>
        private async void SfListView_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            if (e.ItemData != null)
            {
                var slug = (e.ItemData as Models.Posts.Post).slug;
                if (slug == "outlet")
                {
                    await _context.GotoStoreLocationPage();
                }
                else
                {
                    await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(slug));
                }
            }
        }

        /// <summary>
        /// Each of these handlers ignores the tapped item and opens the article list for one fixed
        /// slug from GlobalSettings.Slug.
        /// </summary>
        private async void SfListView_EventsTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Event));
        }

        private async void SfListView_NewsTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.News));
        }

        private async void SfListView_PostCategoriesTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Postcategory));
        }

        private async void SfListView_PromotionsTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Promotion));
        }

        private async void SfListView_UncategorizesTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Uncategorized));
        }

        /// <summary>
        /// Same routing as SfListView_ItemTapped, for the built-in ListView tap event arguments.
        /// </summary>
        private async void ListView_ItemTappedAsync(object sender, ItemTappedEventArgs e)
        {
            if (e.Item != null)
            {
                var slug = (e.Item as Models.Posts.Post).slug;
                if (slug == "outlet")
                {
                    await _context.GotoStoreLocationPage();
                }
                else
                {
                    await _context.GotoArticlesListPage(ElvirixHelpers.GetCategoryId(slug));
                }
            }
        }
    }
}
