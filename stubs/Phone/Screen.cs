// Stands in for the phone's screen and the user's finger: shows the current page as text and performs
// what a user does on it (type, tap, back, pick a tab), through the events that the platform would send.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using PanCardView;
using Syncfusion.ListView.XForms;
using Syncfusion.SfBarcode.XForms;
using Syncfusion.SfCalendar.XForms;
using Syncfusion.SfRotator.XForms;
using Syncfusion.XForms.ComboBox;
using Xamarin.Forms;

namespace Phone
{
    public static class Screen
    {
        static List<Page> _shown = new List<Page>();
        static readonly ConditionalWeakTable<ItemsView, List<object>> _realised = new ConditionalWeakTable<ItemsView, List<object>>();

        /// <summary>The current screen as text.</summary>
        public static string Text => HeadlessPlatform.Invoke(Render);

        /// <summary>Performs one command line and waits until the app is idle; returns null, or why nothing was done.</summary>
        public static string Do(string line)
        {
            line = line.Trim();
            var verb = line.Split(' ')[0];
            var rest = line.Substring(verb.Length).Trim();
            if (verb == "wait" && double.TryParse(rest, out var seconds))
            {
                Thread.Sleep(TimeSpan.FromSeconds(seconds));
                HeadlessPlatform.WaitIdle();
                return null;
            }
            var result = HeadlessPlatform.Invoke(() =>
                verb == "type" ? Type(rest) :
                verb == "tap" ? Tap(rest) :
                verb == "back" && rest == "" ? Back() :
                verb == "tab" ? Tab(rest) :
                verb == "pull" && rest == "" ? Pull() :
                verb == "swipe" && (rest == "next" || rest == "back") ? Swipe(rest == "next" ? 1 : -1) :
                "unknown command: " + line);
            HeadlessPlatform.WaitIdle();
            return result;
        }

        /// <summary>The pages shown, outermost first: main page (or top modal), flyout detail, navigation top, current tab.</summary>
        static List<Page> Chain()
        {
            var chain = new List<Page>();
            var page = Application.Current?.MainPage;
            if (page != null && page.Navigation.ModalStack.Count > 0)
                page = page.Navigation.ModalStack.Last();
            while (page != null)
            {
                chain.Add(page);
                page = page is FlyoutPage flyout ? flyout.Detail
                    : page is NavigationPage navigation ? navigation.CurrentPage
                    : page is TabbedPage tabs ? tabs.CurrentPage
                    : null;
            }
            return chain;
        }

        /// <summary>The platform's part after each change: pages that leave or come get Disappearing/Appearing, item views are realised.</summary>
        internal static void Sync()
        {
            var chain = Chain();
            foreach (var page in Enumerable.Reverse(_shown).Where(p => !chain.Contains(p)))
                page.SendDisappearing();
            foreach (var page in chain)
                page.SendAppearing();
            _shown = chain;
            if (chain.Count > 0)
                foreach (var view in chain.Last().Descendants().OfType<ItemsView>().ToList())
                    Realise(view);
        }

        /// <summary>
        /// Every item is built at once and kept as a logical child, whereas a CollectionView on a
        /// phone builds only the items scrolled into view.
        /// </summary>
        static void Realise(ItemsView view)
        {
            var items = view.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (_realised.TryGetValue(view, out var old) && old.SequenceEqual(items))
                return;
            _realised.AddOrUpdate(view, items);
            foreach (var child in view.LogicalChildren.ToList())
                view.RemoveLogicalChild(child);
            foreach (var item in items)
            {
                var template = view.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, view) : view.ItemTemplate;
                var content = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                content.BindingContext = item;
                view.AddLogicalChild(content);
            }
        }

        #region Showing

