// Stand-in for the Xamarin.Forms Android renderers' part: shows Application.MainPage, creates the
// Shell's current content, sends Appearing/Disappearing when the visible page changes, enables the
// pages it shows (so their dialogs come through), draws the visible page as numbered lines of text
// and turns `tap`/`type`/`pick`/`back`/`flyout` into what a touch on the native control does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Welritec.Stubs.Phone
{
    internal static class Renderer
    {
        static Page _main, _visible;
        static readonly HashSet<ShellContent> FailedContent = new HashSet<ShellContent>();
        static readonly List<object> Targets = new List<object>();
        static readonly List<Element> FlyoutItems = new List<Element>();
        static readonly ConditionalWeakTable<ItemsView, List<(object item, View view)>> Realized = new ConditionalWeakTable<ItemsView, List<(object, View)>>();

        // A row of a ListView, CollectionView or TableView.
        sealed class Row
        {
            public Element List;
            public int Index;
            public object Item;
            public Cell Cell;
        }

        // Runs on the UI thread whenever its queue empties, as the renderers react to changes.
        internal static void Sync()
        {
            Page main = Application.Current?.MainPage;
            if (main != _main)
            {
                _main?.SendDisappearing();
                _main = main;
                _visible = null;
                if (main == null)
                    return;
                main.IsPlatformEnabled = true;
                main.SendAppearing();
            }
            if (main == null)
                return;
            Page root = main is Shell ? main : main.Navigation.ModalStack.LastOrDefault() ?? main;
            Page visible = Visible(root);
            if (visible == _visible)
                return;
            if (_visible != null && !IsAncestor(_visible, visible))
                _visible.SendDisappearing();
            _visible = visible;
            root.IsPlatformEnabled = true;
            for (Element e = visible; e != null; e = e.Parent)
                if (e is Page p)
                    p.IsPlatformEnabled = true;
            visible.SendAppearing();
        }

        static Page Visible(Page page)
        {
            switch (page)
            {
                case Shell shell when shell.Navigation.ModalStack.Count > 1:
                    // Shell reports the bottom modal as its current page; a popup pushed on top is what shows.
                    return Visible(shell.Navigation.ModalStack.Last());
                case Shell shell:
                    ShellContent content = shell.CurrentItem?.CurrentItem?.CurrentItem;
                    if (content != null && !FailedContent.Contains(content))
                    {
                        try { ((IShellContentController)content).GetOrCreateContent(); }
                        catch (Exception e) { FailedContent.Add(content); Phone.Crash(e); }
                    }
                    return shell.CurrentPage == null ? shell : Visible(shell.CurrentPage);
                case NavigationPage nav:
                    return nav.CurrentPage == null ? nav : Visible(nav.CurrentPage);
                case FlyoutPage flyout:
                    // The Detail is followed whether or not IsPresented is set; on Android,
                    // IsPresented true opens the flyout pane over the detail.
                    return flyout.Detail == null ? flyout : Visible(flyout.Detail);
                case MultiPage<Page> tabs:
                    return tabs.CurrentPage == null ? tabs : Visible(tabs.CurrentPage);
                default:
                    return page;
            }
        }

        static bool IsAncestor(Element a, Element b)
        {
            for (Element e = b; e != null; e = e.Parent)
                if (e == a)
                    return true;
            return false;
        }

        // ---- the screen

        static StringBuilder _sb;
        static bool _numbered;

        internal static string Render()
        {
            Sync();
            Targets.Clear();
            _sb = new StringBuilder();
            _numbered = true;
            Page page = _visible;
            if (page == null)
                return "(no page)\n";
            string where = Application.Current.MainPage is Shell shell ? "  " + shell.CurrentState?.Location : "";
            _sb.Append($"== {page.Title} ==  ({page.GetType().Name}{where}){(page.IsBusy ? "  busy..." : "")}\n");
            foreach (ToolbarItem item in page.ToolbarItems.OrderBy(t => t.Order == ToolbarItemOrder.Secondary))
                Line(0, item, $"toolbar: {item.Text}{Disabled(item.IsEnabled)}");
            foreach (Element child in ((IElementController)page).LogicalChildren)
                Visit(child, 0);
            return _sb.ToString();
        }

        static void Line(int depth, object target, string text)
        {
            _sb.Append(' ', depth * 2);
            if (_numbered)
            {
                Targets.Add(target);
                _sb.Append($"[{Targets.Count}] ");
            }
            else
                _sb.Append("- ");
            _sb.Append(text).Append('\n');
        }

        static void Note(int depth, string text) => _sb.Append(' ', depth * 2).Append(text).Append('\n');

        static string Disabled(bool enabled) => enabled ? "" : " (disabled)";

        static bool HasTap(Element e) => e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        static void Visit(Element e, int depth)
        {
            if (e is VisualElement ve && !ve.IsVisible)
                return;
            string tap = HasTap(e) ? " (tap)" : "";
            switch (e)
            {
                case Label l:
                    // Only the label's own tap recognizers count; Android also fires those
                    // attached to single Spans of FormattedText, which this stub offers no target
                    // for.
                    string text = l.FormattedText != null ? l.FormattedText.ToString() : l.Text;
                    if (!String.IsNullOrEmpty(text) || tap != "")
                        Line(depth, l, $"label: {text}{tap}");
                    return;
                case Entry en:
                    Line(depth, en, $"entry [{en.Placeholder}]: {(en.IsPassword ? new string('*', en.Text?.Length ?? 0) : en.Text)}{Input(en)}");
                    return;
                case Editor ed:
                    Line(depth, ed, $"editor [{ed.Placeholder}]: {ed.Text}{Input(ed)}");
                    return;
                case SearchBar sb:
                    Line(depth, sb, $"search [{sb.Placeholder}]: {sb.Text}{Input(sb)}");
                    return;
                case Button b:
                    Line(depth, b, $"button: {b.Text}{Disabled(b.IsEnabled)}");
                    return;
                case ImageButton ib:
                    Line(depth, ib, $"image button{Disabled(ib.IsEnabled)}");
                    return;
                case Image _:
                    Line(depth, e, "[image]" + tap);
                    return;
                case Switch s:
                    Line(depth, s, $"switch: {(s.IsToggled ? "on" : "off")}{Disabled(s.IsEnabled)}");
                    return;
                case CheckBox c:
                    Line(depth, c, $"checkbox: {(c.IsChecked ? "[x]" : "[ ]")}{Disabled(c.IsEnabled)}");
                    return;
                case Picker p:
                    string selected = p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : "";
                    Line(depth, p, $"picker [{p.Title}]: {selected}{Disabled(p.IsEnabled)}  ({String.Join(", ", p.Items.Select((item, i) => $"{i}={item}"))})");
                    return;
                case ActivityIndicator a:
                    if (a.IsRunning)
                        Line(depth, a, "busy...");
                    return;
                case ListView lv:
                    RenderListView(lv, depth);
                    return;
                case TableView tv:
                    RenderTableView(tv, depth);
                    return;
                case ItemsView iv:
                    RenderItemsView(iv, depth);
                    return;
            }
            if (tap != "")
            {
                Line(depth, e, "tap area:");
                depth++;
            }
            IEnumerable<Element> children = ((IElementController)e).LogicalChildren;
            if (e is Grid)
                children = children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c));
            foreach (Element child in children.ToList())
                Visit(child, depth);
        }

        static string Input(InputView v) => Disabled(v.IsEnabled) + (v.IsReadOnly ? " (read-only)" : "");

        static void RenderListView(ListView lv, int depth)
        {
            var cells = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
            Note(depth, $"list: {cells.Count} items");
            for (int i = 0; i < cells.Count; i++)
            {
                Cell cell = cells[i];
                bool selected = lv.SelectedItem != null && Equals(lv.SelectedItem, cell.BindingContext);
                Line(depth + 1, new Row { List = lv, Index = i, Item = cell.BindingContext, Cell = cell }, $"item {i + 1}{(selected ? " (selected)" : "")}{Disabled(cell.IsEnabled)}:");
                RenderCell(cell, depth + 2);
            }
        }

        static void RenderTableView(TableView tv, int depth)
        {
            foreach (TableSection section in tv.Root)
            {
                Note(depth, $"section: {section.Title}");
                int i = 0;
                foreach (Cell cell in section)
                {
                    Line(depth + 1, new Row { List = tv, Index = i++, Item = cell, Cell = cell }, $"row{Disabled(cell.IsEnabled)}:");
                    RenderCell(cell, depth + 2);
                }
            }
        }

        static void RenderCell(Cell cell, int depth)
        {
            switch (cell)
            {
                case ViewCell vc when vc.View != null:
                    Visit(vc.View, depth);
                    break;
                case TextCell tc:
                    Note(depth, tc.Text + (String.IsNullOrEmpty(tc.Detail) ? "" : " / " + tc.Detail));
                    break;
            }
        }

        // CollectionView and the other ItemsViews: each item realised through its template (the
        // template's selector too), bound to the item and kept while the item stays at its place.
        static void RenderItemsView(ItemsView iv, int depth)
        {
            List<object> items = iv.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            // Every item gets a view, kept by index while the same item stays there; Android's
            // RecyclerView creates views only for items near the screen and reuses them while
            // scrolling.
            List<(object item, View view)> realized = Realized.GetValue(iv, _ => new List<(object, View)>());
            for (int i = 0; i < items.Count; i++)
            {
                if (i < realized.Count && ReferenceEquals(realized[i].item, items[i]))
                    continue;
                if (i < realized.Count)
                    iv.RemoveLogicalChild(realized[i].view);
                var entry = (items[i], Realize(iv, items[i]));
                if (i < realized.Count)
                    realized[i] = entry;
                else
                    realized.Add(entry);
            }
            while (realized.Count > items.Count)
            {
                iv.RemoveLogicalChild(realized[realized.Count - 1].view);
                realized.RemoveAt(realized.Count - 1);
            }

            Note(depth, $"list: {items.Count} items");
            if (items.Count == 0)
            {
                // Only a string or a View is shown when the list is empty; Android also renders
                // other EmptyView objects through EmptyViewTemplate, which this stub ignores.
                if (iv.EmptyView is string empty)
                    Note(depth + 1, empty);
                else if (iv.EmptyView is View emptyView)
                    Visit(emptyView, depth + 1);
            }
            var selectable = iv as SelectableItemsView;
            for (int i = 0; i < items.Count; i++)
            {
                bool selected = selectable != null && (Equals(selectable.SelectedItem, items[i]) || (selectable.SelectedItems?.Contains(items[i]) ?? false));
                Line(depth + 1, new Row { List = iv, Index = i, Item = items[i] }, $"item {i + 1}{(selected ? " (selected)" : "")}:");
                Visit(realized[i].view, depth + 2);
            }
        }

        static View Realize(ItemsView iv, object item)
        {
            DataTemplate template = iv.ItemTemplate;
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, iv);
            View view = template == null ? new Label { Text = item?.ToString() } : (View)template.CreateContent();
            view.BindingContext = item;
            iv.AddLogicalChild(view);
            return view;
        }

        // ---- what a touch does

        static object Target(int n) => n >= 1 && n <= Targets.Count ? Targets[n - 1] : null;

        internal static string Tap(int n)
        {
            switch (Target(n))
            {
                case null:
                    return $"nothing numbered {n} on this screen";
                case Button b:
                    if (!b.IsEnabled)
                        return "the button is disabled";
                    b.SendClicked();
                    return null;
                case ImageButton ib:
                    if (!ib.IsEnabled)
                        return "the button is disabled";
                    ib.SendClicked();
                    return null;
                case MenuItem item:
                    if (!item.IsEnabled)
                        return "the item is disabled";
                    ((IMenuItemController)item).Activate();
                    return null;
                case Entry en:
                    en.SendCompleted(); // the keyboard's return key
                    return null;
                case SearchBar sb:
                    sb.OnSearchButtonPressed();
                    return null;
                case Switch s:
                    if (!s.IsEnabled)
                        return "the switch is disabled";
                    s.IsToggled = !s.IsToggled;
                    return null;
                case CheckBox c:
                    if (!c.IsEnabled)
                        return "the checkbox is disabled";
                    c.IsChecked = !c.IsChecked;
                    return null;
                case Picker _:
                    return "a picker takes: pick N index";
                case Row row:
                    return Select(row);
                case View v when HasTap(v):
                    if (!v.IsEnabled)
                        return "it is disabled";
                    foreach (TapGestureRecognizer tap in v.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        tap.SendTapped(v);
                    return null;
                default:
                    return "nothing to tap there";
            }
        }

        static string Select(Row row)
        {
            switch (row.List)
            {
                case ListView lv:
                    if (!row.Cell.IsEnabled)
                        return "the item is disabled";
                    lv.NotifyRowTapped(row.Index, row.Cell);
                    return null;
                case TableView tv:
                    if (!row.Cell.IsEnabled)
                        return "the row is disabled";
                    ((ITableViewController)tv).Model.RowSelected(row.Cell);
                    return null;
                case SelectableItemsView siv when siv.SelectionMode == SelectionMode.Single:
                    siv.SelectedItem = row.Item;
                    return null;
                case SelectableItemsView siv when siv.SelectionMode == SelectionMode.Multiple:
                    if (siv.SelectedItems.Contains(row.Item))
                        siv.SelectedItems.Remove(row.Item);
                    else
                        siv.SelectedItems.Add(row.Item);
                    return null;
                default:
                    return "the list does not select";
            }
        }

        internal static string Type(int n, string text)
        {
            if (!(Target(n) is InputView input))
                return $"nothing to type in at {n}";
            if (!input.IsEnabled || input.IsReadOnly)
                return "it does not take typing";
            if (text.Length > input.MaxLength)
                text = text.Substring(0, input.MaxLength);
            input.Text = text;
            return null;
        }

        internal static string Pick(int n, int index)
        {
            if (!(Target(n) is Picker p))
                return $"no picker at {n}";
            if (!p.IsEnabled)
                return "the picker is disabled";
            // An index of -1 clears the selection here, which Android's picker dialog has no touch
            // for.
            if (index < -1 || index >= p.Items.Count)
                return $"the picker has items 0..{p.Items.Count - 1}";
            p.SelectedIndex = index;
            return null;
        }

        // Android's back button: the top modal page first, else the main page (Shell and
        // NavigationPage pop their stacks there).
        internal static string Back()
        {
            Page main = Application.Current?.MainPage;
            if (main == null)
                return "no page";
            Page modal = main.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                    main.Navigation.PopModalAsync();
                return null;
            }
            if (!main.SendBackButtonPressed())
                return "[back] nothing to go back to (Android would close the app)";
            return null;
        }

        // ---- the Shell's flyout

        internal static string Flyout()
        {
            if (!(Application.Current?.MainPage is Shell shell))
                return "no flyout (the main page is not a Shell)";
            Sync();
            var sb = new StringBuilder();
            FlyoutBehavior behavior = FlyoutBehavior.Flyout;
            for (Element e = _visible; e != null; e = e.Parent)
                if (e.IsSet(Shell.FlyoutBehaviorProperty))
                {
                    behavior = Shell.GetFlyoutBehavior(e);
                    break;
                }
            sb.Append("== flyout ==" + (behavior == FlyoutBehavior.Flyout ? "" : $"  (flyout {behavior} on this page)") + "\n");

            View header = ((IShellController)shell).FlyoutHeader;
            if (header != null)
            {
                StringBuilder screen = _sb;
                bool numbered = _numbered;
                _sb = sb;
                // Header lines go unnumbered, so nothing in the header can be tapped here, while
                // on Android the header is a live view that takes touches.
                _numbered = false;
                Visit(header, 1);
                _sb = screen;
                _numbered = numbered;
            }

            FlyoutItems.Clear();
            foreach (List<Element> group in ((IShellController)shell).GenerateFlyoutGrouping())
                foreach (Element item in group)
                {
                    FlyoutItems.Add(item);
                    string title = item is BaseShellItem b ? b.Title : (item as MenuItem)?.Text;
                    bool current = item == shell.CurrentItem || item == shell.CurrentItem?.CurrentItem;
                    // Each entry is only its title and route; Android draws flyout entries through
                    // the Shell's item templates, with their icons.
                    sb.Append($"  {FlyoutItems.Count}. {title}  {FlyoutRoute(item)}{(current ? "  (current)" : "")}\n");
                }
            return sb.ToString();
        }

        // The first route given in the app's XAML along the item's current path.
        static string FlyoutRoute(Element item)
        {
            if (item is IMenuItemController)
                return "(menu item)";
            for (Element e = item; e is BaseShellItem; )
            {
                string route = Routing.GetRoute(e);
                if (!String.IsNullOrEmpty(route) && !route.StartsWith("IMPL_") && !route.StartsWith("D_FAULT_"))
                    return "//" + route;
                e = (e as ShellItem)?.CurrentItem ?? (Element)(e as ShellSection)?.CurrentItem;
            }
            return "";
        }

        internal static string OpenFlyoutItem(int n)
        {
            if (!(Application.Current?.MainPage is Shell shell))
                return "no flyout (the main page is not a Shell)";
            if (FlyoutItems.Count == 0)
                Flyout();
            if (n < 1 || n > FlyoutItems.Count)
                return $"the flyout has items 1..{FlyoutItems.Count}";
            ((IShellController)shell).OnFlyoutItemSelected(FlyoutItems[n - 1]);
            shell.FlyoutIsPresented = false;
            return null;
        }
    }
}
