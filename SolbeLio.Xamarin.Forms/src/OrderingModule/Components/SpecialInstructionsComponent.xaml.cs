/*
 * Xamarin.Forms view that a parent page binds to: its text and command values arrive one-way
 * through bindable properties, and it also supplies a fixed dash pattern for a PancakeView border.
 */
namespace SolbeLio.Xamarin.Forms.OrderingModule.Components;

using System.Windows.Input;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Helpers;
using global::Xamarin.Forms;
using global::Xamarin.Forms.PancakeView;

public partial class SpecialInstructionsComponent : ContentView
{
    public SpecialInstructionsComponent()
    {
        // Loads the paired XAML for this partial class.
        this.InitializeComponent();
    }

    /// <summary>
    /// Backing store for SpecialInstructions, null by default; one-way, so values flow only from
    /// the binding source into this view.
    /// </summary>
    public static readonly BindableProperty SpecialInstructionsProperty = BindablePropertyExtensions.CreateBindableProperty<SpecialInstructionsComponent, string>(nameof(SpecialInstructions),
        defaultValue: default,
        bindingMode: BindingMode.OneWay);

    /// <summary>
    /// Same one-way pattern as SpecialInstructionsProperty, holding the command with a null
    /// default.
    /// </summary>
    public static readonly BindableProperty AddSpecialInstructionsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<SpecialInstructionsComponent, ICommand>(nameof(AddSpecialInstructionsCommand),
        defaultValue: default,
        bindingMode: BindingMode.OneWay);

    public string SpecialInstructions
    {
        get => (string)GetValue(SpecialInstructionsProperty);
        set => SetValue(SpecialInstructionsProperty, value);
    }

    public ICommand AddSpecialInstructionsCommand
    {
        get => (ICommand)GetValue(AddSpecialInstructionsCommandProperty);
        set => SetValue(AddSpecialInstructionsCommandProperty, value);
    }

    /// <summary>
    /// Getter-only and not bindable, so it is computed once per instance and never raises a change
    /// notification.
    /// </summary>
    public DashPattern BorderDashPattern { get; } = PancakeBorderDashHelper.GetDashPattern(2);
}
