// Stand-in for the phone: starts a brand's MAUI app on this machine and lets a person use it as text.
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Handlers;

namespace PhoneHost;

public static class Program
{
    private const string Usage = """
        usage: PhoneHost <brand>                  start a brand's app (selmetra, lorbebex)
               PhoneHost --app <App.dll> <Type>   start the app whose MauiProgram is <Type> in <App.dll>
        then type "help" for the commands.
        """;

    public static int Main(string[] args)
    {
        if (!TryGetProgram(args, out var name, out var programType))
        {
            Console.Error.WriteLine(name.Length > 0 ? $"[phone] no brand \"{name}\" on this phone\n{Usage}" : Usage);
            return 2;
        }

        var dispatcher = new PhoneDispatcher();
        var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".phonehost", name.ToLowerInvariant());
        // A brand's program here derives from the brand's MauiProgram: the app is the brand's assembly.
        var appAssembly = programType.Assembly == typeof(Program).Assembly ? programType.BaseType!.Assembly : programType.Assembly;
        DeviceServices.Install(dispatcher, folder, appAssembly);
        Console.WriteLine($"[phone] {name}: app data in {folder}");

        var phone = Phone.Create(dispatcher);
        var crashed = false;
        dispatcher.Dispatch(() =>
        {
            try
            {
                phone.Start(() => CreateMauiApp(programType));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"[phone] the app crashed while starting: {e}");
                crashed = true;
                dispatcher.Stop();
            }
        });
        new InputLoop(phone, new ScreenPrinter(new MopupsPopupSource())).Start();
        dispatcher.Run();
        return crashed ? 1 : 0;
    }

    /// <summary>
    /// The brands: each maps to its MauiProgram class with the phone's additions (BrandPrograms.cs;
    /// the brand's project is referenced in PhoneHost.csproj).
    /// </summary>
    private static Type? BrandProgram(string brand) => brand.ToLowerInvariant() switch
    {
        "selmetra" => typeof(SelmeTraOnPhone),
        "lorbebex" => typeof(LorbeBexOnPhone),
        _ => null
    };

    private static bool TryGetProgram(string[] args, out string name, out Type programType)
    {
        name = "";
        programType = null!;
        if (args is ["--app", var path, var typeName])
        {
            var fullPath = Path.GetFullPath(path);
            var folder = Path.GetDirectoryName(fullPath)!;
            // The app's own dependencies are loaded from beside it; MAUI itself is the host's.
            AssemblyLoadContext.Default.Resolving += (context, assemblyName) =>
                File.Exists(Path.Combine(folder, assemblyName.Name + ".dll"))
                    ? context.LoadFromAssemblyPath(Path.Combine(folder, assemblyName.Name + ".dll"))
                    : null;
            var assembly = AssemblyLoadContext.Default.LoadFromAssemblyPath(fullPath);
            programType = assembly.GetType(typeName, throwOnError: true)!;
            name = assembly.GetName().Name!;
            return true;
        }

        var brand = args is ["--brand", var b] ? b : args is [var a] && !a.StartsWith('-') ? a : null;
        name = brand ?? "";
        if (brand is null || BrandProgram(brand) is not { } type)
        {
            return false;
        }

        programType = type;
        return true;
    }

    /// <summary>
    /// The one place that calls the app's MauiProgram: its public parameterless method that
    /// returns the MauiApp, CreateMauiApp first (static, or on a new instance of the program class).
    /// </summary>
    private static MauiApp CreateMauiApp(Type programType)
    {
        var method = programType.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .Where(m => m.ReturnType == typeof(MauiApp) && m.GetParameters().Length == 0)
            .OrderBy(m => m.Name != "CreateMauiApp")
            .FirstOrDefault()
            ?? throw new MissingMethodException($"{programType} has no public method returning MauiApp");
        try
        {
            return (MauiApp)method.Invoke(method.IsStatic ? null : Activator.CreateInstance(programType), null)!;
        }
        catch (TargetInvocationException e) when (e.InnerException is not null)
        {
            ExceptionDispatchInfo.Throw(e.InnerException);
            throw;
        }
    }
}

/// <summary>The app running on the phone: its MauiApp, its Application and its one window.</summary>
public sealed class Phone(PhoneDispatcher dispatcher)
{
    /// <summary>The phone the app runs on (one per process), for the brand programs' additions.</summary>
    public static Phone? Current { get; private set; }

