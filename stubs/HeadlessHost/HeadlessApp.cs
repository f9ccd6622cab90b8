// Stand-in for the phone: starts the app as the platform would, shows its top page as text and
// passes typed commands in as touches. It draws nothing and renders no real controls.
using System.Collections.Specialized;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using Syncfusion.Maui.Toolkit.TextInputLayout;

namespace WELNOVEX.HeadlessHost;

public sealed class HeadlessApp
{
    static readonly UiThread Ui = new();
    static readonly TimeSpan IdleTimeout = TimeSpan.FromSeconds(20);

    readonly List<string> _alerts = new();
    readonly Dictionary<CollectionView, Dictionary<object, View>> _itemViews = new();
    List<Element> _numbered = new();
    IMauiContext _context;

    public Application App { get; private set; }
    public Window Window { get; private set; }
    public IServiceProvider Services { get; private set; }

    /// <summary>
    /// Every alert shown so far, as "title: message".
    /// </summary>
    public IReadOnlyList<string> Alerts => _alerts;

    /// <summary>
    /// Starts the app with its Preferences and SecureStorage kept in the given folder.
    /// </summary>
    public static HeadlessApp Start(string dataFolder)
    {
        DispatcherProvider.SetCurrent(Ui);
        DependencyService.Register<IFontNamedSizeService, FontNamedSizes>();
        FileStore.Install(dataFolder);
        var host = new HeadlessApp();
        Ui.Invoke(() => { host.Launch(); return true; });
        host.Settle();
        return host;
    }

