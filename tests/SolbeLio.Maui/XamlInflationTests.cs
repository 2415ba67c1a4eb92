using System.Reactive.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Castle.DynamicProxy;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using MITAREL.DependencyInjection.Abstractions;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using MITAREL.PersistentStorage.Abstractions;
using NORRATEC.Interfaces;
using StrongInject;
using NORRATEC.Interfaces.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Popups;
using GraphicsColors = Microsoft.Maui.Graphics.Colors;
using Colors = SolbeLio.Maui.CoreModule.Toolbox.Colors;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace Tests.SolbeLio.Maui;

/// <summary>
/// The app's container as far as the views ask it themselves (the image cache of every image
/// view); view models are not in it, so views that resolve theirs are left to XamlC.
/// </summary>
[RegisterModule(typeof(MitarelDependencyInjectionModule))]
[Register(typeof(XamlInflationTests.NoImageCache), typeof(IImageCacheService))]
public partial class XamlViewsContainer : IContainer<IMitarelServiceContainer>, IContainer<IImageCacheService>
{
}

/// <summary>
/// Every XAML of the app (its pages, popups and components) is inflated as the phone would when it
/// opens, with the brand's static resources in place, so a XAML naming what does not exist fails
/// here rather than on the phone.
/// </summary>
[Collection(nameof(Application.Current))]
public class XamlInflationTests
{
    [Fact]
    public void Every_xaml_of_the_app_inflates_and_its_bindings_find_their_members()
    {
        DispatcherProvider.SetCurrent(new InlineDispatcher());
        // The app itself: Styles registers its implicit styles in the application's resources, and
        // its handler's context gives the elements their animation manager (animations never tick).
        Application.Current = new Application
        {
            Handler = new AppHandler(new MauiContext(new ServiceCollection()
                .AddSingleton<IAnimationManager>(new AnimationManager(new StillTicker()))
                .BuildServiceProvider()))
        };
        InitializeAppResources();
        MitarelServiceProvider.Initialize<XamlViewsContainer>();
        AppContext.SetSwitch("Microsoft.Maui.RuntimeFeature.EnableDiagnostics", true);

        var faults = new List<string>();
        var current = "";
        void OnBindingFailed(object? sender, BindingBaseErrorEventArgs e)
        {
            // No value yet (nothing bound to the view) is not a fault of the XAML.
            if (e.MessageArgs is [null, ..])
            {
                return;
            }

            faults.Add($"{current}: binding {e.XamlSourceInfo?.SourceUri}({e.XamlSourceInfo?.LineNumber}): {string.Format(e.Message, e.MessageArgs)}");
        }

        BindingDiagnostics.BindingFailed += OnBindingFailed;
        try
        {
            foreach (var type in XamlTypes())
            {
                current = type.FullName!;
                var constructor = type.GetConstructor(Type.EmptyTypes);
                if (constructor is null)
                {
                    // Built only by the container with its view model: its XAML is checked by XamlC
                    // (the project's inflator) when the app builds.
                    continue;
                }

                try
                {
                    constructor.Invoke(null);
                }
                catch (TargetInvocationException e) when (e.InnerException is InvalidOperationException { Message: var message }
                                                           && message.StartsWith("Couldn't resolve type"))
                {
                    // A page that resolves its view model from the container: built by the container
                    // with it; its XAML is checked by XamlC.
                }
                catch (TargetInvocationException e)
                {
                    faults.Add($"{current}: {e.InnerException}");
                }
            }
        }
        finally
        {
            BindingDiagnostics.BindingFailed -= OnBindingFailed;
            Application.Current = null;
        }

        Assert.True(faults.Count == 0, string.Join(Environment.NewLine, faults));
    }

    /// <summary>
    /// The classes whose XAML the app's assembly carries, as its XamlResourceId attributes list them.
    /// </summary>
    private static IEnumerable<Type> XamlTypes() =>
        typeof(GenericPopup).Assembly.GetCustomAttributes<XamlResourceIdAttribute>()
            .Select(attribute => attribute.Type)
            .Where(type => type is { IsAbstract: false, ContainsGenericParameters: false })
            .OrderBy(type => type.FullName);

    /// <summary>
    /// As AppBase.InitializeAppResources does with a brand's classes; the brand's values are stood in
    /// by proxies of the abstract bases (colours grey, texts and paths their member's name).
    /// </summary>
    private static void InitializeAppResources()
    {
        TextResources.Current = new MauiTestTexts();
        PngPaths.Current = Brand<PngPaths>();
        SvgPaths.Current = Brand<SvgPaths>();
        AnimationPaths.Current = Brand<AnimationPaths>();
        ExternalUrlResourcesBase.Current = Brand<ExternalUrlResourcesBase>();
        ImageLottiePaths.Current = Brand<ImageLottiePaths>();

        Colors.Current = Brand<Colors>();
        Styles.Initialize(Brand<Styles>());

        AudioPaths.Current = Brand<AudioPaths>();
    }

    private static readonly ProxyGenerator Proxies = new();

    private static T Brand<T>() where T : class => (T)Proxies.CreateClassProxy(typeof(T), new BrandValues());

    private sealed class BrandValues : IInterceptor
    {
        public void Intercept(IInvocation invocation)
        {
            if (!invocation.Method.IsAbstract)
            {
                invocation.Proceed();
                return;
            }

            var type = invocation.Method.ReturnType;
            invocation.ReturnValue =
                type == typeof(string) ? invocation.Method.Name.Replace("get_", "").Replace("Inner", "")
                : type == typeof(Color) ? GraphicsColors.Grey
                : type.IsInstanceOfType(invocation.Proxy) ? invocation.Proxy
                : type.IsValueType ? RuntimeHelpers.GetUninitializedObject(type)
                : null;
        }
    }

    internal sealed class NoImageCache : IImageCacheService
    {
        public IObservable<UrlImageModel> WhenCachedImageChangedObservable => Observable.Never<UrlImageModel>();

        public Task<IMitarelCachedFile> GetImageAsync(Uri imageUrl) => throw new NotSupportedException("No image is downloaded while inflating.");
    }

    private sealed class AppHandler : ElementHandler<IApplication, object>
    {
        public AppHandler(IMauiContext context) : base(ElementMapper) => SetMauiContext(context);

        protected override object CreatePlatformElement() => new();
    }

    private sealed class StillTicker : ITicker
    {
        public bool IsRunning { get; private set; }

        public bool SystemEnabled => true;

        public int MaxFps { get; set; } = 60;

        public Action? Fire { get; set; }

        public void Start() => IsRunning = true;

        public void Stop() => IsRunning = false;
    }

    /// <summary>
    /// The main thread's dispatcher: everything runs at once on the calling thread.
    /// </summary>
    private sealed class InlineDispatcher : IDispatcher, IDispatcherProvider
    {
        public bool IsDispatchRequired => false;

        public bool Dispatch(Action action)
        {
            action();
            return true;
        }

        public bool DispatchDelayed(TimeSpan delay, Action action) => Dispatch(action);

        public IDispatcherTimer CreateTimer() => new Timer();

        public IDispatcher GetForCurrentThread() => this;

        private sealed class Timer : IDispatcherTimer
        {
            public TimeSpan Interval { get; set; }

            public bool IsRepeating { get; set; }

            public bool IsRunning { get; private set; }

            public event EventHandler? Tick;

            public void Start() => IsRunning = true;

            public void Stop() => IsRunning = false;
        }
    }
}
