/*
 * Expandable accordion item with a header and a collapsible content panel, built from panels named
 * in its XAML. The bindable IsOpen property drives the panel: its change callback either fades
 * ContentPanel in and scrolls it into view, or fades it out and hides it. Tapping the header only
 * runs SelectedCommand with SelectedCommandParameter and leaves IsOpen untouched, so whoever owns
 * the item must set IsOpen, for example through its two-way binding.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using System.Windows.Input;

namespace NORRATEC.Mvvm.Maui.Controls;
public partial class AccordionItemView : ContentView
{
    #region Command

    public ICommand SelectedCommand
    {
        get { return (ICommand)GetValue(SelectedCommandProperty); }
        set { SetValue(SelectedCommandProperty, value); }
    }

    public object SelectedCommandParameter
    {
        get { return GetValue(SelectedCommandParameterProperty); }
        set { SetValue(SelectedCommandParameterProperty, value); }
    }

    public static readonly BindableProperty SelectedCommandProperty =
        BindableProperty.Create(nameof(SelectedCommand),
            typeof(ICommand),
            typeof(AccordionItemView),
            null, BindingMode.OneWay);
    public static readonly BindableProperty SelectedCommandParameterProperty =
        BindableProperty.Create(nameof(SelectedCommandParameter),
            typeof(object),
            typeof(AccordionItemView),
            null, BindingMode.OneWay);
    #endregion

    #region IsOpen

    /// <summary>
    /// If Accordion is open
    /// </summary>
    public static readonly BindableProperty IsOpenProperty =
        BindableProperty.Create(nameof(IsOpen),
            typeof(bool),
            typeof(AccordionItemView),
            false,
            BindingMode.TwoWay, propertyChanged: OnIsOpenChanged);

    /// <summary>
    /// If Accordion is open
    /// </summary>
    public bool IsOpen
    {
        get => (bool)GetValue(IsOpenProperty);
        set => SetValue(IsOpenProperty, value);
    }

    /// <summary>
    /// Runs when IsOpen changes, whether from code or a binding; the pattern checks ignore anything
    /// that is not this view with a bool value.
    /// </summary>
    private static void OnIsOpenChanged(BindableObject bindable, object? oldValue, object? newValue)
    {
        if (bindable is AccordionItemView self && newValue is bool newState)
        {
            if (newState)
                self.OpenPanel();
            else
                self.ClosePanel();
        }
    }

    #endregion

    public ICommand? ItemTappedCommand { get; set; }

    public View? HeaderContent { get => HeaderPanel.Content; set => HeaderPanel.Content = value; }

    public View? ItemContent { get => ContentPanel.Content; set => ContentPanel.Content = value; }

    /// <summary>
    /// Builds a new Command on each read; the constructor reads it once and hands that instance to
    /// the header's tap recognizer.
    /// </summary>
    private ICommand ItemTapped => new Command(() =>
    {
        SelectedCommand?.Execute(SelectedCommandParameter);
    });

    public AccordionItemView()
    {
        // Must come before the gesture line, because HeaderPanel only exists once the XAML has
        // loaded.
        InitializeComponent();
        HeaderPanel.GestureRecognizers.Add(new TapGestureRecognizer { Command = ItemTapped });
    }

    private void OpenPanel()
    {
        ContentPanel.IsVisible = true;
        // Animate starts the fade and returns at once: opacity goes from 0 to 1 over 250 ms in 16
        // ms ticks, about 15 frames, with cubic-in easing.
        ContentPanel.Animate("OpenPanel", o => ContentPanel.Opacity = o, 0, 1, 16, 0250, Easing.CubicIn);
        // Runs while the fade is still going; the extension scrolls the nearest ScrollView
        // ancestor to the panel, or does nothing if there is none.
        ContentPanel.ScrollTo(ScrollToPosition.MakeVisible);
    }

    private void ClosePanel()
    {
        // The fade runs asynchronously, so the next line hides the panel without waiting for it to
        // finish.
        ContentPanel.Animate("ClosePanel", o => ContentPanel.Opacity = o, 1, 0, 16, 0250, Easing.CubicOut);
        ContentPanel.IsVisible = false;
    }
}
