// Stands in for Syncfusion's SfCalendar (Syncfusion.SfCalendar.XForms): a calendar that raises SelectionChanged for a picked date.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.SfCalendar.XForms
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(IList<DateTime> dateAdded) => DateAdded = dateAdded;

        public IList<DateTime> DateAdded { get; }
    }

    public class SfCalendar : View
    {
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        // A finger on a day of the calendar.
        public void Select(DateTime date) => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(new[] { date }));
    }
}