    void Launch()
    {
        var mauiApp = MauiProgram.CreateMauiApp();
        Services = mauiApp.Services;
        _context = new MauiContext(new HostServices(Services, ShowAlert));
        App = (Application)Services.GetRequiredService<IApplication>();
        Attach(App);
        Window = (Window)((IApplication)App).CreateWindow(new ActivationState(_context));
        Attach(Window);
        Window.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(Window.Page)) AttachPage(); };
        App.ModalPushed += (_, e) => Attach(e.Modal);
        AttachPage();
    }

    /// <summary>
    /// Each alert resolves to true at once and is only recorded and printed. On a device, the alert
    /// stays open until the user picks a button.
    /// </summary>
    Task<bool> ShowAlert(Page page, AlertArguments arguments)
    {
        _alerts.Add($"{arguments.Title}: {arguments.Message}");
        Console.WriteLine($"ALERT {arguments.Title}: {arguments.Message}");
        arguments.SetResult(true);
        return Task.FromResult(true);
    }

    void AttachPage()
    {
        Attach(Window.Page);
        ShowShellContent();
    }

    void ShowShellContent()
    {
        if (Window.Page is Shell { CurrentItem.CurrentItem.CurrentItem: IShellContentController content })
        {
            Attach(content.GetOrCreateContent());
        }
    }

    void Attach(Element element)
    {
        if (element == null || element.Handler != null) return;
        // Pages and other elements get handlers whose platform object is a bare object. On a
        // device, handlers create native controls, so nothing here is laid out, measured or raises
        // native events.
        IElementHandler handler = element is Page ? new PageHandler() : new HostElementHandler();
        handler.SetMauiContext(_context);
        element.Handler = handler;
    }

    /// <summary>
    /// The page a user would see: the top modal, else the top of the navigation stack, else the
    /// shell's current page.
    /// </summary>
    public Page TopPage
    {
        get
        {
            var root = Window.Page;
            var navigation = root.Navigation;
            if (navigation.ModalStack.Count > 0) return navigation.ModalStack[^1];
            if (navigation.NavigationStack.Count > 1) return navigation.NavigationStack[^1];
            return root is Shell shell ? shell.CurrentPage : root;
        }
    }

    void Settle()
    {
        Ui.WaitIdle(IdleTimeout);
        Ui.Invoke(() => { ShowShellContent(); return true; });
        Ui.WaitIdle(IdleTimeout);
    }

    /// <summary>
    /// Carries out one command, waits until the app is idle and returns the screen.
    /// </summary>
    public string Run(string command)
    {
        var outcome = Ui.Invoke(() => Act(command.Trim()));
        Settle();
        return (outcome == null ? "" : outcome + Environment.NewLine) + Screen();
    }

    /// <summary>
    /// Runs code on the UI thread, as the app's own code runs, and waits until the app is idle.
    /// </summary>
    public void Do(Action action)
    {
        Ui.Invoke(() => { action(); return true; });
        Settle();
    }

    string Act(string command)
    {
        var parts = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return null;
        Element Target() => int.TryParse(parts.ElementAtOrDefault(1), out var n) && n >= 1 && n <= _numbered.Count
            ? _numbered[n - 1]
            : throw new ArgumentException($"no element {parts.ElementAtOrDefault(1)} on the screen");
        try
        {
            switch (parts[0])
            {
                case "type":
                    if (Target() is not Entry entry) return "? that is not an entry";
                    entry.Text = parts.ElementAtOrDefault(2) ?? "";
                    return null;
                case "pick":
                    if (Target() is not Picker picker) return "? that is not a picker";
                    picker.SelectedIndex = int.Parse(parts[2]);
                    return null;
                case "check":
                    if (Target() is not CheckBox box) return "? that is not a check box";
                    box.IsChecked = !box.IsChecked;
                    return null;
                case "tap":
                    return Tap(Target());
                case "tab":
                    var shell = (Shell)Window.Page;
                    shell.CurrentItem.CurrentItem = shell.CurrentItem.Items[int.Parse(parts[1]) - 1];
                    return null;
                case "back":
                    var navigation = Window.Page.Navigation;
                    if (navigation.ModalStack.Count > 0) navigation.PopModalAsync();
                    else if (navigation.NavigationStack.Count > 1) navigation.PopAsync();
                    return null;
                case "screen":
                    return null;
                default:
                    return "commands: type N text | pick N i | check N | tap N | tab N | back | screen | quit";
            }
        }
        catch (Exception ex) when (ex is ArgumentException or FormatException or InvalidCastException)
        {
            return "? " + ex.Message;
        }
    }

    static string Tap(Element element)
    {
        if (element is Button button)
        {
            if (!button.IsEnabled) return "? the button is disabled";
            ((IButtonController)button).SendClicked();
            return null;
        }
        var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
        if (tap == null) return "? nothing to tap there";
        // Only the first TapGestureRecognizer is used, and only its Command runs. A real tap also
        // raises each recognizer's Tapped event.
        tap.Command?.Execute(tap.CommandParameter);
        return null;
    }

    /// <summary>
    /// The top page as text: its title, then each visible label, entry, picker, check box,
    /// button and tappable area, numbered.
    /// </summary>
    public string Screen() => Ui.Invoke(() =>
    {
        var text = new StringBuilder();
        var page = TopPage;
        text.AppendLine($"== {page.Title} ({page.GetType().Name})");
        if (Window.Page is Shell shell && shell.Navigation.ModalStack.Count == 0)
        {
            text.AppendLine("tabs: " + string.Join(" | ", shell.CurrentItem.Items.Select((s, i) => $"{i + 1} {s.Title}{(s == shell.CurrentItem.CurrentItem ? "*" : "")}")));
        }
        _numbered = new List<Element>();
        Describe(page, text, "", null);
        return text.ToString();
    });

    void Describe(Element element, StringBuilder text, string indent, string hint)
    {
        if (element is VisualElement { IsVisible: false }) return;
        string Number(Element e)
        {
            _numbered.Add(e);
            return $"{indent}[{_numbered.Count}] ";
        }
        switch (element)
        {
            case Label label:
                if (label.GestureRecognizers.Count > 0) text.AppendLine($"{Number(label)}link \"{label.Text}\"");
                else if (!string.IsNullOrEmpty(label.Text)) text.AppendLine($"{Number(label)}{label.Text}");
                return;
            case Entry entry:
                var value = entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text;
                text.AppendLine($"{Number(entry)}entry ({hint ?? entry.Placeholder}): {value}");
                return;
            case Picker picker:
                var items = string.Join(", ", picker.Items.Select((item, i) => $"{i}={item}"));
                var selected = picker.SelectedIndex >= 0 ? picker.Items.ElementAtOrDefault(picker.SelectedIndex) : "-";
                text.AppendLine($"{Number(picker)}picker ({hint}): {selected} [{items}]");
                return;
            case CheckBox box:
                text.AppendLine($"{Number(box)}check ({hint}): {(box.IsChecked ? "[x]" : "[ ]")}");
                return;
            case Button button:
                var caption = string.IsNullOrEmpty(button.Text) && button.ImageSource is FontImageSource icon ? $"icon {(int)icon.Glyph[0]:X4}" : button.Text;
                text.AppendLine($"{Number(button)}button \"{caption}\"{(button.IsEnabled ? "" : " (disabled)")}");
                return;
            case CollectionView list:
                if (list.Header is View header) Describe(header, text, indent, null);
                var index = 0;
                foreach (var view in ItemViews(list))
                {
                    text.AppendLine($"{indent}-- item {++index}");
                    Describe(view, text, indent + "  ", null);
                }
                return;
        }
        if (element is View { GestureRecognizers.Count: > 0 } tappable)
        {
            text.AppendLine($"{Number(tappable)}tap area");
        }
        if (element is SfTextInputLayout layout) hint = layout.Hint;
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
        {
            Describe(child, text, indent, hint);
        }
    }

    /// <summary>
    /// Makes each item's view from the list's template, as the platform does, and keeps it while
    /// the item stays in the list.
    /// </summary>
    IEnumerable<View> ItemViews(CollectionView list)
    {
        if (!_itemViews.TryGetValue(list, out var views))
        {
            _itemViews[list] = views = new Dictionary<object, View>();
        }
        var items = list.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
        foreach (var gone in views.Keys.Where(k => !items.Contains(k)).ToList())
        {
            views.Remove(gone);
        }
        // Views are built for every item in the source at once. The platform's CollectionView
        // creates them only for items scrolled into view.
        foreach (var item in items)
        {
            if (!views.TryGetValue(item, out var view))
            {
                view = (View)list.ItemTemplate.CreateContent();
                view.BindingContext = item;
                view.Parent = list;
                views[item] = view;
            }
            yield return view;
        }
    }

    /// <summary>
    /// Named font sizes ("Header", "Large"), which the platform otherwise supplies.
    /// </summary>
    sealed class FontNamedSizes : IFontNamedSizeService
    {
        /// <summary>
        /// These are fixed numbers that ignore the target element type and useOldSizes, unlike the
        /// platform's service. Default, Medium, Body, Subtitle and Caption all fall to 14.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 12,
            NamedSize.Large => 20,
            NamedSize.Header or NamedSize.Title => 24,
            _ => 14
        };
    }

    sealed class HostElementHandler : ElementHandler<IElement, object>
    {
        public HostElementHandler() : base(ElementHandler.ElementMapper) { }
        protected override object CreatePlatformElement() => new object();
    }

    sealed class PageHandler : ViewHandler<IView, object>
    {
        public PageHandler() : base(ViewHandler.ViewMapper) { }
        protected override object CreatePlatformView() => new object();
    }

    /// <summary>
    /// The app's services, plus the window's alert manager that prints each alert and answers OK.
    /// </summary>
    sealed class HostServices : IServiceProvider, IKeyedServiceProvider
    {
        const string AlertKey = "Microsoft.Maui.Controls.DisplayAlert";
        readonly IServiceProvider _services;
        readonly Func<Page, AlertArguments, Task<bool>> _alert;

        public HostServices(IServiceProvider services, Func<Page, AlertArguments, Task<bool>> alert)
        {
            _services = services;
            _alert = alert;
        }

        public object GetService(Type serviceType) => _services.GetService(serviceType);

        public object GetKeyedService(Type serviceType, object serviceKey) =>
            Equals(serviceKey, AlertKey) ? _alert : (_services as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey);

        public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
            GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"no service {serviceType} for {serviceKey}");
    }
}
