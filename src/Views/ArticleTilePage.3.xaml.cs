using System;
using Elvirix.DataTransferObjects;
using Elvirix.Models;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using PanCardView.EventArgs;
using Elvirix.Controls;
using Prism.Navigation;
using Elvirix.Constants;
using Syncfusion.XForms.Border;

namespace Elvirix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class ArticleTilePage : ContentPage
    {
        public ArticleTilePage()
        {
            InitializeComponent();
            this.BackgroundColor = Color.WhiteSmoke;
        }

        private DataTemplate CreateSliderItemTemplate()
        {
            // The factory runs once per realised item, so each item gets its own recognizers and
            // handlers.
            return new DataTemplate(() =>
            {
                var grid = new Grid { StyleId = "Grid" };

                var tapGesture = new TapGestureRecognizer();
                // The item template's own BindingContext is the article, so the parameter comes
                // from the carousel's context and carries the current slide position, not the
                // tapped item.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("BindingContext.CurrentIndex", source: sliders));
                tapGesture.Tapped += OnSliderItemTapped;
                grid.GestureRecognizers.Add(tapGesture);

                var image = new Image
                {
                    Aspect = Aspect.Fill,
                    HeightRequest = 180d
                };
                // A dynamic resource follows later changes to "Gray-200". The colour shows
                // wherever the image is not drawn.
                image.SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-200");
                image.SetBinding(Image.SourceProperty, "jetpack_featured_media_url");
                grid.Children.Add(image);

                return grid;
            });
        }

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
                // "." binds the parameter to the tapped category item itself.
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
                // The item's BindingContext has no such command, so it is read from the list's
                // context. No CommandParameter is bound, so the command receives null. This
                // recognizer sits on the border while the item recognizer sits on the inner grid.
                commandTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ViewPostCategoriesCommand", source: ListPostCategories));
                border.GestureRecognizers.Add(commandTapGesture);

                return border;
            });
        }

        private void OnSliderItemTapped(Object parameter, EventArgs eventArgs)
        {
            
        }

        private void PostCategories_Tapped(Object parameter, EventArgs eventArgs)
        {

        }
    }
}
