/*
 * Loads a card's transactions when the page is navigated to with a "Card" parameter that holds a
 * CardData. The fetch runs on a background task, IsBusy is set for the length of the request, and
 * the result replaces TransactionDetails.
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
    public class TransactionHistoryViewModel : BaseViewModel
    {
        private readonly IElvirixService _elvirixService;

        public TransactionHistoryViewModel(INavigationService navigationService, 
                                            IAuthenticationService authenticationService,
                                            IElvirixService elvirixService)
            : base(navigationService, authenticationService)
        {
            _elvirixService = elvirixService;
            ItemSelectedCommand = new Command(ItemSelected);
        }


        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            if (parameters["Card"] != null)
            {
                // The as-cast yields null for a value of any other type. That case is dropped
                // without an error, and the list stays as it was.
                var cardData = parameters["Card"] as Elvirix.Models.CardData;
                // Task.Run starts the load without awaiting it, so OnNavigatedTo returns before
                // the data arrives. The view fills in when TransactionDetails changes.
                if (cardData!=null)
                    Task.Run(async () =>
                    {
                        await GetCardTransactions(cardData.CardNumber);
                    });

            }
        }
        /// <summary>
        /// The finally block clears IsBusy after success, after a null result and after a swallowed
        /// exception alike. A null result or any exception leaves the previous TransactionDetails
        /// in place.
        /// </summary>
        private async Task GetCardTransactions(string cardNumber)
        {
            try
            {
                IsBusy = true;
                var transactions = await _elvirixService.GetCardTransactions(cardNumber);

                if (transactions!=null)
                {
                    // A new collection built from the result is assigned as a whole, so one
                    // property change tells the view to rebind.
                    this.TransactionDetails = new ObservableCollection<CardTransactionDetail>(transactions);
                }

            }
            catch (Exception)
            {
                //Do nothing
            }
            finally
            {
                IsBusy = false;
            }
        }

        
        private ObservableCollection<CardTransactionDetail> _transactionDetails;
        public ObservableCollection<CardTransactionDetail> TransactionDetails
        {
            get { return _transactionDetails; }
            set
            {
                SetProperty(ref _transactionDetails, value);
            }
        }

        public Command ItemSelectedCommand { get; set; }

        private void ItemSelected(object selectedItem)
        {

        }
    }
}
