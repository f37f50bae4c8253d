// Stands in for Syncfusion's SfGradientView, SfEffectsView and SfTextInputLayout: views holding their content and settings.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Graphics
{
    /// <summary>
    /// Paints no gradient here, unlike Syncfusion's SfGradientView.
    /// </summary>
    public class SfGradientView : ContentView { }
}

namespace Syncfusion.XForms.EffectsView
{
    [Flags]
    public enum SfEffects { Selection = 1 }

    /// <summary>
    /// Shows no touch effect and only stores TouchDownEffects, unlike Syncfusion's SfEffectsView.
    /// </summary>
    public class SfEffectsView : ContentView
    {
        public static readonly BindableProperty TouchDownEffectsProperty = BindableProperty.Create(nameof(TouchDownEffects), typeof(SfEffects), typeof(SfEffectsView), SfEffects.Selection);

        public SfEffects TouchDownEffects { get => (SfEffects)GetValue(TouchDownEffectsProperty); set => SetValue(TouchDownEffectsProperty, value); }
    }
}

namespace Syncfusion.XForms.TextInputLayout
{
    public enum ContainerType { Outlined }

    public enum ViewPosition { Outside }

    /// <summary>
    /// Draws no outline, hint or focus colour here, since its properties are only stored;
    /// Syncfusion's SfTextInputLayout draws them round its input.
    /// </summary>
    public class SfTextInputLayout : ContentView
    {
        public static readonly BindableProperty ContainerTypeProperty = BindableProperty.Create(nameof(ContainerType), typeof(ContainerType), typeof(SfTextInputLayout), ContainerType.Outlined);
        public static readonly BindableProperty OutlineCornerRadiusProperty = BindableProperty.Create(nameof(OutlineCornerRadius), typeof(double), typeof(SfTextInputLayout), 0d);
        public static readonly BindableProperty FocusedColorProperty = BindableProperty.Create(nameof(FocusedColor), typeof(Color), typeof(SfTextInputLayout), Color.Default);
        public static readonly BindableProperty LeadingViewPositionProperty = BindableProperty.Create(nameof(LeadingViewPosition), typeof(ViewPosition), typeof(SfTextInputLayout), ViewPosition.Outside);

        public ContainerType ContainerType { get => (ContainerType)GetValue(ContainerTypeProperty); set => SetValue(ContainerTypeProperty, value); }
        public double OutlineCornerRadius { get => (double)GetValue(OutlineCornerRadiusProperty); set => SetValue(OutlineCornerRadiusProperty, value); }
        public Color FocusedColor { get => (Color)GetValue(FocusedColorProperty); set => SetValue(FocusedColorProperty, value); }
        public ViewPosition LeadingViewPosition { get => (ViewPosition)GetValue(LeadingViewPositionProperty); set => SetValue(LeadingViewPositionProperty, value); }
    }
}
