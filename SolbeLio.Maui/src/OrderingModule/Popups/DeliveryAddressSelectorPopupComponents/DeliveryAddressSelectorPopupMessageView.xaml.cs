/*
 * A message view for the delivery address popup with a bindable title, button text and button
 * command, so the popup decides what the message says and what its button does.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.OrderingModule.Popups.DeliveryAddressSelectorPopupComponents;

public partial class DeliveryAddressSelectorPopupMessageView : ContentView
{
    public static readonly BindableProperty TitleProperty = BindablePropertyExtensions.CreateBindableProperty<DeliveryAddressSelectorPopupMessageView, string>(view => view.Title);

    public static readonly BindableProperty ButtonTextProperty = BindablePropertyExtensions.CreateBindableProperty<DeliveryAddressSelectorPopupMessageView, string>(view => view.ButtonText);

    public static readonly BindableProperty ButtonCommandProperty = BindablePropertyExtensions.CreateBindableProperty<DeliveryAddressSelectorPopupMessageView, ICommand>(view => view.ButtonCommand);

    public DeliveryAddressSelectorPopupMessageView()
    {
        // Loads the XAML-defined layout; Title, ButtonText and ButtonCommand hold nothing until a
        // host sets or binds them.
        InitializeComponent();
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string ButtonText
    {
        get => (string)GetValue(ButtonTextProperty);
        set => SetValue(ButtonTextProperty, value);
    }

    public ICommand ButtonCommand
    {
        get => (ICommand)GetValue(ButtonCommandProperty);
        set => SetValue(ButtonCommandProperty, value);
    }
}