        static string Render()
        {
            var chain = Chain();
            if (chain.Count == 0)
                return "(blank screen)\n";
            var text = new StringBuilder();
            var titled = chain.FirstOrDefault(p => p.Parent is NavigationPage) ?? chain.Last();
            text.AppendLine("# " + (string.IsNullOrEmpty(titled.Title) ? titled.GetType().Name : titled.Title));
            var tabs = chain.OfType<TabbedPage>().FirstOrDefault();
            if (tabs != null)
                text.AppendLine("tabs: " + string.Join(" | ", tabs.Children.Select(c => c == tabs.CurrentPage ? "[" + c.Title + "]" : c.Title)));
            foreach (var item in chain.SelectMany(p => p.ToolbarItems))
                text.AppendLine("[tool: " + Name(item) + "]");
            foreach (var (element, line) in Visible(chain.Last()))
                if (line != null)
                    text.AppendLine(line);
            return text.ToString();
        }

        /// <summary>The visible elements in screen order, each with the line it shows (or null).</summary>
        static IEnumerable<(Element, string)> Visible(Element element)
        {
            // An element that is hidden or fully transparent neither shows nor takes a tap.
            if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity == 0))
                yield break;
            yield return (element, Line(element));
            var list = element is ItemsView || element is SfListView;
            foreach (var child in element.LogicalChildren)
            {
                // A list or carousel item shows as one line.
                if (list)
                    yield return (child, "- " + string.Join(" | ", Visible(child).Select(e => e.Item2).Where(l => l != null)));
                foreach (var inner in Visible(child))
                    yield return (inner.Item1, list ? null : inner.Item2);
            }
        }

        static string Line(Element element)
        {
            switch (element)
            {
                case Label label:
                    var text = label.Text ?? label.FormattedText?.ToString();
                    // Icon-font glyphs (private use area) show as pictures, not text.
                    return string.IsNullOrWhiteSpace(text) || text.All(c => c >= '\uE000' && c <= '\uF8FF') ? null : text;
                case Entry entry:
                    return "[entry: " + (string.IsNullOrEmpty(entry.Text) ? "(" + entry.Placeholder + ")"
                        : entry.IsPassword ? new string('*', entry.Text.Length) : entry.Text) + "]";
                case Editor editor:
                    return "[entry: " + (string.IsNullOrEmpty(editor.Text) ? "(" + editor.Placeholder + ")" : editor.Text) + "]";
                case Button button:
                    return "[button: " + (string.IsNullOrEmpty(button.Text) ? button.StyleId : button.Text) + "]";
                case ImageButton imageButton:
                    return "[button: " + Name(imageButton) + "]";
                case Switch toggle:
                    return "[switch " + (toggle.IsToggled ? "on" : "off") + ": " + Caption(toggle) + "]";
                case CheckBox check:
                    return "[check " + (check.IsChecked ? "on" : "off") + ": " + Caption(check) + "]";
                case SfComboBox combo:
                    return "[combo: " + (string.IsNullOrEmpty(combo.Text) ? "(" + combo.Watermark + ")" : combo.Text) + "]";
                case WebView web:
                    // A web page shows as its address; an HTML source shows its text.
                    return web.Source is UrlWebViewSource url ? "[web: " + url.Url + "]"
                        : web.Source is HtmlWebViewSource html && !string.IsNullOrEmpty(html.Html) ? Regex.Replace(html.Html, "<[^>]*>", "") : null;
                case Image image:
                    return ImageName(image) == null ? null : "[image: " + ImageName(image) + "]";
                case SfBarcode barcode:
                    return "[barcode " + barcode.Symbology + ": " + barcode.Text + "]";
                case ActivityIndicator indicator:
                    return indicator.IsRunning ? "[busy]" : null;
                default:
                    return null;
            }
        }

        /// <summary>A picture shows as its file name (a user tells pictures apart by what they show).</summary>
        static string ImageName(Image image) =>
            image.Source is FileImageSource file ? file.File : image.Source is UriImageSource uri ? System.IO.Path.GetFileName(uri.Uri.AbsolutePath) : null;

        /// <summary>A switch or check box goes by its name, else by the label beside it.</summary>
        static string Caption(View view) => view.StyleId
            ?? (view.Parent as Layout<View>)?.Children.SkipWhile(c => c != view).Skip(1).OfType<Label>().FirstOrDefault()?.Text;

        static string Name(ToolbarItem item) =>
            !string.IsNullOrEmpty(item.Text) ? item.Text : item.StyleId ?? (item.IconImageSource as FileImageSource)?.File;

        /// <summary>An image button goes by its name, else by its picture.</summary>
        static string Name(ImageButton button) => button.StyleId ?? (button.Source as FileImageSource)?.File;

        #endregion

        #region Doing

        static bool Matches(Element element, string target) =>
            string.Equals(target, element.StyleId, StringComparison.OrdinalIgnoreCase)
            || string.Equals(target, element.AutomationId, StringComparison.OrdinalIgnoreCase)
            || (element is Label label && string.Equals(target, label.Text ?? label.FormattedText?.ToString(), StringComparison.OrdinalIgnoreCase))
            || (element is Button button && string.Equals(target, button.Text, StringComparison.OrdinalIgnoreCase))
            || (element is Image image && string.Equals(target, ImageName(image), StringComparison.OrdinalIgnoreCase))
            || (element is ImageButton imageButton && string.Equals(target, Name(imageButton), StringComparison.OrdinalIgnoreCase))
            || ((element is Switch || element is CheckBox) && string.Equals(target, Caption((View)element), StringComparison.OrdinalIgnoreCase));

        static string Type(string rest)
        {
            var page = Chain().LastOrDefault();
            var fields = page == null ? new List<Element>() : Visible(page).Select(e => e.Item1).Where(e => e is InputView || e is SfComboBox).ToList();
            var key = fields.SelectMany(e => new[] { (e as InputView)?.Placeholder ?? (e as SfComboBox)?.Watermark, e.StyleId, e.AutomationId }.Select(k => (e, k)))
                .Where(x => !string.IsNullOrEmpty(x.k) && rest.StartsWith(x.k + " ", StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(x => x.k.Length).FirstOrDefault();
            if (key.e == null)
                return "no entry on the screen for: " + rest;
            var text = rest.Substring(key.k.Length + 1);
            if (key.e is InputView entry)
            {
                // The whole text is set in one step, so TextChanged fires once with the full value
                // and Completed is not raised, whereas typing on a phone raises TextChanged for
                // each key.
                entry.Text = text;
                return null;
            }
            // A combo box: the finger picks the item that shows this text from its drop-down.
            var combo = (SfComboBox)key.e;
            var item = combo.DataSource?.Cast<object>().FirstOrDefault(i => string.Equals(text, string.IsNullOrEmpty(combo.DisplayMemberPath)
                ? i?.ToString() : i?.GetType().GetProperty(combo.DisplayMemberPath)?.GetValue(i)?.ToString(), StringComparison.OrdinalIgnoreCase));
            // A date combo box: the finger opens its drop-down and picks the day on the calendar in it.
            var calendar = combo.Descendants().OfType<SfCalendar>().FirstOrDefault();
            if (item == null && calendar != null && combo.IsEnabled
                && DateTime.TryParseExact(text, "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out var date))
            {
                combo.IsDropDownOpen = true;
                calendar.Select(date);
                return null;
            }
            if (item == null)
                return "no item " + text + " in " + key.k;
            combo.SelectedItem = item;
            return null;
        }

        static string Tap(string target)
        {
            var chain = Chain();
            var tool = chain.SelectMany(p => p.ToolbarItems).FirstOrDefault(t => string.Equals(Name(t), target, StringComparison.OrdinalIgnoreCase));
            if (tool != null)
            {
                ((IMenuItemController)tool).Activate();
                return null;
            }
            var page = chain.LastOrDefault();
            var found = page == null ? new List<Element>() : Visible(page).Select(e => e.Item1).Where(e => Matches(e, target)).ToList();
            var tap = found.Select(TapAction).FirstOrDefault(a => a != null);
            if (tap == null)
                return found.Count == 0 ? "nothing on the screen called: " + target : "nothing to tap at: " + target;
            tap();
            return null;
        }

        /// <summary>What a finger on the element sets off: the element's or its nearest tappable ancestor's tap.</summary>
        static Action TapAction(Element found)
        {
            for (var element = found; element != null && !(element is Page); element = element.Parent)
            {
                switch (element)
                {
                    case Button button:
                        return button.SendClicked;
                    case ImageButton imageButton:
                        return imageButton.SendClicked;
                    case Switch toggle:
                        return () => toggle.IsToggled = !toggle.IsToggled;
                    case CheckBox check:
                        return () => check.IsChecked = !check.IsChecked;
                }
                if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() is var taps && taps.Count > 0)
                    return () => taps.ForEach(t => t.SendTapped(view));
                // A tap inside a CollectionView item changes no selection here, whereas on a phone
                // it sets SelectedItem when SelectionMode allows it; only items of an SfListView
                // get an ItemTapped event.
                if (element.Parent is SfListView listView)
                    return () => listView.RaiseItemTapped(element.BindingContext);
            }
            return null;
        }

        /// <summary>The back arrow of the navigation bar where one shows, else the phone's back button.</summary>
        static string Back()
        {
            var navigation = Chain().OfType<NavigationPage>().LastOrDefault();
            var top = navigation?.CurrentPage;
            if (top != null && navigation.Navigation.NavigationStack.Count > 1
                && NavigationPage.GetHasNavigationBar(top) && NavigationPage.GetHasBackButton(top))
            {
                navigation.PopAsync();
                return null;
            }
            var main = Application.Current?.MainPage;
            var modals = main?.Navigation.ModalStack;
            if (modals?.Count > 0)
            {
                if (!modals.Last().SendBackButtonPressed())
                    main.Navigation.PopModalAsync();
                return null;
            }
            // When nothing handles the back press, the app stays open and the command reports it,
            // whereas on Android an unhandled back press at the root closes the activity.
            return main?.SendBackButtonPressed() == true ? null : "nothing to go back to";
        }

        /// <summary>The finger pulls the page's list down: its refresh view starts refreshing.</summary>
        static string Pull()
        {
            var refresh = Chain().LastOrDefault()?.Descendants().OfType<RefreshView>().FirstOrDefault();
            if (refresh == null)
                return "nothing to pull down here";
            refresh.IsRefreshing = true;
            return null;
        }

        /// <summary>The finger swipes the page's first carousel on by one item, or back.</summary>
        static string Swipe(int step)
        {
            var page = Chain().LastOrDefault();
            var carousel = page == null ? null : Visible(page).Select(e => e.Item1).FirstOrDefault(e => e is CardsView || e is SfRotator);
            if (carousel is CardsView cards)
                cards.Swipe(step);
            else if (carousel is SfRotator rotator && rotator.EnableSwiping && rotator.ItemsSource?.Cast<object>().Count() is int count && count > 0)
            {
                var index = rotator.SelectedIndex + step;
                rotator.SelectedIndex = rotator.EnableLooping ? (index % count + count) % count : Math.Max(0, Math.Min(count - 1, index));
            }
            return carousel == null ? "no carousel to swipe here" : null;
        }

        static string Tab(string title)
        {
            var tabs = Chain().OfType<TabbedPage>().FirstOrDefault();
            var tab = tabs?.Children.FirstOrDefault(c => string.Equals(c.Title, title, StringComparison.OrdinalIgnoreCase));
            if (tab == null)
                return "no tab: " + title;
            tabs.CurrentPage = tab;
            return null;
        }

        #endregion
    }
}
