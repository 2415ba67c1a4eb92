using System.Windows.Input;

namespace SolbeLio.Maui.CoreModule.Toolbox;

/// <summary>
/// An entry that runs ClearButtonCommand when its text is cleared (from some text to none), so
/// the owner can reset what the text filtered.
/// </summary>
public class CustomEntry : Entry
{
    public static readonly BindableProperty ClearButtonCommandProperty =
        BindableProperty.Create(nameof(ClearButtonCommand), typeof(ICommand), typeof(CustomEntry));

    public CustomEntry()
    {
        TextChanged += OnTextChanged;
    }

    public ICommand? ClearButtonCommand
    {
        get => (ICommand?)GetValue(ClearButtonCommandProperty);
        set => SetValue(ClearButtonCommandProperty, value);
    }

    private void OnTextChanged(object? sender, TextChangedEventArgs e)
    {
        if (!string.IsNullOrEmpty(e.OldTextValue) && string.IsNullOrEmpty(e.NewTextValue)
            && ClearButtonCommand?.CanExecute(null) is true)
        {
            ClearButtonCommand.Execute(null);
        }
    }
}
