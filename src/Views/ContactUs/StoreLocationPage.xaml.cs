using System;
using Elvirix.Helpers;
using Elvirix.Models;
using Xamarin.Forms;
using System.Threading.Tasks;


namespace Elvirix.Views.ContactUs
{
    public partial class StoreLocationPage : ContentPage
    {
        /// <summary>
        /// BindingContext is read on every access, so this is null until the XAML or the navigation
        /// framework sets a StoreLocationViewModel; every handler below depends on that.
        /// </summary>
        private StoreLocationViewModel _context => this.BindingContext as StoreLocationViewModel;

        public StoreLocationPage()
        {
            InitializeComponent();
            // InitData runs on a thread-pool thread and is not awaited, so the constructor returns
            // before data loads and any exception stays inside the discarded task.
            _ = Task.Run(async () => await _context.InitData());
        }

        private async void SfListView_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            if (e.ItemData != null)
            {
                var selectedCategory = (e.ItemData as StoreInfo).slug;
                await this._context.GotoStoreListPage(selectedCategory.GetCategoryId());
            }
        }

        private async void Handle_Refreshing(object sender, EventArgs e)
        {
            // IsRefreshing is set on both sides of the await so the pull-to-refresh indicator
            // stays visible until LoadData finishes.
            _context.IsRefreshing = true;
            await _context.LoadData();
            _context.IsRefreshing = false;
        }

        private void OnOpenGetDirection_Tapped(object sender, EventArgs e)
        {
            if (e is TappedEventArgs ee)
            {
                var storeInfo = ee.Parameter as StoreInfo;
                _context.OpenGetDirections(storeInfo);
            }
        }
        private void OnCall_Tapped(object sender, EventArgs e)
        {
            if (e is TappedEventArgs ee)
            {
                // The gesture's CommandParameter must be non-null, because ToString is called on
                // it directly.
                _context.Call(ee.Parameter.ToString());
            }
        }

        private void Whatapps_Tapped(object sender, EventArgs e)
        {
            if (e is TappedEventArgs ee)
            {
                _context.WhatappsCall(ee.Parameter.ToString());
            }
        }

        private void OnEmail_Tapped(object sender, EventArgs e)
        {
            if (e is TappedEventArgs ee)
            {
                _context.Email(ee.Parameter.ToString());
            }
        }

        private async void ListView_ItemTappedAsync(object sender, ItemTappedEventArgs e)
        {
            if (e.Item != null)
            {
                var selectedCategory = (e.Item as StoreInfo).slug;
                await this._context.GotoStoreListPage(selectedCategory.GetCategoryId());
            }
        }
    }
}
