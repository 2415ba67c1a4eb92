/*
 * Draws one step of the order progress bar as either an animated bar for the current step or a
 * plain coloured bar for any other step. Two bindable flags, current and past, each rerun
 * UpdateBar when they change. UpdateBar reads both flags afresh each time, so a parent may set
 * them in either order and still get the same final look.
 */
using Microsoft.Maui.Controls.Xaml;
using SkiaSharp.Extended.UI.Controls;
using System.Linq.Expressions;
using SolbeLio.CoreModule.Toolbox;
using NORRATEC.Mvvm.Maui.Extensions;
using Styles = SolbeLio.Maui.CoreModule.Toolbox.Styles;


namespace SolbeLio.Maui.HomeModule.Components.CurrentlyPlacedOrderSummary;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CurrentlyPlacedOrderStepProgressBarStepComponent : ContentView
{
    /// <summary>
    /// Takes priority over IsPastStep: when both flags are true, UpdateBar shows the current-step
    /// look.
    /// </summary>
    public static readonly BindableProperty IsCurrentStepProperty
        = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderStepProgressBarStepComponent, bool>(
            propertyExpression: view => view.IsCurrentStep,
            defaultValue: false,
            propertyChanged: tuple =>
            {
                tuple.View.UpdateBar();
                return;
            });

    public static readonly BindableProperty IsPastStepProperty
        = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderStepProgressBarStepComponent, bool>(
            propertyExpression: view => view.IsPastStep,
            defaultValue: false,
            propertyChanged: tuple =>
            {
                tuple.View.UpdateBar();
                return;
            });

    public bool IsCurrentStep
    {
        set => SetValue(IsCurrentStepProperty, value);
        get => (bool)GetValue(IsCurrentStepProperty);
    }

    public bool IsPastStep
    {
        set => SetValue(IsPastStepProperty, value);
        get => (bool)GetValue(IsPastStepProperty);
    }

    public CurrentlyPlacedOrderStepProgressBarStepComponent()
    {
        InitializeComponent();
        // Runs after InitializeComponent because it touches the named bars. It is needed because
        // MAUI does not raise propertyChanged for default values, so the grey false/false state
        // would otherwise never be applied.
        UpdateBar();
    }

    private void UpdateBar()
    {
        if (IsCurrentStep)
        {
            CurrentStepBar.IsVisible = true;
            CurrentStepBar.IsAnimationEnabled = true;
            StepBar.IsVisible = false;
        }
        else
        {
            // A past step reuses the plain bar in the selected colour and hides the animated one.
            if (IsPastStep)
            {
                IsCurrentStep = false;
                StepBar.BackgroundColor = Styles.CurrentlyPlacedOrderStepProgressBarComponent.SelectedColor;
                StepBar.IsVisible = true;
                CurrentStepBar.IsVisible = false;
            }
            else
            {
                // Neither flag is set, so this is a future step, shown as the plain bar in the
                // unselected colour.
                StepBar.BackgroundColor = Styles.CurrentlyPlacedOrderStepProgressBarComponent.UnselectedColor;
                StepBar.IsVisible = true;
                CurrentStepBar.IsVisible = false;
            }
        }
    }

}
