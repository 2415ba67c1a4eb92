using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.ProfileModule.Components;

/// <summary>
/// A choice made while signing up (marketing, terms of use): a check box with its header and
/// description, optional content under them (links), a mark when the choice is required and the
/// error text the host sets when a required choice is missing.
/// </summary>
public partial class SignUpPreferencesComponent : ContentView
{
    public static readonly BindableProperty HeaderProperty =
        BindablePropertyExtensions.CreateBindableProperty<SignUpPreferencesComponent, string>(nameof(Header));

    public static readonly BindableProperty DescriptionProperty =
        BindablePropertyExtensions.CreateBindableProperty<SignUpPreferencesComponent, string>(nameof(Description));

    /// <summary>
    /// Two-way, so ticking the box reaches the host's binding source.
    /// </summary>
    public static readonly BindableProperty IsSelectedProperty =
        BindablePropertyExtensions.CreateTwoWayBindableProperty<SignUpPreferencesComponent, bool>(nameof(IsSelected));

    public static readonly BindableProperty IsRequiredProperty =
        BindablePropertyExtensions.CreateBindableProperty<SignUpPreferencesComponent, bool>(nameof(IsRequired));

    public static readonly BindableProperty ErrorTextProperty =
        BindablePropertyExtensions.CreateBindableProperty<SignUpPreferencesComponent, string>(nameof(ErrorText));

    public static readonly BindableProperty AdditionalContentProperty =
        BindablePropertyExtensions.CreateBindableProperty<SignUpPreferencesComponent, View>(nameof(AdditionalContent));

    public string Header
    {
        get => (string)GetValue(HeaderProperty);
        set => SetValue(HeaderProperty, value);
    }

    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    public bool IsRequired
    {
        get => (bool)GetValue(IsRequiredProperty);
        set => SetValue(IsRequiredProperty, value);
    }

    public string ErrorText
    {
        get => (string)GetValue(ErrorTextProperty);
        set => SetValue(ErrorTextProperty, value);
    }

    public View AdditionalContent
    {
        get => (View)GetValue(AdditionalContentProperty);
        set => SetValue(AdditionalContentProperty, value);
    }

    public SignUpPreferencesComponent()
    {
        InitializeComponent();
    }
}
