/*
 * Builds the mobile number entry from its XAML and exposes a validation state backed by a bindable
 * property.
 */
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Shapes;
using SkiaSharp.Extended.UI.Controls;
using SolbeLio.CoreModule.Enums;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Components.Buttons;

namespace SolbeLio.Maui.CoreModule.Components.Inputs;

public partial class MobileNumberEntry
{
    public MobileNumberEntry()
    {
        InitializeComponent();
    }

    #region Properties

    public ValidationState ValidationState
    {
        // Goes through GetValue and SetValue rather than a field, so data bindings and styles can
        // set and observe it.
        get => (ValidationState)GetValue(ValidationStateProperty);
        set => SetValue(ValidationStateProperty, value);
    }

    #endregion
}
