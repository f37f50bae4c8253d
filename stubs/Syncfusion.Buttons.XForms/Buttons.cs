// Stands in for Syncfusion's SfButton and SfSwitch (Syncfusion.XForms.Buttons).
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    /// <summary>
    /// A plain Xamarin.Forms Button here, without the appearance properties of Syncfusion's
    /// SfButton.
    /// </summary>
    public class SfButton : Button { }

    public enum VisualType { Cupertino }

    // A switch; its "On"/"Off" visual states set SwitchSettings.
    public class SfSwitch : Switch
    {
        public static readonly BindableProperty AllowIndeterminateStateProperty = BindableProperty.Create(nameof(AllowIndeterminateState), typeof(bool), typeof(SfSwitch), false);
        public static readonly BindableProperty VisualTypeProperty = BindableProperty.Create(nameof(VisualType), typeof(VisualType), typeof(SfSwitch), VisualType.Cupertino);
        public static readonly BindableProperty SwitchSettingsProperty = BindableProperty.Create(nameof(SwitchSettings), typeof(SwitchSettings), typeof(SfSwitch));

        /// <summary>
        /// AllowIndeterminateState is only stored: this switch keeps Switch's two-state IsToggled,
        /// while Syncfusion's SfSwitch can then leave its on-state null.
        /// </summary>
        public bool AllowIndeterminateState { get => (bool)GetValue(AllowIndeterminateStateProperty); set => SetValue(AllowIndeterminateStateProperty, value); }
        public VisualType VisualType { get => (VisualType)GetValue(VisualTypeProperty); set => SetValue(VisualTypeProperty, value); }
        public SwitchSettings SwitchSettings { get => (SwitchSettings)GetValue(SwitchSettingsProperty); set => SetValue(SwitchSettingsProperty, value); }
    }

    public abstract class SwitchSettings : BindableObject { }

    public class OnState { }

    public class OffState { }

    // Colours of a switch in the state TState.
    public class CupertinoSwitchSettings<TState> : SwitchSettings
    {
        /// <summary>
        /// The colours are only stored and nothing draws them here, whereas Syncfusion's switch
        /// paints its thumb and track with them.
        /// </summary>
        public static readonly BindableProperty ThumbBorderColorProperty = BindableProperty.Create(nameof(ThumbBorderColor), typeof(Color), typeof(CupertinoSwitchSettings<TState>), Color.Default);
        public static readonly BindableProperty ThumbColorProperty = BindableProperty.Create(nameof(ThumbColor), typeof(Color), typeof(CupertinoSwitchSettings<TState>), Color.Default);
        public static readonly BindableProperty TrackBorderColorProperty = BindableProperty.Create(nameof(TrackBorderColor), typeof(Color), typeof(CupertinoSwitchSettings<TState>), Color.Default);
        public static readonly BindableProperty TrackColorProperty = BindableProperty.Create(nameof(TrackColor), typeof(Color), typeof(CupertinoSwitchSettings<TState>), Color.Default);

        public Color ThumbBorderColor { get => (Color)GetValue(ThumbBorderColorProperty); set => SetValue(ThumbBorderColorProperty, value); }
        public Color ThumbColor { get => (Color)GetValue(ThumbColorProperty); set => SetValue(ThumbColorProperty, value); }
        public Color TrackBorderColor { get => (Color)GetValue(TrackBorderColorProperty); set => SetValue(TrackBorderColorProperty, value); }
        public Color TrackColor { get => (Color)GetValue(TrackColorProperty); set => SetValue(TrackColorProperty, value); }
    }
}
