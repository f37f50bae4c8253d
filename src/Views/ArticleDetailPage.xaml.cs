/*
 * Shows an article's details and opens a full-screen photo viewer for one image when a tap passes
 * that image's URL as its parameter.
 */
using System;
using System.Collections.Generic;

using Elvirix.ViewModels;

using Stormlion.PhotoBrowser;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArticleDetailPage : ContentPage
    {
        /// <summary>
        /// The cast runs on each read and throws if BindingContext is not an
        /// ArticleDetailViewModel.
        /// </summary>
        ArticleDetailViewModel _context => (ArticleDetailViewModel)BindingContext;

        public ArticleDetailPage()
        {
            InitializeComponent();
        }

        protected void OnImageViewTapped(object sender, EventArgs e)
        {
            // A missing tap parameter yields null here, which the next check turns into no action.
            var imageUrl = ((TappedEventArgs)e).Parameter?.ToString();
            if (string.IsNullOrEmpty(imageUrl))
                return;

            var photoBrowser = new PhotoBrowser()
            {
                Photos = new List<Photo>
                {
                    new Photo() { URL = imageUrl }
                },
                ActionButtonPressed = i=>PhotoBrowser.Close(),
                EnableGrid = false
            };
            photoBrowser.Show();
        }
    }
}
