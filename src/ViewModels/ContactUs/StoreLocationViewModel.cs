/*
 * Loads the store list from GetStoreInfo into Stores and hands one store detail at a time to other
 * apps through Device.OpenUri. InitData and LoadData run the same load, so either serves for the
 * first show or a refresh, and NavigationViewModel reaches it through GetStoreLocation. Each
 * contact method builds a URI from a single value: a phone number for tel: or WhatsApp, an address
 * for Google Maps, and an e-mail for mailto:.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Elvirix.Models;
using Elvirix.Services.Interfaces;
using Elvirix.ViewModels;
using Prism.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Elvirix.ViewModels.ContactUs
{
    /// <summary>
    /// The shop's stores (Contact Us tab): each store can be called, e-mailed, messaged on
    /// WhatsApp or found on the map.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class StoreLocationViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;
        private ObservableCollection<StoreInfo> _stores;
        /// <summary>
        /// Bindable for a pull-to-refresh view; LoadData itself doesn't set it.
        /// </summary>
        private bool _isRefreshing;

        #region Constructor

        public StoreLocationViewModel(INavigationService navigationService, IAuthenticationService authenticationService, IElvirixService elvirixService) : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
        }

        #endregion Constructor

        #region Property

        public ObservableCollection<StoreInfo> Stores
        {
            get { return _stores; }
            set { SetProperty(ref _stores, value); }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { SetProperty(ref _isRefreshing, value); }
        }

        #endregion Property

        #region Method

        public Task InitData() => LoadData();

        /// <summary>
        /// A null result or a failed request keeps the previous list.
        /// </summary>
        public async Task LoadData()
        {
            try
            {
                var stores = await _elvirixService.GetStoreInfo();
                if (stores != null)
                {
                    // A new collection replaces the old one, so bindings see a single property
                    // change.
                    Stores = new ObservableCollection<StoreInfo>(stores);
                }
            }
            catch (Exception)
            {

            }
        }

        public void OpenGetDirections(StoreInfo storeInfo)
        {
            // The address is escaped so characters like spaces and '&' can't break the query
            // string; for example, "A & B" becomes A%20%26%20B.
            Device.OpenUri(new Uri("https://www.google.com/maps/dir/?api=1&destination=" + Uri.EscapeDataString(storeInfo.Address)));
        }

        public void Call(string telephone)
        {
            // tel: opens the phone's dialler with the number filled in; unlike the map address,
            // the number is inserted as given.
            Device.OpenUri(new Uri(string.Format("tel:{0}", telephone)));
        }

        public void Email(string email)
        {
            Device.OpenUri(new Uri(string.Format("mailto:{0}", email)));
        }

        public void WhatsAppCall(string telephone)
        {
            // Opens a WhatsApp chat with that number through its URL scheme; the number is
            // inserted as given.
            Device.OpenUri(new Uri(string.Format("whatsapp://send/?phone={0}", telephone)));
        }

        /// <summary>
        /// Opens the articles of the store's own category.
        /// </summary>
        public Task GotoStoreListPage(int? categoryId) => GotoArticlesListPage(categoryId);

        #endregion Method
    }
}
