/*
 * Exposes a product's sizing options, the selected option, a command and an expanded flag as
 * bindable properties, so a parent page can drive this view through bindings. The only behaviour
 * in code is the expander tap handler, which reads IsExpanded when the tap arrives. When the flag
 * is true, the content fades in to full opacity; when it is false, the content is hidden at once
 * with no animation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using ApiService.DTO;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using SolbeLio.Maui.CoreModule.Services;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.Maui.CoreModule.Toolbox;
using NorratecProductSizingOption = BusinessLogic.Core.Models.Product.NorratecProductSizingOption;

using SolbeLio.Maui.CommonModule.Components;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

/// <summary>
/// Class ProductSizingOptionsContainer.
/// Implements the <see cref="ContentView" />
/// Implements the <see cref="INotifyPropertyChanged" />
/// </summary>
/// <seealso cref="ContentView" />
/// <seealso cref="INotifyPropertyChanged" />
public partial class ProductSizingOptionsContainer
{
    #region bindable properties

    /// <summary>
    /// The sizing options property
    /// </summary>
    public static readonly BindableProperty SizingOptionsProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductSizingOptionsContainer, IEnumerable<SolbeLioSizingOption>>(
            nameof(SizingOptions), null, BindingMode.OneWay);

    /// <summary>
    /// The is expanded property
    /// </summary>
    public static readonly BindableProperty IsExpandedProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductSizingOptionsContainer, bool>(
            nameof(IsExpanded), false);

    /// <summary>
    /// The selected sizing option property
    /// </summary>
    public static readonly BindableProperty SelectedSizingOptionProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductSizingOptionsContainer, SolbeLioSizingOption>(
            nameof(SelectedSizingOption), null, BindingMode.OneWay);

    /// <summary>
    /// The command property
    /// </summary>
    public static readonly BindableProperty CommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductSizingOptionsContainer, ICommand>(
            nameof(Command), null);

    #endregion

    #region public properties

    /// <summary>
    /// The options to show; this view only reads it, and it is null until the parent binds a value.
    /// </summary>
    public IEnumerable<SolbeLioSizingOption> SizingOptions
    {
        get => (IEnumerable<SolbeLioSizingOption>)GetValue(SizingOptionsProperty);
        set => SetValue(SizingOptionsProperty, value);
    }

    /// <summary>
    /// Read by the tap handler to choose between fading the content in and hiding it; defaults to
    /// false.
    /// </summary>
    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }

    /// <summary>
    /// The command is only stored here; nothing in this code runs it.
    /// </summary>
    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    /// <summary>
    /// A one-way binding, so a choice made here is not written back to the parent.
    /// </summary>
    public SolbeLioSizingOption SelectedSizingOption
    {
        get => (SolbeLioSizingOption)GetValue(SelectedSizingOptionProperty);
        set => SetValue(SelectedSizingOptionProperty, value);
    }

    #endregion

    /// <summary>
    /// InitializeComponent must run first so that ExpanderContent exists before any tap reaches the
    /// handler.
    /// </summary>
    public ProductSizingOptionsContainer()
    {
        InitializeComponent();
    }

    private void ExpanderView_OnTapped(object sender, EventArgs eventArgs)
    {
        if (IsExpanded)
        {
            var startAnimation = new Animation();

            // The fade starts from the current opacity rather than from 0, so content that is
            // already partly visible keeps going up to 1 without a jump.
            startAnimation.Add(0, 1, new Animation((v) => ExpanderContent.Opacity = v, ExpanderContent.Opacity, 1));

            // Runs for 300 ms with a 16 ms frame step, which is about 19 frames.
            startAnimation.Commit(this, "IsExpandedChangedAnimation", 16, 300,
                default, default,
                default);
        }
        else
        {
            // Collapsing sets opacity straight to 0, so the content disappears at once.
            ExpanderContent.Opacity = 0;
        }
    }
}
