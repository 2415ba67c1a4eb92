/*
 * Shows or hides the tile's advanced button grid and its add-more button, with fades, from
 * bindable properties set by the parent tile. The grid is visible when the product quantity is
 * above zero: a new Product snaps it into place without animation, while OnProductQuantityChanged
 * fades it in or out. A change to CanAddMore fades the add button, but only when HasAddMoreButton
 * is set. Both grid paths use one animation handle name, so the instant path can stop a fade that
 * is still running.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls.Shapes;
using SolbeLio.OrderingModule.Models.MenuFlow;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowProductGridTileAdvancedButtons
{
    public static readonly BindableProperty HasAddMoreButtonProperty = BindablePropertyExtensions
        .CreateBindableProperty<MenuFlowProductGridTileAdvancedButtons, bool>(host => host.HasAddMoreButton);

    public static readonly BindableProperty AddMoreCommandProperty = BindablePropertyExtensions
        .CreateBindableProperty<MenuFlowProductGridTileAdvancedButtons, ICommand?>(host => host.AddMoreCommand);

    public static readonly BindableProperty RemoveButtonCommandProperty = BindablePropertyExtensions
        .CreateBindableProperty<MenuFlowProductGridTileAdvancedButtons, ICommand?>(host => host.RemoveButtonCommand);

    /// <summary>
    /// Setting a product applies its quantity without animation. A null product gives a lifted
    /// comparison of false, so the grid is hidden.
    /// </summary>
    public static readonly BindableProperty ProductProperty = BindablePropertyExtensions
        .CreateBindableProperty<MenuFlowProductGridTileAdvancedButtons, SolbeLioMenuFlowProduct>(
            host => host.Product,
            propertyChanged: tuple => { tuple.Item1.ChangeMainGridVisibility(tuple.Item3?.Quantity > 0, false); }
        );

    public static readonly BindableProperty CanAddMoreProperty = BindablePropertyExtensions
        .CreateBindableProperty<MenuFlowProductGridTileAdvancedButtons, bool>(
            host => host.CanAddMore,
            propertyChanged: tuple => { tuple.Item1.OnCanAddMoreChanged(tuple.Item3); }
        );

    #region Properties

    public SolbeLioMenuFlowProduct Product
    {
        get => (SolbeLioMenuFlowProduct)GetValue(ProductProperty);
        set => SetValue(ProductProperty, value);
    }

    public bool HasAddMoreButton
    {
        get => (bool)GetValue(HasAddMoreButtonProperty);
        set => SetValue(HasAddMoreButtonProperty, value);
    }

    public ICommand? AddMoreCommand
    {
        get => (ICommand?)GetValue(AddMoreCommandProperty);
        set => SetValue(AddMoreCommandProperty, value);
    }

    public ICommand? RemoveButtonCommand
    {
        get => (ICommand?)GetValue(RemoveButtonCommandProperty);
        set => SetValue(RemoveButtonCommandProperty, value);
    }

    public bool CanAddMore
    {
        get => (bool)GetValue(CanAddMoreProperty);
        set => SetValue(CanAddMoreProperty, value);
    }

    #endregion

    public MenuFlowProductGridTileAdvancedButtons()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Any count of zero or less hides the grid with a fade. For example, a count of 2 shows it and
    /// a count of 0 fades it out.
    /// </summary>
    public void OnProductQuantityChanged(int count)
    {
        ChangeMainGridVisibility(count > 0, true);
    }

    private void ChangeMainGridVisibility(bool isVisible, bool animated)
    {
        if (animated)
        {
            if (isVisible)
            {
                AdvancedButtonsGrid.IsVisible = true;

                // The fade starts from the current opacity, so reversing a half-finished fade-out
                // continues smoothly from that point.
                new Animation(v => AdvancedButtonsGrid.Opacity = v, AdvancedButtonsGrid.Opacity, 1).Commit(
                    this, nameof(ChangeMainGridVisibility), length: 200
                );
            }
            else
            {
                // IsVisible is cleared only once the fade ends, so the grid stays on screen until
                // its opacity reaches 0.
                new Animation(
                        v => AdvancedButtonsGrid.Opacity = v, AdvancedButtonsGrid.Opacity, 0,
                        finished: () => { AdvancedButtonsGrid.IsVisible = false; }
                    )
                    .Commit(
                        this, nameof(ChangeMainGridVisibility), length: 200
                    );
            }
        }
        else
        {
            // Stopping the named fade first keeps an earlier animation from overwriting the values
            // set here.
            this.AbortAnimation(nameof(ChangeMainGridVisibility));
            AdvancedButtonsGrid.IsVisible = isVisible;
            AdvancedButtonsGrid.Opacity = isVisible ? 1 : 0;
        }
    }

    private void OnCanAddMoreChanged(bool canAddMore)
    {
        // Tiles without an add button ignore CanAddMore entirely, so AddButton's state is left as
        // it is.
        if (!HasAddMoreButton)
            return;

        // A parent animation with one child spanning 0 to 1 runs that child for the full committed
        // length.
        var animation = new Animation();
        if (canAddMore)
        {
            AddButton.IsVisible = true;
            animation.Add(
                0,
                1,
                new Animation(
                    v => AddButton.Opacity = v,
                    AddButton.Opacity,
                    1
                )
            );
        }
        else
        {
            animation.Add(
                0,
                1,
                new Animation(
                    v => AddButton.Opacity = v,
                    AddButton.Opacity,
                    0,
                    finished: () => { AddButton.IsVisible = false; }
                )
            );
        }

        // The add button fades over 300 ms, unlike the 200 ms grid fade.
        animation.Commit(this, nameof(OnCanAddMoreChanged), length: 300);
    }
}
