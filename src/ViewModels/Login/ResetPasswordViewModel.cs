/*
 * Holds the three password fields of a reset form and exposes submit and sign-up commands to the
 * view. Each password setter stores a new value and raises a change notification only when the
 * value differs from the stored one. That notification goes through OnPropertyChanged, which
 * passes the caller's property name on to the base class's RaisePropertyChanged.
 */
using System.ComponentModel;
using System.Dynamic;
using System.Runtime.CompilerServices;
using Elvirix.Services.Interfaces;
using Prism.Navigation;
using Xamarin.Forms;

namespace Elvirix.ViewModels.Login
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class ResetPasswordViewModel : BaseViewModel
    {
        /// <summary>
        /// Both commands are built in the constructor, so they exist before the view binds to them.
        /// </summary>
        public ResetPasswordViewModel(INavigationService navigationService, IAuthenticationService authenticationService, IElvirixService elvirixService) : base(navigationService, authenticationService)
        {
            SubmitCommand = new Command(SubmitClicked);
            SignUpCommand = new Command(SignUpClicked);
        }

        public Command SubmitCommand { get; set; }
        public Command SignUpCommand { get; set; }
        

        private string currentPassword;
        public string CurrentPassword
        {
            get
            {
                return currentPassword;
            }
            set
            {
                // Returning early on an unchanged value keeps the view from being notified when
                // nothing changed. String == compares by value, and null equals null, so clearing
                // an already empty field raises nothing.
                if (currentPassword == value)
                {
                    return;
                }
                currentPassword = value;
                OnPropertyChanged();
            }
        }
        private string newPassword;
        public string NewPassword
        {
            get
            {
                return newPassword;
            }
            set
            {
                if (newPassword == value)
                {
                    return;
                }
                newPassword = value;
                OnPropertyChanged();
            }
        }
        private string confirmPassword;
        public string ConfirmPassword
        {
            get
            {
                return confirmPassword;
            }
            set
            {
                if (confirmPassword == value)
                {
                    return;
                }
                confirmPassword = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// CallerMemberName fills in propertyName with the calling member's name. A call from
        /// inside the NewPassword setter therefore passes "NewPassword" without the name being
        /// written out.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            RaisePropertyChanged(propertyName);
        }

        private void SubmitClicked(object obj)
        {

        }

        private void SignUpClicked(object obj)
        {

        }

    }
}
