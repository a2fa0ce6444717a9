// Stands in for what the platform's renderers do for pages: appearing/disappearing as the main page,
// a navigation stack, a flyout's detail or a modal changes, the native alert and action-sheet
// dialogs, touches (an SvgImage runs its Command through its own tap) and typing; it also prints
// each screen that opens and each dialog.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Core;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    public static class Screens
    {
        private static readonly object _printLock = new object();
        private static readonly Queue<string> _answers = new Queue<string>();
        private static List<Page> _shown = new List<Page>();
        private static Page _printed, _appeared;
        private static DateTime _appearedAt;
        private static Action<string> _pendingDialog;

        public static void Print(string text)
        {
            lock (_printLock) Console.WriteLine(text);
        }

        #region Pages
        /// <summary>The top modal, or the main page, with the pages it holds. A flyout's menu and detail
        /// both appear, as on Android; a person sees the menu only while it is presented.</summary>
        private static List<Page> Pages(bool seen)
        {
            var app = Application.Current;
            var modals = app?.MainPage?.Navigation.ModalStack;
            var list = new List<Page>();
            Add(list, modals?.Count > 0 ? modals.Last() : app?.MainPage, seen);
            return list;
        }

        private static void Add(List<Page> list, Page page, bool seen)
        {
            if (page == null) return;
            list.Add(page);
            if (page is NavigationPage navigation)
                Add(list, navigation.CurrentPage, seen);
            else if (page is FlyoutPage flyout)
            {
                if (!seen || flyout.IsPresented)
                    Add(list, flyout.Flyout, seen);
                if (!seen || !flyout.IsPresented)
                    Add(list, flyout.Detail, seen);
            }
        }

        /// <summary>The page a person sees: the last in a navigation stack, a flyout's detail or menu.</summary>
        public static Page Screen => Pages(true).LastOrDefault();

        /// <summary>Runs on the main thread after each piece of work: pages that came into view appear,
        /// pages that left disappear, and a new screen is printed once it has settled.</summary>
        public static void Refresh()
        {
            var shown = Pages(false);
            foreach (var page in _shown.Where(p => !shown.Contains(p)).Reverse())
                page.SendDisappearing();
            foreach (var page in shown.Where(p => !_shown.Contains(p)))
            {
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }
            _shown = shown;

            var screen = Screen;
            if (screen != _appeared)
            {
                _appeared = screen;
                _appearedAt = DateTime.UtcNow;
            }
            else if (screen != null && screen != _printed && DateTime.UtcNow - _appearedAt > TimeSpan.FromMilliseconds(200))
                PrintScreen();
        }

        public static void PrintScreen()
        {
            _printed = Screen;
            Print(Text() + Environment.NewLine);
        }
        #endregion

        #region Texts
        /// <summary>The pages to the screen and its visible texts, one a line.</summary>
        public static string Text()
        {
            var lines = new List<string> { "== " + string.Join(" > ", Pages(true).Select(p => p.GetType().Name)) };
            int entry = 0;
            foreach (var (element, name) in Elements())
                switch (element)
                {
                    case Label label when LabelText(label).Trim() != "":
                        lines.Add("  " + LabelText(label).Replace("\n", "\n  ")); break;
                    // Buttons in a row (a keypad) share a line.
                    case Button button when lines.Last().EndsWith("]"):
                        lines[lines.Count - 1] += " [" + button.Text + "]"; break;
                    case Button button:
                        lines.Add("  [" + button.Text + "]"); break;
                    case InputView input:
                        lines.Add($"  <{++entry} {(input as Entry)?.Placeholder ?? name}: {(input as Entry)?.Text ?? (input as Editor)?.Text}>"); break;
                    case Switch toggle:
                        lines.Add($"  ({name}{(name == null ? "" : " ")}{(toggle.IsToggled ? "on" : "off")})"); break;
                }
            return string.Join(Environment.NewLine, lines);
        }

        private static string LabelText(Label label)
            => label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text ?? "";

        /// <summary>Visible elements in tree order.</summary>
        private static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible) yield break;
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var e in Visible(child))
                    yield return e;
        }

        /// <summary>x:Name fields, which XamlG makes private fields of the page.</summary>
        private static Dictionary<Element, string> Names(Page page)
        {
            var names = new Dictionary<Element, string>();
            foreach (var field in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                if (field.GetValue(page) is Element e && !names.ContainsKey(e))
                    names[e] = field.Name;
            return names;
        }

        public static T Find<T>() where T : Element => Elements().Select(e => e.element).OfType<T>().FirstOrDefault();

        private static IEnumerable<(Element element, string name)> Elements()
        {
            var page = Screen;
            if (page == null) yield break;
            var names = Names(page);
            foreach (var e in Visible(page))
                yield return (e, names.TryGetValue(e, out var name) ? name : null);
        }
        #endregion

        #region Touch and type
        /// <summary>Types into an entry found by its x:Name, AutomationId, placeholder or number, as a
        /// person would: focus, text, and leaving the field.</summary>
        public static void Type(string target, string text)
        {
            var inputs = Elements().Where(e => e.element is InputView).ToList();
            var found = inputs.FirstOrDefault(e => Is(target, e.name, e.element.AutomationId, (e.element as Entry)?.Placeholder)).element
                ?? (int.TryParse(target, out var i) && i >= 1 && i <= inputs.Count ? inputs[i - 1].element : null);
            if (!(found is InputView input))
                throw new ArgumentException("no entry " + target);
            Focus(input, true);
            if (input is Entry entry) entry.Text = text;
            else ((Editor)input).Text = text;
            Focus(input, false);
        }

        private static void Focus(VisualElement element, bool focused) =>
            ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);

        /// <summary>Taps a button, a switch, a text or a named element, running what a touch there runs.</summary>
        public static void Tap(string target)
        {
            var all = Elements().ToList();
            var found = all.FirstOrDefault(e => Is(target, e.name, e.element.AutomationId, (e.element as SvgImage)?.ResourceId, (e.element as Entry)?.Placeholder)).element
                ?? all.FirstOrDefault(e => e.element is Button b && Is(target, b.Text)).element
                // A switch has no text of its own: "switch N" is the N-th on the screen.
                ?? (target.StartsWith("switch ") && int.TryParse(target.Substring(7), out var n) ? all.Where(e => e.element is Switch).ElementAtOrDefault(n - 1).element : null)
                ?? all.FirstOrDefault(e => e.element is Label l && (Is(target, LabelText(l)) || l.FormattedText?.Spans.Any(s => Is(target, s.Text)) == true)).element;
            // The menu button of a flyout's navigation bar (MenuPage's title, ☰) opens or closes it.
            if (found == null && Application.Current.MainPage is FlyoutPage flyout && Is(target, flyout.Flyout.Title, "menu"))
            {
                flyout.IsPresented = !flyout.IsPresented;
                return;
            }
            if (found == null)
                throw new ArgumentException("nothing to tap: " + target);

            switch (found)
            {
                case Button button:
                    ((IButtonController)button).SendPressed();
                    ((IButtonController)button).SendClicked();
                    ((IButtonController)button).SendReleased();
                    return;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    return;
                // A touch on a field focuses it; the person then leaves it.
                case InputView input:
                    Focus(input, true);
                    Focus(input, false);
                    return;
            }
            var span = (found as Label)?.FormattedText?.Spans.FirstOrDefault(s => Is(target, s.Text) && s.GestureRecognizers.Count > 0);
            if (span != null)
            {
                SendTapped(span.GestureRecognizers, (View)found);
                return;
            }
            // Whatever lies under the finger: the element itself, a tappable view laid over it in the
            // same grid cell (menu rows), or the nearest tappable ancestor (a frame around a label).
            var view = (View)found;
            var overlay = (view.Parent as Grid)?.Children.FirstOrDefault(v => v != view && v.IsVisible && !(v is SvgImage) && Tappable(v)
                && Grid.GetRow(v) == Grid.GetRow(view) && Grid.GetColumn(v) <= Grid.GetColumn(view)
                && Grid.GetColumn(v) + Grid.GetColumnSpan(v) > Grid.GetColumn(view));
            for (Element e = Tappable(view) ? view : overlay ?? view.Parent; e != null; e = e.Parent)
                if (e is View v && Tappable(v))
                {
                    SendTapped(v.GestureRecognizers, v);
                    return;
                }
            throw new ArgumentException("nothing tappable at " + target);
        }

        /// <summary>The phone's back button, as the Android platform sends it: to the top modal, else the
        /// main page (a page pops itself or a navigation stack pops); unhandled, the app goes to the background.</summary>
        public static void Back()
        {
            var main = Application.Current.MainPage;
            if (!(main.Navigation.ModalStack.LastOrDefault() ?? main).SendBackButtonPressed())
                Print("(the app went to the background)");
        }

        private static void SendTapped(IEnumerable<IGestureRecognizer> recognizers, View view)
        {
            foreach (var tap in recognizers.OfType<TapGestureRecognizer>())
                tap.SendTapped(view);
        }

        // An SvgImage's own tap (its first recognizer) counts only when it has a Command: else the touch
        // goes to what holds it (the camera badge's frame on My account).
        private static bool Tappable(View v) => v.GestureRecognizers.OfType<TapGestureRecognizer>().Skip(v is SvgImage s && s.Command == null ? 1 : 0).Any();

        private static bool Is(string target, params string[] values)
            => values.Any(v => v != null && string.Equals(v.Trim(), target.Trim(), StringComparison.OrdinalIgnoreCase));
        #endregion

        #region Dialogs
        public static void Subscribe()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Screens), Page.AlertSignalName, (page, a) =>
            {
                // A one-button alert has only Cancel: it is closed at once.
                if (a.Accept == null)
                {
                    Dialog($"{a.Title}: {a.Message} [{a.Cancel}]", null);
                    a.SetResult(false);
                }
                else
                    Dialog($"{a.Title}: {a.Message} [{a.Accept}|{a.Cancel}]", answer => a.SetResult(Is(answer, a.Accept)));
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(typeof(Screens), Page.ActionSheetSignalName, (page, a) =>
            {
                var buttons = a.Buttons.Concat(new[] { a.Destruction, a.Cancel }).Where(b => b != null).ToList();
                Dialog($"{a.Title}: [{string.Join("|", buttons)}]", answer => a.SetResult(buttons.FirstOrDefault(b => Is(answer, b)) ?? answer));
            });
        }

        private static void Dialog(string text, Action<string> answer)
        {
            Print("?? " + text);
            lock (_answers)
                _pendingDialog = answer;
            Answer(null);
        }

        /// <summary>Answers the open dialog, or the next one: an alert's accept text (else cancel), or
        /// the action sheet's button text.</summary>
        public static void Answer(string text)
        {
            Action<string> set = null;
            lock (_answers)
            {
                if (text != null)
                    _answers.Enqueue(text);
                if (_pendingDialog != null && _answers.Count > 0)
                {
                    set = _pendingDialog;
                    _pendingDialog = null;
                    text = _answers.Dequeue();
                }
            }
            if (set != null)
            {
                Print("-> " + text);
                set(text);
            }
        }
        #endregion
    }
}
