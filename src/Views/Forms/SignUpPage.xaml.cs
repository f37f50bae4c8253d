/*
 * Code-behind for a sign-up form: picking a calendar date stores it on the bound view model as a
 * yyyy-MM-dd string, shows it in the birth-date combo box and closes that box's dropdown.
 */
using System;
using System.Collections.ObjectModel;
using Elvirix.ViewModels;
using Syncfusion.SfCalendar.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class SignUpPage : ContentPage
    {
        /// <summary>
        /// Hard cast of BindingContext on each access, so a context of another type throws
        /// InvalidCastException.
        /// </summary>
        private SignUpPageViewModel _context
        {
            get
            {
                return (SignUpPageViewModel)BindingContext;
            }
        }

        public SignUpPage()
        {
            InitializeComponent();

            BirthDateCombobox.DataSource = new ObservableCollection<object>() { "i" };
        }

        void Calendar_SelectionChanged(System.Object sender, Syncfusion.SfCalendar.XForms.SelectionChangedEventArgs e)
        {
            // Uses only the first added date, e.g. 9 March 2001 becomes "2001-03-09".
            this._context.DateOfBirth = e.DateAdded[0].Date.ToString("yyyy-MM-dd");
            BirthDateCombobox.Text = _context.DateOfBirth;
            BirthDateCombobox.IsDropDownOpen = false;
        }
    }
}
