/*
 * Declares the bindable properties through which a page binds commands, a title, menu groups,
 * nutritional preferences, search text and the selected group into the details page header. Each
 * field is built by a helper that returns a nullable result, so the trailing null-forgiving
 * operator treats it as non-null. Search text and the selected group use the two-way factory, so
 * the control can write them back to the binding source. Only the selected group reacts to
 * changes.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Commands;
using NORRATEC.Mvvm.Maui.Extensions;
using System.Windows.Input;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.Models;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Collections.Concurrent;

namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

public partial class DetailsPageHeader : NotifyContentView
{
    #region Public static read-only fields
    public static readonly BindableProperty BackToMainPageCommandProperty = BindablePropertyExtensions.CreateBindableProperty<DetailsPageHeader, ICommand>(
        view => view.BackToMainPageCommand,
        null, Microsoft.Maui.Controls.BindingMode.OneWay)!;

    public static readonly BindableProperty TitleProperty = BindablePropertyExtensions.CreateBindableProperty<DetailsPageHeader, string>(
        view => view.Title,
        null, Microsoft.Maui.Controls.BindingMode.OneWay)!;

    /// <summary>
    /// Groups uses the collection-specific factory and takes the property name from nameof rather
    /// than from a lambda, with no default collection.
    /// </summary>
    public static readonly BindableProperty GroupsProperty = BindablePropertyExtensions.CreateCollectionBindableProperty<DetailsPageHeader, ConcurrentObservableList<OnlineMenuGroupModel>>(
        nameof(Groups), defaultValue: null,
        defaultBindingMode: Microsoft.Maui.Controls.BindingMode.OneWay)!;

    public static readonly BindableProperty SearchTextProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<DetailsPageHeader, string>(
        view => view.SearchText, null)!;

    public static readonly BindableProperty GroupSelectedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<DetailsPageHeader, ICommand>(
        view => view.GroupSelectedCommand,
        null, Microsoft.Maui.Controls.BindingMode.OneWay)!;


    /// <summary>
    /// Preferences are typed as a plain IEnumerable, so any sequence can be bound, and they start
    /// as null.
    /// </summary>
    public static readonly BindableProperty NutritionalPreferencesProperty = BindablePropertyExtensions.CreateBindableProperty<DetailsPageHeader, IEnumerable<NutritionalPreferenceDesignModel>>(
        nameof(NutritionalPreferences), defaultValue: null,
        defaultBindingMode: Microsoft.Maui.Controls.BindingMode.OneWay)!;

    /// <summary>
    /// The command is typed to take the tapped preference model as its parameter.
    /// </summary>
    public static readonly BindableProperty NutritionalPreferenceSelectedCommandProperty = BindablePropertyExtensions.CreateBindableProperty<DetailsPageHeader, IRelayCommand<NutritionalPreferenceDesignModel>>(
        view => view.NutritionalPreferenceSelectedCommand,
        null, Microsoft.Maui.Controls.BindingMode.OneWay)!;

    /// <summary>
    /// On each change, the handler is started without being awaited, so the setter returns at once.
    /// It receives the third element of the change tuple, and AsyncMode.Safe is passed to the
    /// helper that runs it.
    /// </summary>
    public static readonly BindableProperty SelectedGroupProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<DetailsPageHeader, OnlineMenuGroupModel>(
        view => view.SelectedGroup, null,
        propertyChanged: static (tuple) => MitarelCoreStatics.AsyncHelper.FireTaskAndForget(() => tuple.Item1.OnDetailsHeaderSelectedGroupChangedAsync(tuple.Item3), AsyncMode.Safe))!;

    #endregion Public static read-only fields
}
