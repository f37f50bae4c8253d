/*
 * Code-behind for a page where picking a calendar date fills the member's birth date in the bound
 * view model and shows it in a combo box.
 */
using Elvirix.ViewModels;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Views
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProfilePage : ContentPage
    {
        /// <summary>
        /// This casts on every access, so BindingContext must hold a MyProfileViewModel before the
        /// calendar fires.
        /// </summary>
        private MyProfileViewModel _context => (MyProfileViewModel)BindingContext;
        public MyProfilePage()
        {
            InitializeComponent();
            BirthDateCombobox.DataSource = new ObservableCollection<object> { "i" };
        }

        private void Calendar_SelectionChanged(object sender, Syncfusion.SfCalendar.XForms.SelectionChangedEventArgs e)
        {
            // Only the first added date is used; for example, 5 March 1990 becomes "1990-03-05".
            _context.Member.DOB = e.DateAdded[0].Date.ToString("yyyy-MM-dd");
            BirthDateCombobox.Text = _context.Member.DOB;
            BirthDateCombobox.IsDropDownOpen = false;
        }
    }
}
