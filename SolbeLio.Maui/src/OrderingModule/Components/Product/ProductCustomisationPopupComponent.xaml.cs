/*
 * Hosts a product customisation popup as a MAUI ContentView and passes the hosting page's data and
 * commands through bindable properties. Its CLR properties only read and write their bindable
 * properties, and the component itself never invokes any of the commands it stores. Setting
 * Product is what makes it act: each change runs FadeOutShimmer, which swaps the shimmer
 * placeholder for the real content grid in a 500 ms cross-fade. The scroll helpers fade the
 * product header by setting its opacity directly, and HeaderHeight exposes that header's laid-out
 * height to callers.
 */
using ApiService.DTO.Dietary;
using ApiService.DTO.Energy;
using BusinessLogic.Core.Models;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls.PlatformConfiguration.TizenSpecific;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Models.Product;
using MITAREL.Core.Abstractions;
using BindablePropertyExtensions = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions;

namespace SolbeLio.Maui.OrderingModule.Components.Product;
public partial class ProductCustomisationPopupComponent : ContentView
{
    public ProductCustomisationPopupComponent()
    {
        // InitializeComponent must run first, because it creates the ProductHeader, ContentGrid
        // and CustomisationShimmerLoader children that every member below reads.
        InitializeComponent();
    }

    /// <summary>
    /// Returns the header's current laid-out height, so the value depends on the latest layout pass
    /// rather than on anything stored here.
    /// </summary>
    public double HeaderHeight => ProductHeader.Height;

    #region Commands
    /// <summary>
    /// Each command getter casts the stored value back to its declared type and each setter writes
    /// it to the bindable store, so a command bound from the hosting view model is kept here
    /// unchanged.
    /// </summary>
    public ICommand AddSpecialInstructionsCommand
    {
        get => (ICommand)GetValue(AddSpecialInstructionsCommandProperty);
        set => SetValue(AddSpecialInstructionsCommandProperty, value);
    }

    public ICommand ClearSpecialInstructionsCommand
    {
        get => (ICommand)GetValue(ClearSpecialInstructionsCommandProperty);
        set => SetValue(ClearSpecialInstructionsCommandProperty, value);
    }
    
    public ICommand SelectSizingCommand
    {
        get => (ICommand)GetValue(SelectSizingCommandProperty);
        set => SetValue(SelectSizingCommandProperty, value);
    }
    
