/*
 * A reusable MAUI view that exposes special-instructions text and an add command as bindable
 * properties, so a page can bind both.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using System.Windows.Input;

namespace SolbeLio.Maui.OrderingModule.Components;

public partial class SpecialInstructionsComponent : ContentView
{
    public string SpecialInstructions
    {
        get => (string)GetValue(SpecialInstructionsProperty);
        // Stores through SetValue rather than a field, so bindings and change notification see the
        // new value.
        set => SetValue(SpecialInstructionsProperty, value);
    }

    public ICommand AddSpecialInstructionsCommand
    {
        get => (ICommand)GetValue(AddSpecialInstructionsCommandProperty);
        set => SetValue(AddSpecialInstructionsCommandProperty, value);
    }

    public SpecialInstructionsComponent()
	{
		InitializeComponent();
	}

    /// <summary>
    /// Created with a null default and TwoWay mode, so text set here flows back to the bound
    /// source.
    /// </summary>
    public static readonly BindableProperty SpecialInstructionsProperty =
    BindablePropertyExtensions.CreateBindableProperty<SpecialInstructionsComponent, string>(
        nameof(SpecialInstructions), default(string), BindingMode.TwoWay);

    /// <summary>
    /// Null until a command is bound.
    /// </summary>
    public static readonly BindableProperty AddSpecialInstructionsCommandProperty =
    BindablePropertyExtensions.CreateBindableProperty<SpecialInstructionsComponent, ICommand>(
        nameof(AddSpecialInstructionsCommand), default(ICommand), BindingMode.TwoWay);
}
