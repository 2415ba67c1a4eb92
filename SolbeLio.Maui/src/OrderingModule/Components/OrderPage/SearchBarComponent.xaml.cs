/*
 * Wraps a text entry as a reusable search field with bindable search text, placeholder text and a
 * back command. Pressing return on the keyboard removes focus from the entry, and FocusSearchEntry
 * lets the hosting page give it focus from code.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls;
using MITAREL.Core.Abstractions;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

/// <summary>
/// Поисковое поле
/// </summary>
public partial class SearchBarComponent : ContentView
{
    #region MemberProperties

    /// <summary>
    /// Built with the two-way helper, unlike the placeholder and command properties below, which
    /// are one-way.
    /// </summary>
    public static readonly BindableProperty SearchTextProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<SearchBarComponent, string>(nameof(SearchText));

    public string SearchText
    {
        get => (string)GetValue(SearchTextProperty);
        set => SetValue(SearchTextProperty, value);
    }
    
    public static readonly BindableProperty PlaceholderTextProperty = BindablePropertyExtensions.CreateBindableProperty<SearchBarComponent, string>(nameof(PlaceholderText), null, BindingMode.OneWay);

    public string PlaceholderText
    {
        get => (string)GetValue(PlaceholderTextProperty);
        set => SetValue(PlaceholderTextProperty, value);
    }

    public static readonly BindableProperty BackToTitleHeaderCommandProperty = BindablePropertyExtensions.CreateBindableProperty<SearchBarComponent, ICommand>(nameof(BackToTitleHeaderCommand), null, BindingMode.OneWay);

    public ICommand BackToTitleHeaderCommand
    {
        get => (ICommand)GetValue(BackToTitleHeaderCommandProperty);
        set => SetValue(BackToTitleHeaderCommandProperty, value);
    }

    #endregion MemberProperties

    #region Constructor

    public SearchBarComponent()
    {
        InitializeComponent();

        // Unfocus is queued on the main thread through the shared dispatcher, so it runs after the
        // return handler returns.
        var returnCommand = new RelayCommand(() =>
        {
            MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(SearchEntry.Unfocus);
        });

        // Set only after InitializeComponent, because SearchEntry exists only once the markup is
        // loaded.
        SearchEntry.ReturnCommand = returnCommand;
    }

    #endregion Constructor

    #region Commands

    /// <summary>
    /// Unlike the return handler, this runs directly on the caller's thread.
    /// </summary>
    public void FocusSearchEntry()
    {
        SearchEntry.Focus();
    }

    #endregion Commands
}
