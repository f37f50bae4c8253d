/*
 * Drives a three-page onboarding walkthrough made of a fixed list of Boarding pages, a
 * SelectedIndex that the view and the Next command move forward, and button state derived from
 * that index. Every set of SelectedIndex reruns ValidateSelection, which shows NEXT with Skip
 * visible before the last page and DONE with Skip hidden on it. Next advances one page until the
 * last, then navigates to the main page stack, which Skip does at once. Separately, walkthrough
 * posts and categories can be fetched from the service, with the categories cached in
 * GlobalSettings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Elvirix.Extensions;
using Elvirix.Helpers;
using Elvirix.Models.Onboarding;
using Elvirix.Models.Posts;
using Elvirix.Resources.Texts;
using Elvirix.Models;
using Elvirix.Services.Interfaces;
using Plugin.Multilingual;
using Plugin.Settings;
using Prism.Navigation;
using Xamarin.Forms;

namespace Elvirix.ViewModels.Onboarding
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class OnBoardingGradientViewModel : BaseViewModel
    {
        private IElvirixService _elvirixService;
        private ObservableCollection<Post> _sliders;

        public ICommand SkipCommand { get; set; }

        public ICommand NextCommand { get; set; }

        private ObservableCollection<Boarding> boardings;
        /// <summary>
        /// Starts at 0, the first Boarding. The button fields below already match that state, so no
        /// initial ValidateSelection call is needed while there is more than one page.
        /// </summary>
        private int selectedIndex = 0;
        private string nextButtonText = "NEXT";
        private bool isSkipButtonVisible = true;

        public OnBoardingGradientViewModel(INavigationService navigationService,
                                            IAuthenticationService authenticationService,
                                            IElvirixService elvirixService) : base(navigationService, authenticationService)
        {
            this._elvirixService = elvirixService;

            // There are three entries, so the valid indices are 0 to 2 and the last page is index
            // 2 (Count - 1).
            Boardings = new ObservableCollection<Boarding>
            {
                new Boarding{ImagePath="WelbetraMembercard.png", Header="Membership",
                    Content="Free To Join Membership and Get Reward"
                },
                new Boarding{ImagePath="transfer.png", Header="Reward",
                    Content= "Collect point for every purchase, get E-Voucher and exclusive deal"
                },
                new Boarding{ImagePath = "announce.jpg", Header="Announcement",
                    Content="Get News, Offer and Promotion update here"
                }
            };

            SkipCommand = new Command(Skip);
            NextCommand = new Command(Next);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Caches the service's categories in GlobalSettings.WpCategories. A null result leaves any
        /// previously cached list untouched.
        /// </summary>
        public async Task LoadCategories()
        {
            var categories = await _elvirixService.GetAllCategories();
            if (categories != null)
            {
                GlobalSettings.WpCategories = categories.ToList();
            }
        }

        /// <summary>
        /// Refreshes the category cache before the post query. It then requests
        /// walkthrough-category posts with the same call and count of 20 that LoadData uses.
        /// </summary>
        public async Task<IEnumerable<Post>> LoadWalkThroughData()
        {
            var categories = await _elvirixService.GetAllCategories();
            if (categories != null)
            {
                GlobalSettings.WpCategories = categories.ToList();
            }
            var postList = await _elvirixService.GetAllPostsByCategory(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Walkthrough), 20);
            // Posts are returned in ascending slug order; a null result stays null.
            return postList?.OrderBy(x => x.slug).ToList();
        }

        
        /// <summary>
        /// Starts the fetch on a thread-pool task and returns at once, so callers cannot await it.
        /// Sliders is replaced only when posts come back non-null, so a null result keeps the old
        /// slides.
        /// </summary>
        public void LoadData()
        {
            Task.Run(async () =>
            {
                IsBusy = true;
                var posts = await _elvirixService.GetAllPostsByCategory(ElvirixHelpers.GetCategoryId(GlobalSettings.Slug.Walkthrough), 20);

                if (posts != null)
                {
                    // A new collection is assigned as a whole, so the view gets one property
                    // change and rebinds, instead of receiving one add per item.
                    Sliders = new ObservableCollection<Post>(posts.ToList());
                }

                IsBusy = false;
            });
        }

        public ObservableCollection<Post> Sliders
        {
            get { return _sliders; }
            set
            {
                SetProperty(ref _sliders, value);
            }
        }

        public ObservableCollection<Boarding> Boardings
        {
            get { return boardings; }
            set { SetProperty(ref boardings, value); }
        }

        public string NextButtonText
        {
            get { return nextButtonText; }
            set { SetProperty(ref nextButtonText, value); }
        }

        public bool IsSkipButtonVisible
        {
            get { return isSkipButtonVisible; }
            set { SetProperty(ref isSkipButtonVisible, value); }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                // The index is stored before ValidateSelection runs, because that method reads the
                // selectedIndex field. ValidateSelection runs whether or not the value changed.
                // Example: setting 2 of 3 pages shows DONE and hides Skip.
                SetProperty(ref selectedIndex, value);
                ValidateSelection();
            }
        }

        /// <summary>
        /// Returns true when already on or past the last page, so the caller can finish. Otherwise
        /// it moves forward through the SelectedIndex property rather than the field, so the button
        /// state updates, and returns false. Example: at 1 the index becomes 2 and the method
        /// returns false; at 2 it returns true. With an empty list, Count - 1 is -1, so the method
        /// returns true.
        /// </summary>
        bool ValidateAndUpdateSelectedIndex()
        {
            if (selectedIndex >= Boardings.Count - 1)
            {
                return true;
            }

            SelectedIndex++;
            return false;
        }

        void ValidateSelection()
        {
            if (selectedIndex < Boardings.Count - 1)
            {
                IsSkipButtonVisible = true;
                NextButtonText = "NEXT";
            }
            else
            {
                NextButtonText = "DONE";
                IsSkipButtonVisible = false;
            }
        }

        async void Skip(object obj)
        {
            await CloseWalkThroughPage();
        }

        /// <summary>
        /// Navigates away only when the walkthrough is already on its last page. On earlier pages,
        /// the call just advances the index.
        /// </summary>
        async void Next(object obj)
        {
            if (ValidateAndUpdateSelectedIndex())
            {
                await CloseWalkThroughPage();
            }
        }

        async Task CloseWalkThroughPage()
        {
            await NavigationService.NavigateAsync("app:///MenuPage/NavigationPage/BottomNavigationPage");

        }
    }
}
