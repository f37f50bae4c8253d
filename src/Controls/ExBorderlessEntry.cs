/*
 * Wraps a BorderlessEntry and a small red error label in a zero-spacing stack, with the error
 * label directly under the entry. The control's own bindable properties are forwarded to the inner
 * views through bindings whose source is the control itself. Text and error state therefore flow
 * between the page's bindings and the inner entry.
 */
using Xamarin.Forms;

namespace Elvirix.Controls
{
    /// <summary>
    /// A borderless entry with its placeholder and, while HasError, its error message below.
    /// </summary>
    public class ExBorderlessEntry : ContentView
    {
        /// <summary>
        /// Two-way by default. Text typed into the inner entry reaches ExText and, from there,
        /// whatever the page bound ExText to.
        /// </summary>
        public static readonly BindableProperty ExTextProperty = BindableProperty.Create(nameof(ExText), typeof(string), typeof(ExBorderlessEntry), null, BindingMode.TwoWay);
        public static readonly BindableProperty ExKeyboardProperty = BindableProperty.Create(nameof(ExKeyboard), typeof(Keyboard), typeof(ExBorderlessEntry), Keyboard.Default);
        public static readonly BindableProperty PlaceHolderProperty = BindableProperty.Create(nameof(PlaceHolder), typeof(string), typeof(ExBorderlessEntry));
        public static readonly BindableProperty ErrorMessageProperty = BindableProperty.Create(nameof(ErrorMessage), typeof(string), typeof(ExBorderlessEntry));
        /// <summary>
        /// Two-way by default. The error label is shown exactly while this is true.
        /// </summary>
        public static readonly BindableProperty HasErrorProperty = BindableProperty.Create(nameof(HasError), typeof(bool), typeof(ExBorderlessEntry), false, BindingMode.TwoWay);
        public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create(nameof(IsPassword), typeof(bool), typeof(ExBorderlessEntry), false);

        public ExBorderlessEntry()
        {
            // Every binding below names source: this. They therefore do not depend on the
            // BindingContext, which the children inherit from the page.
            var entry = new BorderlessEntry();
            entry.SetBinding(Entry.TextProperty, new Binding(nameof(ExText), BindingMode.TwoWay, source: this));
            entry.SetBinding(InputView.KeyboardProperty, new Binding(nameof(ExKeyboard), source: this));
            entry.SetBinding(Entry.PlaceholderProperty, new Binding(nameof(PlaceHolder), source: this));
            entry.SetBinding(Entry.IsPasswordProperty, new Binding(nameof(IsPassword), source: this));
            var error = new Label { FontSize = 12 };
            // Looked up as the dynamic resource "Red", so the label follows any later change to
            // that resource.
            error.SetDynamicResource(Label.TextColorProperty, "Red");
            error.SetBinding(Label.TextProperty, new Binding(nameof(ErrorMessage), source: this));
            // This is the inherited VisualElement.IsVisibleProperty, applied to the label, so only
            // the error line hides.
            error.SetBinding(IsVisibleProperty, new Binding(nameof(HasError), source: this));
            Content = new StackLayout { Spacing = 0, Children = { entry, error } };
        }

        public string ExText
        {
            get { return (string)GetValue(ExTextProperty); }
            set { SetValue(ExTextProperty, value); }
        }

        public Keyboard ExKeyboard
        {
            get { return (Keyboard)GetValue(ExKeyboardProperty); }
            set { SetValue(ExKeyboardProperty, value); }
        }

        public string PlaceHolder
        {
            get { return (string)GetValue(PlaceHolderProperty); }
            set { SetValue(PlaceHolderProperty, value); }
        }

        public string ErrorMessage
        {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }

        public bool HasError
        {
            get { return (bool)GetValue(HasErrorProperty); }
            set { SetValue(HasErrorProperty, value); }
        }

        public bool IsPassword
        {
            get { return (bool)GetValue(IsPasswordProperty); }
            set { SetValue(IsPasswordProperty, value); }
        }
    }
}
