// Stands in for PanCardView's CardsView and CoverFlowView (PanCardView): show the card at SelectedIndex by the item template, under the children set on them.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace PanCardView
{
    public class CardsView : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CardsView), null, propertyChanged: OnItemsSourceChanged);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CardsView), null, propertyChanged: (b, o, n) => ((CardsView)b).ShowCard());
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(CardsView), 0, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((CardsView)b).ShowCard());
        /// <summary>
        /// Only stored in this stub, which runs no slide show, whereas PanCardView moves on to the
        /// next card by itself every SlideShowDuration milliseconds when the value is positive.
        /// </summary>
        public static readonly BindableProperty SlideShowDurationProperty = BindableProperty.Create(nameof(SlideShowDuration), typeof(int), typeof(CardsView), 0);
        public static readonly BindableProperty IsCyclicalProperty = BindableProperty.Create(nameof(IsCyclical), typeof(bool), typeof(CardsView), false);
        public static readonly BindableProperty IsAutoNavigatingAnimationEnabledProperty = BindableProperty.Create(nameof(IsAutoNavigatingAnimationEnabled), typeof(bool), typeof(CardsView), true);
        public static readonly BindableProperty IsPanSwipeEnabledProperty = BindableProperty.Create(nameof(IsPanSwipeEnabled), typeof(bool), typeof(CardsView), true);
        public static readonly BindableProperty IsUserInteractionEnabledProperty = BindableProperty.Create(nameof(IsUserInteractionEnabled), typeof(bool), typeof(CardsView), true);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public int SlideShowDuration { get => (int)GetValue(SlideShowDurationProperty); set => SetValue(SlideShowDurationProperty, value); }
        public bool IsCyclical { get => (bool)GetValue(IsCyclicalProperty); set => SetValue(IsCyclicalProperty, value); }
        public bool IsAutoNavigatingAnimationEnabled { get => (bool)GetValue(IsAutoNavigatingAnimationEnabledProperty); set => SetValue(IsAutoNavigatingAnimationEnabledProperty, value); }
        public bool IsPanSwipeEnabled { get => (bool)GetValue(IsPanSwipeEnabledProperty); set => SetValue(IsPanSwipeEnabledProperty, value); }
        public bool IsUserInteractionEnabled { get => (bool)GetValue(IsUserInteractionEnabledProperty); set => SetValue(IsUserInteractionEnabledProperty, value); }

        View _card;

        // A finger's swipe over `step` cards; past either end it wraps round when IsCyclical.
        public void Swipe(int step)
        {
            var count = ItemsSource?.Cast<object>().Count() ?? 0;
            if (!IsPanSwipeEnabled || !IsUserInteractionEnabled || count == 0)
                return;
            var index = SelectedIndex + step;
            SelectedIndex = IsCyclical ? (index % count + count) % count : Math.Max(0, Math.Min(count - 1, index));
        }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cardsView = (CardsView)bindable;
            if (oldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= cardsView.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += cardsView.OnCollectionChanged;
            cardsView.ShowCard();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => ShowCard();

        void ShowCard()
        {
            if (_card != null)
                Children.Remove(_card);
            var item = ItemsSource?.Cast<object>().ElementAtOrDefault(SelectedIndex);
            _card = item == null ? null : ItemTemplate?.CreateContent() as View;
            if (_card == null)
                return;
            _card.BindingContext = item;
            Children.Insert(0, _card);
        }
    }

    public class CoverFlowView : CardsView
    {
        public static readonly BindableProperty PositionShiftValueProperty = BindableProperty.Create(nameof(PositionShiftValue), typeof(double), typeof(CoverFlowView), 0d);

        public double PositionShiftValue { get => (double)GetValue(PositionShiftValueProperty); set => SetValue(PositionShiftValueProperty, value); }
    }
}

namespace PanCardView.Controls
{
    /// <summary>
    /// Draws nothing in this stub, whereas PanCardView's IndicatorsControl shows one indicator per
    /// item, styled by SelectedIndicatorStyle or UnselectedIndicatorStyle.
    /// </summary>
    public class IndicatorsControl : View
    {
        public static readonly BindableProperty ToFadeDurationProperty = BindableProperty.Create(nameof(ToFadeDuration), typeof(int), typeof(IndicatorsControl), 0);

        public int ToFadeDuration { get => (int)GetValue(ToFadeDurationProperty); set => SetValue(ToFadeDurationProperty, value); }

        public Style SelectedIndicatorStyle { get; set; }

        public Style UnselectedIndicatorStyle { get; set; }
    }
}
