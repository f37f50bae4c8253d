// Stands in for Syncfusion's SfRotator (Syncfusion.SfRotator.XForms): shows the item at SelectedIndex by its item template.
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.SfRotator.XForms
{
    public enum DotsPlacement { Default }

    public enum NavigationDirection { Horizontal }

    // Realises ItemTemplate for each item of ItemsSource (as a bindable layout does) and shows the one at SelectedIndex.
    public class SfRotator : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfRotator), null, propertyChanged: (b, o, n) => BindableLayout.SetItemsSource(b, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfRotator), null, propertyChanged: (b, o, n) => BindableLayout.SetItemTemplate(b, (DataTemplate)n));
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfRotator), 0, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((SfRotator)b).ShowSelected());
        public static readonly BindableProperty DotPlacementProperty = BindableProperty.Create(nameof(DotPlacement), typeof(DotsPlacement), typeof(SfRotator), DotsPlacement.Default);
        public static readonly BindableProperty EnableLoopingProperty = BindableProperty.Create(nameof(EnableLooping), typeof(bool), typeof(SfRotator), false);
        public static readonly BindableProperty EnableSwipingProperty = BindableProperty.Create(nameof(EnableSwiping), typeof(bool), typeof(SfRotator), true);
        public static readonly BindableProperty NavigationDirectionProperty = BindableProperty.Create(nameof(NavigationDirection), typeof(NavigationDirection), typeof(SfRotator), NavigationDirection.Horizontal);

        public SfRotator()
        {
            ChildAdded += (sender, e) => ShowSelected();
            ChildRemoved += (sender, e) => ShowSelected();
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public DotsPlacement DotPlacement { get => (DotsPlacement)GetValue(DotPlacementProperty); set => SetValue(DotPlacementProperty, value); }
        public bool EnableLooping { get => (bool)GetValue(EnableLoopingProperty); set => SetValue(EnableLoopingProperty, value); }
        public bool EnableSwiping { get => (bool)GetValue(EnableSwipingProperty); set => SetValue(EnableSwipingProperty, value); }
        public NavigationDirection NavigationDirection { get => (NavigationDirection)GetValue(NavigationDirectionProperty); set => SetValue(NavigationDirectionProperty, value); }

        /// <summary>
        /// Only visibility follows SelectedIndex here: swiping, dots, looping and direction are
        /// stored without effect, unlike Syncfusion's SfRotator, which lets the user swipe between
        /// items and shows navigation dots.
        /// </summary>
        void ShowSelected()
        {
            for (var index = 0; index < Children.Count; index++)
                Children[index].IsVisible = index == SelectedIndex;
        }
    }
}
