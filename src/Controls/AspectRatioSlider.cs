/*
 * Sizes the view so its height is always its width multiplied by AspectRatio, whatever height the
 * parent offers.
 */
using Xamarin.Forms;

namespace Elvirix.Controls
{
    /// <summary>
    /// A content view whose height is its width times AspectRatio.
    /// </summary>
    public class AspectRatioSlider : ContentView
    {
        public static readonly BindableProperty AspectRatioProperty = BindableProperty.Create(nameof(AspectRatio), typeof(double), typeof(AspectRatioSlider), 1d);

        public double AspectRatio
        {
            get { return (double)GetValue(AspectRatioProperty); }
            set { SetValue(AspectRatioProperty, value); }
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            var size = base.OnMeasure(widthConstraint, heightConstraint);
            // An unbounded width, such as inside a horizontal stack, falls back to the width the
            // content measured.
            var width = double.IsInfinity(widthConstraint) ? size.Request.Width : widthConstraint;
            // heightConstraint is ignored. For example, width 300 with AspectRatio 0.5 requests a
            // height of 150.
            return new SizeRequest(new Size(width, width * AspectRatio));
        }
    }
}
