/*
 * A reusable view that exposes a page model and five command slots as bindable properties, and
 * hands sizing, lazy loading and content loading to the ExpanderTemplatedControl declared in its
 * XAML. A caller reports open and closed changes through OnIsOpenChanged, which loads content when
 * the view opens and fades the whole view in or out. ClearCommands empties every command slot
 * while leaving the page model in place.
 */
using System;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.OrderingModule.Models.MenuFlow;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;
using static MITAREL.Core.Abstractions.MitarelCoreStatics;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowPageContent : ContentView
{
    /// <summary>
    /// This forwards the inner control's observable, so subscribers see that control's size changes
    /// rather than this view's own layout size.
    /// </summary>
    public IObservable<Size> SizeObservable => ExpanderTemplatedControl.SizeObservable;

    public MenuFlowPageContent()
    {
        // ExpanderTemplatedControl is created here, so every member that reaches it depends on
        // this call having run first.
        InitializeComponent();
    }
    #region Commands

    #region PageModel
    /// <summary>
    /// The default is null until a binding or caller supplies a model.
    /// </summary>
    public static readonly BindableProperty PageModelProperty =
    BindableProperty.Create(nameof(PageModel), typeof(SolbeLioMenuFlowPageModel), typeof(MenuFlowPageContent), default(SolbeLioMenuFlowPageModel));
    public SolbeLioMenuFlowPageModel PageModel
    {
        get => (SolbeLioMenuFlowPageModel)GetValue(PageModelProperty);
        set => SetValue(PageModelProperty, value);
    }
    #endregion
    #region ProductTappedCommand
    public static readonly BindableProperty ProductTappedCommandProperty =
    BindableProperty.Create(nameof(ProductTappedCommand), typeof(ICommand), typeof(MenuFlowPageContent), default(ICommand));
    public ICommand ProductTappedCommand
    {
        get => (ICommand)GetValue(ProductTappedCommandProperty);
        set => SetValue(ProductTappedCommandProperty, value);
    }
    #endregion
    #region AddMoreCommand
    public static readonly BindableProperty AddMoreCommandProperty =
    BindableProperty.Create(nameof(AddMoreCommand), typeof(ICommand), typeof(MenuFlowPageContent), default(ICommand));
    public ICommand AddMoreCommand
    {
        get => (ICommand)GetValue(AddMoreCommandProperty);
        set => SetValue(AddMoreCommandProperty, value);
    }
    #endregion
    #region RemoveButtonCommand
    public static readonly BindableProperty RemoveButtonCommandProperty =
    BindableProperty.Create(nameof(RemoveButtonCommand), typeof(ICommand), typeof(MenuFlowPageContent), default(ICommand));
    public ICommand RemoveButtonCommand
    {
        get => (ICommand)GetValue(RemoveButtonCommandProperty);
        set => SetValue(RemoveButtonCommandProperty, value);
    }
    #endregion

    #region ProductSelectedCommand
    public static readonly BindableProperty ProductSelectedCommandProperty =
    BindableProperty.Create(nameof(ProductSelectedCommand), typeof(ICommand), typeof(MenuFlowPageContent), default(ICommand));
    public ICommand ProductSelectedCommand
    {
        get => (ICommand)GetValue(ProductSelectedCommandProperty);
        set => SetValue(ProductSelectedCommandProperty, value);
    }
    #endregion

    #region HeaderTappedCommand
    public static readonly BindableProperty HeaderTappedCommandProperty =
    BindableProperty.Create(nameof(HeaderTappedCommand), typeof(ICommand), typeof(MenuFlowPageContent), default(ICommand));
    public ICommand HeaderTappedCommand
    {
        get => (ICommand)GetValue(HeaderTappedCommandProperty);
        set => SetValue(HeaderTappedCommandProperty, value);
    }
    #endregion


    #endregion
    #region methods to trigger/control behavior
    /// <summary>
    /// Loading is delegated entirely to the inner control, which decides what happens on repeated
    /// calls.
    /// </summary>
    public void TryLoadContent()
    {
        ExpanderTemplatedControl.TryLoadContent();
    }
    public void SetIsLazy(bool isLazy)
    {
        ExpanderTemplatedControl.IsLazy = isLazy;
    }
    /// <summary>
    /// Content is loaded only on opening, and closing keeps whatever was loaded. The 250 ms fade,
    /// to opacity 1 or 0, is not awaited, so this method returns before the animation ends.
    /// </summary>
    public void OnIsOpenChanged(bool isOpen)
    {
        if(isOpen)
        {
            TryLoadContent();
        }
        AsyncHelper.FireAndForget(() => this.FadeTo(isOpen ? 1 : 0, 250));
    }

    /// <summary>
    /// All five command properties are set to null, but PageModel is left as it is.
    /// </summary>
    public void ClearCommands()
    {
        AddMoreCommand = null;
        ProductTappedCommand = null;
        RemoveButtonCommand = null;
        ProductSelectedCommand = null;
        HeaderTappedCommand = null;
    }

    #endregion
}
