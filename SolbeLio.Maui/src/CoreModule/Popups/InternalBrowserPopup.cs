/*
 * Builds an in-app browser popup in code. The header row holds back and forward controls, a title
 * bound to the view model's Header and a close button bound to ClosePopupCommand. Below are a
 * one-unit divider row and a WebView whose Source is bound to the view model's Url. Back and
 * forward move through the WebView's own history. While the popup is shown, each navigation is
 * passed to the view model's OnNavigating.
 */
using System.Diagnostics.CodeAnalysis;
using NORRATEC.Interfaces;
using SkiaSharp;
using SolbeLio.CoreModule.Toolbox;
using Fonts = SolbeLio.CoreModule.Resources.Fonts;
using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Components.CSharp.StaticMarkup;
using SolbeLio.Maui.CoreModule.Toolbox;
using Colors = SolbeLio.Maui.CoreModule.Toolbox.Colors;
using Grid = Microsoft.Maui.Controls.Grid;
using LineBreakMode = Microsoft.Maui.LineBreakMode;
using StackOrientation = Microsoft.Maui.Controls.StackOrientation;
using Thickness = Microsoft.Maui.Thickness;

namespace SolbeLio.Maui.CoreModule.Popups;

public class InternalBrowserPopup : SolbeLioPopup<InternalBrowserViewModel>
{
    private Grid MainGrid;
    private HorizontalStackLayout NavigationPanel;
    private TintedImageButton GoBackButton;
    /// <summary>
    /// Forward taps are caught on the wrapping ContentView because the inner IconButton is
    /// input-transparent.
    /// </summary>
    private TapGestureRecognizer GoForwardGestureRecognizer;
    private Label TitleLabel;
    private WebView WebView;

    protected override View TopElementToApplySafeArea => NavigationPanel;

    #region C# XAML

    /// <summary>
    /// InitializeComponent must run before the commands are attached, because it assigns the fields
    /// they use.
    /// </summary>
    public InternalBrowserPopup(InternalBrowserViewModel viewModel, IDeviceSpecificService deviceSpecificService) : base(viewModel, deviceSpecificService)
    {
        InitializeComponent();

        GoBackButton.Command = new Command(OnGoBackCommand);
        GoForwardGestureRecognizer.Command = new Command(OnGoForwardCommand);
    }

    [MemberNotNull(nameof(MainGrid), nameof(NavigationPanel), nameof(GoBackButton), nameof(GoForwardGestureRecognizer), nameof(TitleLabel), nameof(WebView))]
    private void InitializeComponent()
    {
        Content = new Grid()
            .Name(out MainGrid)
            .BackgroundColor(Colors.SurfacePrimary)
            .RowDefinitions(
                new RowDefinition(GridLength.Auto),
                new RowDefinition(1),
                new RowDefinition(GridLength.Star)
            )
            .Children(
                new Grid()
                {
                    ColumnSpacing = 5,
                    ColumnDefinitions = new ColumnDefinitionCollection(
                        new ColumnDefinition(GridLength.Auto),
                        new ColumnDefinition(GridLength.Star),
                        new ColumnDefinition(GridLength.Auto)
                    ),
                    Children =
                    {
                        new HorizontalStackLayout()
                            .Name(out NavigationPanel)
                            .VerticalOptions(LayoutOptions.Center)
                            .Spacing(4)
                            .Margin(10, 0, 0, 0)
                            .Children(
                                new TintedImageButton()
                                    .Name(out GoBackButton)
                                    .Source(SvgPaths.GoBackArrowIcon)
                                    .IconColor(Colors.IconDark)
                                    .IconMargin(27, 2, 27, 15)
                                    .HorizontalOptions(LayoutOptions.Start),
                                new ContentView()
                                    .GestureRecognizers(
                                        new TapGestureRecognizer().Name(out GoForwardGestureRecognizer)
                                    )
                                    .Content(
                                        new IconButton()
                                            .Margin(27, 2, 27, 15)
                                            .Icon(Fonts.TaskIcon.NextArrow)
                                            .InputTransparent(true)
                                            .Size(22)
                                            .Color(Colors.IconDark)
                                    )
                            ),
                        new Label()
                            .Name(out TitleLabel)
                            .Style(Styles.MenuHeader)
                            .Column(0)
                            .ColumnSpan(3)
                            .Margin(0, 38)
                            .HorizontalOptions(LayoutOptions.Center)
                            .VerticalOptions(LayoutOptions.Center)
                            .LineBreakMode(LineBreakMode.TailTruncation)
                            .TextColor(Colors.TextPrimary)
                            .Bind(Label.TextProperty,
                                getter: static (InternalBrowserViewModel vm) => vm.Header),
                        new TintedImageButton()
                            .Column(2)
                            .HorizontalOptions(LayoutOptions.End)
                            .VerticalOptions(LayoutOptions.End)
                            .IconColor(Colors.IconPrimary)
                            .IconMargin(27, 2, 27, 15)
                            .Bind(TintedImageButton.CommandProperty, static (InternalBrowserViewModel vm) => vm.ClosePopupCommand)
                            .Source(SvgPaths.LightCrossIcon)
                    }
                },
                new BoxView()
                    .Row(1)
                    .Color(Colors.BorderXLight),
                new WebView()
                    .Name(out WebView)
                    .Row(2)
                    .Bind(WebView.SourceProperty,
                        getter: static (InternalBrowserViewModel vm) => vm.Url)
            );

    }

    #endregion
    
    #region Lifecycle

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Subscribing here and unsubscribing on disappearing keeps exactly one handler attached
        // each time the popup is shown.
        WebView.Navigating += OnWebViewNavigating;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        WebView.Navigating -= OnWebViewNavigating;
    }

    #endregion

    #region Handlers

    private void OnWebViewNavigating(object? sender, WebNavigatingEventArgs args)
    {
        ViewModel.OnNavigating(args.Url);
    }
    
    private void OnGoBackCommand()
    {
        // With no history to return to, the tap does nothing.
        if (WebView.CanGoBack)
            WebView.GoBack();
    }

    private void OnGoForwardCommand()
    {
        if (WebView.CanGoForward)
            WebView.GoForward();
    }

    #endregion

}
