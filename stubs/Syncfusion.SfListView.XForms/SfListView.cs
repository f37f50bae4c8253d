// Stands in for Syncfusion's SfListView (Syncfusion.ListView.XForms): realises its item template for each item and raises ItemTapped.
using System;
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum SelectionMode { None, Multiple }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object itemData) => ItemData = itemData;

        public object ItemData { get; }
    }

    public abstract class LayoutBase : BindableObject { }

    public class GridLayout : LayoutBase
    {
        public static readonly BindableProperty SpanCountProperty = BindableProperty.Create(nameof(SpanCount), typeof(int), typeof(GridLayout), 1);

        public int SpanCount { get => (int)GetValue(SpanCountProperty); set => SetValue(SpanCountProperty, value); }
    }

    // Realises ItemTemplate for each item of ItemsSource (as a bindable layout does) in a grid of LayoutManager's SpanCount columns.
    public class SfListView : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null, propertyChanged: (b, o, n) => BindableLayout.SetItemsSource(b, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: OnItemTemplateChanged);
        public static readonly BindableProperty LayoutManagerProperty = BindableProperty.Create(nameof(LayoutManager), typeof(LayoutBase), typeof(SfListView), null, propertyChanged: (b, o, n) => ((SfListView)b).Arrange());
        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(SfListView));
        public static readonly BindableProperty ItemSizeProperty = BindableProperty.Create(nameof(ItemSize), typeof(double), typeof(SfListView), 40d);
        public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create(nameof(ItemSpacing), typeof(Thickness), typeof(SfListView), default(Thickness));
        public static readonly BindableProperty SelectionBackgroundColorProperty = BindableProperty.Create(nameof(SelectionBackgroundColor), typeof(Color), typeof(SfListView), Color.Default);
        public static readonly BindableProperty IsScrollBarVisibleProperty = BindableProperty.Create(nameof(IsScrollBarVisible), typeof(bool), typeof(SfListView), true);
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.None);

        /// <summary>
        /// Every realised item stays a child of this grid, with no scrolling or recycling, and a
        /// touch on an item raises nothing: ItemTapped and TapCommand fire only through
        /// RaiseItemTapped, unlike Syncfusion's SfListView, which scrolls a virtualised list and
        /// detects taps itself.
        /// </summary>
        public SfListView()
        {
            ChildAdded += (sender, e) => Arrange();
            ChildRemoved += (sender, e) => Arrange();
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public LayoutBase LayoutManager { get => (LayoutBase)GetValue(LayoutManagerProperty); set => SetValue(LayoutManagerProperty, value); }
        public ICommand TapCommand { get => (ICommand)GetValue(TapCommandProperty); set => SetValue(TapCommandProperty, value); }
        /// <summary>
        /// ItemSize, ItemSpacing, SelectionBackgroundColor, IsScrollBarVisible and SelectionMode
        /// are stored but not used in layout or selection here; rows take the grid's default
        /// sizing.
        /// </summary>
        public double ItemSize { get => (double)GetValue(ItemSizeProperty); set => SetValue(ItemSizeProperty, value); }
        public Thickness ItemSpacing { get => (Thickness)GetValue(ItemSpacingProperty); set => SetValue(ItemSpacingProperty, value); }
        public Color SelectionBackgroundColor { get => (Color)GetValue(SelectionBackgroundColorProperty); set => SetValue(SelectionBackgroundColorProperty, value); }
        public bool IsScrollBarVisible { get => (bool)GetValue(IsScrollBarVisibleProperty); set => SetValue(IsScrollBarVisibleProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        // A finger on the item: raises ItemTapped, then runs TapCommand with the same arguments.
        public void RaiseItemTapped(object itemData)
        {
            var args = new ItemTappedEventArgs(itemData);
            ItemTapped?.Invoke(this, args);
            if (TapCommand?.CanExecute(args) == true)
                TapCommand.Execute(args);
        }

        static void OnItemTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is DataTemplateSelector selector)
                BindableLayout.SetItemTemplateSelector(bindable, selector);
            else
                BindableLayout.SetItemTemplate(bindable, (DataTemplate)newValue);
        }

        void Arrange()
        {
            var span = Math.Max(1, (LayoutManager as GridLayout)?.SpanCount ?? 1);
            while (ColumnDefinitions.Count != span)
                if (ColumnDefinitions.Count < span)
                    ColumnDefinitions.Add(new ColumnDefinition());
                else
                    ColumnDefinitions.RemoveAt(0);
            for (var index = 0; index < Children.Count; index++)
            {
                SetColumn(Children[index], index % span);
                SetRow(Children[index], index / span);
            }
        }
    }
}