    public PhoneDispatcher Dispatcher => dispatcher;

    public static Phone Create(PhoneDispatcher dispatcher) => Current = new Phone(dispatcher);

    public MauiApp? MauiApp { get; private set; }

    public Application? Application { get; private set; }

    public Window? Window { get; private set; }

    public bool Asleep { get; private set; }

    /// <summary>
    /// Raised on the main thread with the JSON of each delivered push notification: the brand's
    /// push notification handler is wired to it.
    /// </summary>
    public event Action<string>? PushDelivered;

    public bool DeliverPush(string json)
    {
        PushDelivered?.Invoke(json);
        return PushDelivered is not null;
    }

    /// <summary>
    /// As the phone's activity does: builds the MauiApp, resolves the Application, has it create
    /// its window and runs the window's lifecycle (Created calls the app's OnStart).
    /// </summary>
    public void Start(Func<MauiApp> createMauiApp)
    {
        MauiApp = createMauiApp();
        var services = MauiApp.Services;
        var application = services.GetRequiredService<IApplication>();
        Application = (Application)application;
        // The application's and the window's handlers hold the context that elements find through
        // their parents: the app's services (pages made by DI) and the phone's animation frames.
        var context = new MauiContext(new PhoneServices(services, new AnimationManager(new PhoneDispatcher.PhoneTicker(dispatcher))));
        Application.Handler = new PhoneHandler<IApplication>(this, context);
        var window = application.CreateWindow(new ActivationState(context));
        Window = (Window)window;
        Window.Handler = new PhoneHandler<IWindow>(this, context);
        Window.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(Window.Page))
            {
                ShowPage(Window.Page);
            }
        };
        ShowPage(Window.Page);
        window.Created();
        window.Activated();
    }

    /// <summary>
    /// A shell creates a tab's page only when the platform shows it: this does, for the shell's
    /// current content, whenever the shell moves.
    /// </summary>
    private static void ShowPage(Page? page)
    {
        if (page is not Shell shell)
        {
            return;
        }

        void CreateCurrentContent() =>
            (shell.CurrentItem?.CurrentItem?.CurrentItem as IShellContentController)?.GetOrCreateContent();

        shell.Navigated += (_, _) => CreateCurrentContent();
        shell.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName is nameof(Shell.CurrentItem) or nameof(Shell.CurrentState))
            {
                CreateCurrentContent();
            }
        };
        CreateCurrentContent();
    }

    /// <summary>The app goes to the background: Stopped calls the app's OnSleep.</summary>
    public void Sleep()
    {
        if (Window is IWindow window && !Asleep)
        {
            Asleep = true;
            window.Deactivated();
            window.Stopped();
        }
    }

    /// <summary>The app comes back: Resumed calls the app's OnResume.</summary>
    public void Resume()
    {
        if (Window is IWindow window && Asleep)
        {
            Asleep = false;
            window.Resumed();
            window.Activated();
        }
    }
}

/// <summary>The application's or the window's handler: the phone itself is their platform element.</summary>
public sealed class PhoneHandler<TElement> : ElementHandler<TElement, Phone>
    where TElement : class, IElement
{
    private readonly Phone _phone;

    public PhoneHandler(Phone phone, IMauiContext context) : base(ElementMapper)
    {
        _phone = phone;
        SetMauiContext(context);
    }

    protected override Phone CreatePlatformElement() => _phone;
}

/// <summary>The app's services, with the phone's animation manager in place of the default one.</summary>
public sealed class PhoneServices(IServiceProvider services, IAnimationManager animationManager) : IKeyedServiceProvider
{
    public object? GetService(Type serviceType) =>
        serviceType == typeof(IAnimationManager) ? animationManager
        : serviceType == typeof(ITicker) ? animationManager.Ticker
        : services.GetService(serviceType);

    public object? GetKeyedService(Type serviceType, object? serviceKey) => ((IKeyedServiceProvider)services).GetKeyedService(serviceType, serviceKey);

    public object GetRequiredKeyedService(Type serviceType, object? serviceKey) => ((IKeyedServiceProvider)services).GetRequiredKeyedService(serviceType, serviceKey);
}
