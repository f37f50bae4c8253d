/*
 * Fetches the vouchers for a card number passed in through navigation and exposes them as
 * Vouchers, with IsBusy set during the request. RedemptionPin is a bindable string that this class
 * stores but does not otherwise use.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Elvirix.Model;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;

namespace Elvirix.ViewModels
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class VoucherBarViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;

        public VoucherBarViewModel(INavigationService navigationService, 
                                    IAuthenticationService authenticationService,
                                    IElvirixService elvirixService)
            : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
        }

        public ObservableCollection<VoucherItem> _vouchers;

        public ObservableCollection<VoucherItem> Vouchers
        {
            get { return _vouchers; }
            set
            {
                SetProperty(ref _vouchers, value);
            }
        }


        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // The card number's ToString runs inside the background task, after this null check.
            // The load is not awaited, so navigation completes before the vouchers arrive.
            if (parameters["CardNumber"] != null)
            {

                Task.Run(async () =>
                {
                    await LoadData(parameters["CardNumber"].ToString());

                });

            }
        }

        private async Task LoadData(string cardNumber)
        {
            try
            {
                IsBusy = true;
                var vouchers = await _elvirixService.GetVouchers(cardNumber);

                // Vouchers is replaced only when a response exists and HasData is true. Otherwise,
                // or after an exception, the earlier list stays, and IsBusy is still cleared in
                // finally.
                if (vouchers != null && vouchers.HasData)
                {
                    Vouchers = new ObservableCollection<VoucherItem>(vouchers.Rewards);
                }

            }
            catch (Exception)
            {
                //Do Nothing
            }
            finally
            {
                IsBusy = false;
            }
            
        }

        private string _redemptionPin;

        public string RedemptionPin
        {
            get { return _redemptionPin; }
            set
            {
                SetProperty(ref _redemptionPin, value);
            }
        }
    }

}
