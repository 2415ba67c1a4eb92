/*
 * Wraps a text entry and an optional leading search icon in a reusable view, exposing its text,
 * placeholder, icon visibility and focus command as bindable properties. When the entry gains
 * focus, the bound FocusSearchCommand runs, and pressing return only removes focus.
 * SubscribeToObservables builds the focus subscription and is handed, together with the shared
 * CompositeDisposable, to a behavior attached in the constructor. Toggling IsSearchIconVisible
 * rebuilds the grid columns that place the icon beside the entry.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using CommunityToolkit.Maui;
using NORRATEC.Mvvm.Maui.Behaviors;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Toolbox;

namespace SolbeLio.Maui.ProfileModule.Components;

public partial class AddressSearchBarComponent : ContentView
{
    /// <summary>
    /// Holds the focus subscription that SubscribeToObservables registers, so it can be disposed as
    /// a group.
    /// </summary>
    private readonly CompositeDisposable _disposable;

    public static readonly BindableProperty SearchTextProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty(
        (AddressSearchBarComponent view) => view.SearchText)!;
    
    public static readonly BindableProperty PlaceholderTextProperty = BindablePropertyExtensions.CreateBindableProperty(
        (AddressSearchBarComponent view) => view.PlaceholderText)!;
    
    public static readonly BindableProperty FocusSearchCommandProperty = BindablePropertyExtensions.CreateBindableProperty(
        (AddressSearchBarComponent view) => view.FocusSearchCommand)!;
    
    /// <summary>
    /// Defaults to true, and each change calls OnSearchIconVisibleChanged to lay out the grid
    /// again.
    /// </summary>
    public static readonly BindableProperty IsSearchIconVisibleProperty = BindablePropertyExtensions.CreateBindableProperty(
        (AddressSearchBarComponent view) => view.IsSearchIconVisible,
        defaultValue: true,
        propertyChanged: (tuple) => tuple.Item1.OnSearchIconVisibleChanged()
    )!;
    
    public bool IsSearchIconVisible
    {
        get => (bool) GetValue(IsSearchIconVisibleProperty);
        set => SetValue(IsSearchIconVisibleProperty, value);
    }

    public string SearchText
    {
        get => (string) GetValue(SearchTextProperty);
        set => SetValue(SearchTextProperty, value);
    }

    public string PlaceholderText
    {
        get => (string) GetValue(PlaceholderTextProperty);
        set => SetValue(PlaceholderTextProperty, value);
    }

    public ICommand FocusSearchCommand
    {
        get => (ICommand) GetValue(FocusSearchCommandProperty);
        set => SetValue(FocusSearchCommandProperty, value);
    }

    public AddressSearchBarComponent()
    {
        // Created before the behavior below receives it.
        _disposable = [];
        
        InitializeComponent();
        // The return key drops focus instead of submitting anything.
        SearchEntry.ReturnCommand = new CommunityToolkit.Mvvm.Input.RelayCommand(() =>
        {
            SearchEntry.Unfocus();
        });
        
        Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
    }

    public void FocusSearchBar()
    {
        SearchEntry.Focus();
    }
    
    private void SubscribeToObservables()
    {
        Observable.FromEventPattern<EventHandler<FocusEventArgs>, FocusEventArgs>(
            ev => SearchEntry.Focused += ev,
            ev => SearchEntry.Focused -= ev
        ).Subscribe(_ =>
        {
            // The null-conditional call means a view with no command bound simply ignores focus.
            FocusSearchCommand?.Execute(null);
        }).DisposeWith(_disposable);
    }

    private void OnSearchIconVisibleChanged()
    {
        // When visible, the grid gets a fixed 19-unit icon column and a star column for the entry
        // at index 1. When hidden, the grid has no column definitions, so the entry sits alone in
        // column 0 and fills the grid.
        if (IsSearchIconVisible)
        {
            ContentGrid.ColumnDefinitions.Add(new ColumnDefinition(19));
            ContentGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            SearchIcon.IsVisible = true;
            Grid.SetColumn(SearchEntry, 1);
        }
        else
        {
            ContentGrid.ColumnDefinitions.Clear();
            SearchIcon.IsVisible = false;
            Grid.SetColumn(SearchEntry, 0);
        }
    }
}
