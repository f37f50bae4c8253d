/*
 * Attached properties for layouts written as if for left-to-right. When one is set, its change
 * callback writes the real Margin or SfBorder CornerRadius, mirrored if the device flows
 * right-to-left.
 */
using Syncfusion.XForms.Border;
using Xamarin.Forms;

namespace Elvirix.Helpers
{
    /// <summary>
    /// Attached Margin and CornerRadius, given left-to-right and mirrored when the device reads
    /// right-to-left.
    /// </summary>
    public static class RTLHelper
    {
        public static readonly BindableProperty MarginProperty = BindableProperty.CreateAttached("Margin", typeof(Thickness), typeof(RTLHelper), default(Thickness),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // On a right-to-left device, left and right swap, so (10, 0, 20, 0) becomes (20,
                // 0, 10, 0).
                var margin = (Thickness)newValue;
                ((View)bindable).Margin = IsRightToLeft ? new Thickness(margin.Right, margin.Top, margin.Left, margin.Bottom) : margin;
            });

        /// <summary>
        /// The bindable must be an SfBorder, because the callback casts to it.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.CreateAttached("CornerRadius", typeof(Thickness), typeof(RTLHelper), default(Thickness),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // On a right-to-left device, the four corner values are swapped in pairs, so (1,
                // 2, 3, 4) becomes (2, 1, 4, 3).
                var radius = (Thickness)newValue;
                ((SfBorder)bindable).CornerRadius = IsRightToLeft ? new Thickness(radius.Top, radius.Left, radius.Bottom, radius.Right) : radius;
            });

        /// <summary>
        /// Read only when a value changes. A view set before the flow direction changes keeps its
        /// earlier orientation.
        /// </summary>
        private static bool IsRightToLeft => Device.FlowDirection == FlowDirection.RightToLeft;

        public static Thickness GetMargin(BindableObject view) => (Thickness)view.GetValue(MarginProperty);

        public static void SetMargin(BindableObject view, Thickness value) => view.SetValue(MarginProperty, value);

        public static Thickness GetCornerRadius(BindableObject view) => (Thickness)view.GetValue(CornerRadiusProperty);

        public static void SetCornerRadius(BindableObject view, Thickness value) => view.SetValue(CornerRadiusProperty, value);
    }
}
