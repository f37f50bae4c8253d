/*
 * Shows a strip of tabs in a FlexLayout named myList and slides activeIndicator under the tab that
 * matches the bound CurrentItem. Tapping a tab calls ChangeTab, which sets CurrentItem. That fires
 * CurrentItemChange, which finds the matching tab and calls MoveActiveIndicator.
 */
using Elvirix.Controls;
using System;
using System.Collections;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Elvirix.Controls
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class CarouselIndicatorView : Grid
  {
    public CarouselIndicatorView()
    {
      InitializeComponent();
    }

    public static readonly BindableProperty ItemsProperty =
        BindableProperty.Create("Items", typeof(IEnumerable), typeof(CarouselIndicatorView), null, BindingMode.OneWay);

    public IEnumerable Items
    {
      get { return (IEnumerable)GetValue(ItemsProperty); }
      set { SetValue(ItemsProperty, value); }
    }

    /// <summary>
    /// TwoWay, so a tab picked here also updates the bound source.
    /// </summary>
    public static readonly BindableProperty CurrentItemProperty =
       BindableProperty.Create("CurrentItem", typeof(object), typeof(CarouselIndicatorView), null, BindingMode.TwoWay, propertyChanged: CurrentItemChange);

    public object CurrentItem
    {
      get { return GetValue(CurrentItemProperty); }
      set { SetValue(CurrentItemProperty, value); }
    }

    /// <summary>
    /// Matches by reference (object ==), so newValue must be the same instance used as a tab's
    /// CommandParameter. If nothing matches, the indicator stays where it is.
    /// </summary>
    private static void CurrentItemChange(BindableObject bindable, object oldValue, object newValue)
    {
      CarouselIndicatorView x = (CarouselIndicatorView)bindable;
      FlexLayout myList = (FlexLayout)x.FindByName("myList");

      foreach (Grid grid in myList.Children)
      {

        TapGestureRecognizer myRecognizer = (TapGestureRecognizer)grid.GestureRecognizers[0];

        if (newValue == myRecognizer.CommandParameter)
        {
          //Animate the Indicator
          x.MoveActiveIndicator(grid);
          break;
        }

      }
    }

    void MoveActiveIndicator(Grid target)
    {
      // Centres the indicator: with target X 100, width 80 and indicator width 40, the difference
      // is 40, so it moves to X 120 in 100 ms.
      var difference = target.Width - activeIndicator.Width;



      activeIndicator.TranslateTo(target.X + (difference / 2), 0, 100, Easing.Linear);

      ((this.Parent.Parent.Parent.Parent.Parent.Parent.Parent as Elvirix.Views.OrdersPage).ScrollListCommand.Execute(null));
    }

    /// <summary>
    /// Setting CurrentItem here triggers CurrentItemChange.
    /// </summary>
    void ChangeTab(System.Object sender, System.EventArgs e)
    {
      foreach (object primaryItem in this.Items)
      {
        if (primaryItem == ((TappedEventArgs)e).Parameter)
        {
          this.CurrentItem = primaryItem;
          break;
        }
      }

    }
  }


}