    /// <summary>
    /// The ingredient commands are cast to RelayCommand of IIngredientTappedModel, so binding any
    /// other ICommand implementation makes the getter throw an InvalidCastException.
    /// </summary>
    public RelayCommand<IIngredientTappedModel> IncreaseIngredientQuantityCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(IncreaseIngredientQuantityCommandProperty);
        set => SetValue(IncreaseIngredientQuantityCommandProperty, value);
    }

    public RelayCommand<IIngredientTappedModel> DecreaseIngredientQuantityCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(DecreaseIngredientQuantityCommandProperty);
        set => SetValue(DecreaseIngredientQuantityCommandProperty, value);
    }

    public RelayCommand<IIngredientTappedModel> ToggleIngredientCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(ToggleIngredientCommandProperty);
        set => SetValue(ToggleIngredientCommandProperty, value);
    }
    
    public ICommand ClearSectionsCommand
    {
        get => (ICommand)GetValue(ClearSectionsCommandProperty);
        set => SetValue(ClearSectionsCommandProperty, value);
    }

    public ICommand ClearExtrasCommand
    {
        get => (ICommand)GetValue(ClearExtrasCommandProperty);
        set => SetValue(ClearExtrasCommandProperty, value);
    }
    
    public ICommand SectionTappedCommand
    {
        get => (ICommand)GetValue(SectionTappedCommandProperty);
        set => SetValue(SectionTappedCommandProperty, value);
    }

    #endregion

    #region Properties
    /// <summary>
    /// Display values supplied by the hosting page: text, image, energy and dietary data, plus
    /// flags that switch optional sections of the popup.
    /// </summary>
    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }

    public Uri Image
    {
        get => (Uri)GetValue(ImageProperty);
        set => SetValue(ImageProperty, value);
    }

    public EnergyModel EnergyModel
    {
        get => (EnergyModel)GetValue(EnergyModelProperty);
        set => SetValue(EnergyModelProperty, value);
    }

    public SolbeLioProduct Product
    {
        get => (SolbeLioProduct)GetValue(ProductProperty);
        set => SetValue(ProductProperty, value);
    }
    
    public IEnumerable<DietaryTag> DietaryTags
    {
        get => (IEnumerable<DietaryTag>)GetValue(DietaryTagsProperty);
        set => SetValue(DietaryTagsProperty, value);
    }
    
    public bool IsSpecialInstructionsVisible
    {
        get => (bool)GetValue(IsSpecialInstructionsVisibleProperty);
        set => SetValue(IsSpecialInstructionsVisibleProperty, value);
    }

    public bool ShouldShowAverageDailyIntake
    {
        get => (bool)GetValue(ShouldShowAverageDailyIntakeProperty);
        set => SetValue(ShouldShowAverageDailyIntakeProperty, value);
    }

    /// <summary>
    /// ShowSizingOptions reads and writes HideSizingOptionsProperty, so a true value set here is
    /// stored in that field exactly as given.
    /// </summary>
    public bool ShowSizingOptions
    {
        get => (bool)GetValue(HideSizingOptionsProperty);
        set => SetValue(HideSizingOptionsProperty, value);
    }
    
    public bool ShouldAllowSpecialInstructions
    {
        get => (bool)GetValue(ShouldAllowSpecialInstructionsProperty);
        set => SetValue(ShouldAllowSpecialInstructionsProperty, value);
    }
    
    #endregion
    
    #region Bindable Properties

    /// <summary>
    /// Each field below is registered through the BindablePropertyExtensions helper, with an
    /// expression that selects the matching CLR property.
    /// </summary>
    public static readonly BindableProperty TitleProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, string>(
            view => view.Title);

    public static readonly BindableProperty DescriptionProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, string>(
            view => view.Description);

    public static readonly BindableProperty ImageProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, Uri>(
            view => view.Image);

    public static readonly BindableProperty EnergyModelProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, EnergyModel>(
            view => view.EnergyModel);

    /// <summary>
    /// Only this property has a change handler. Each time Product changes, including every change
    /// after the first, the component's FadeOutShimmer is handed to AsyncHelper.FireAndForget.
    /// </summary>
    public static readonly BindableProperty ProductProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationPopupComponent, SolbeLioProduct>(
            view => view.Product,
            propertyChanged: (tuple) => MitarelCoreStatics.AsyncHelper.FireAndForget(tuple.Item1.FadeOutShimmer));

    public static readonly BindableProperty DietaryTagsProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationPopupComponent, IEnumerable<DietaryTag>>(
            view => view.DietaryTags);

    public static readonly BindableProperty AddSpecialInstructionsCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationPopupComponent, ICommand?>(
            view => view.AddSpecialInstructionsCommand);
    
    public static readonly BindableProperty ClearSpecialInstructionsCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationPopupComponent, ICommand?>(
            view => view.ClearSpecialInstructionsCommand);

    public static readonly BindableProperty IsSpecialInstructionsVisibleProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationPopupComponent, bool>(
            view => view.IsSpecialInstructionsVisible);
    
    public static readonly BindableProperty ShouldShowAverageDailyIntakeProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationPopupComponent, bool>(
            view => view.ShouldShowAverageDailyIntake);
    
    public static readonly BindableProperty SelectSizingCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationPopupComponent, ICommand?>(
            view => view.SelectSizingCommand);
    
    public static readonly BindableProperty HideSizingOptionsProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationPopupComponent, bool>(
            view => view.ShowSizingOptions);
    
    public static readonly BindableProperty ShouldAllowSpecialInstructionsProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationPopupComponent, bool>(
            view => view.ShouldAllowSpecialInstructions);
        
    public static readonly BindableProperty IncreaseIngredientQuantityCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationPopupComponent, RelayCommand<IIngredientTappedModel?>>(
            view => view.IncreaseIngredientQuantityCommand);

    public static readonly BindableProperty DecreaseIngredientQuantityCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationPopupComponent, RelayCommand<IIngredientTappedModel?>>(
            view => view.DecreaseIngredientQuantityCommand);

    public static readonly BindableProperty ToggleIngredientCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationPopupComponent, RelayCommand<IIngredientTappedModel?>>(
            view => view.ToggleIngredientCommand);
    
    public static readonly BindableProperty ClearSectionsCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, ICommand>(
            view => view.ClearSectionsCommand);
    
    public static readonly BindableProperty ClearExtrasCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationContainer, ICommand>(
            view => view.ClearExtrasCommand);

    public static readonly BindableProperty SectionTappedCommandProperty =
        BindablePropertyExtensions.CreateBindableProperty<ProductCustomisationPopupComponent, ICommand?>(
            view => view.SectionTappedCommand);

    #endregion

    #region Animation

    /// <summary>
    /// Fades the header linearly over the first header-height of scrolling. For a 200-unit header,
    /// an offset of 50 gives (200 - 50) / 200 = 0.75, an offset of 200 gives 0, and offsets beyond
    /// the height give negative values.
    /// </summary>
    public void AnimateProductHeaderByScrollOffset(double scrollPosition)
    {
        ProductHeader.Opacity = (ProductHeader.Height - scrollPosition) / ProductHeader.Height;
    }

    /// <summary>
    /// Sets the header opacity directly, for callers that do not derive it from a scroll offset.
    /// </summary>
    public void SetProductHeaderOpacity(double opacity)
    {
        ProductHeader.Opacity = opacity;
    }
    
    /// <summary>
    /// Cross-fades from the shimmer placeholder to the real content.
    /// </summary>
    private void FadeOutShimmer()
    {
        // Opacity is set to 0 before IsVisible becomes true, so the grid is not drawn at full
        // opacity before the fade begins. It is also the start value that the second half of the
        // animation reads.
        ContentGrid.Opacity = 0;
        ContentGrid.IsVisible = true;

        var animation = new Animation();

        // The shimmer fades out over the first half and the content fades in over the second, so
        // the two never overlap. Each starts from its current opacity. On a later Product change
        // the shimmer is already at 0, so only the grid fades in, from 0 to 1.
        animation.Add(0, 0.5, new Animation(v => CustomisationShimmerLoader.Opacity = v, CustomisationShimmerLoader.Opacity, 0));
        animation.Add(0.5, 1, new Animation(v => ContentGrid.Opacity = v, ContentGrid.Opacity, 1));


        // The animation lasts 500 ms with a 16 ms frame interval, so each half takes 250 ms.
        uint length = 500;
        uint rate = 16;

        // The finished callback ignores its arguments and hides the shimmer so it stops taking
        // layout and input. Because the callback does not check whether the animation was
        // cancelled, the shimmer is hidden whenever the callback runs.
        animation.Commit(this, "IsLoadingChangedAnimation", rate, length
            ,null, (d, b) =>
            {
                CustomisationShimmerLoader.IsVisible = false;
            });
    }
    #endregion
}
