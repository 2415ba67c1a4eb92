using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Shapes;
using SkiaSharp.Extended.UI.Controls;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Interfaces.Toolbox;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Components.Expanders;
using SolbeLio.Maui.CoreModule.Toolbox.Helpers;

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
        get => (ValidationState)GetValue(ValidationStateProperty);
        set => SetValue(ValidationStateProperty, value);
    }

    #endregion

    #region Bindables

    /// <summary>
    /// Drives which of HintLabel and ErrorContent shows in the row under the field; both underlines
    /// also bind to this value through IsEqualConverter to switch their error and success looks.
    /// </summary>
    public static readonly BindableProperty ValidationStateProperty
        = BindableProperty.Create(
            propertyName: nameof(ValidationState),
            returnType: typeof(ValidationState),
            declaringType: typeof(MobileNumberEntry), propertyChanged: (bindable,
                _,
                nv) =>
            {
                if (bindable is not MobileNumberEntry entry) return;

                // None, Default and any unlisted value all take the same reset path: both messages
                // hidden, hint text cleared and the error block faded to zero opacity.
                switch ((ValidationState)nv)
                {
                    case ValidationState.None:
                        entry.HintLabel.IsVisible = false;
                        entry.ErrorContent.IsVisible = false;
                        entry.HintLabel.Text = String.Empty;
                        entry.ErrorContent.Opacity = 0;
                        break;
                    case ValidationState.Error:
                        // Error only makes ErrorContent visible; its opacity is left as it was, so
                        // it stays unseen while opacity is still zero.
                        entry.HintLabel.IsVisible = false;
                        entry.ErrorContent.IsVisible = true;
                        break;
                    case ValidationState.Default:
                        entry.HintLabel.IsVisible = false;
                        entry.ErrorContent.IsVisible = false;
                        entry.HintLabel.Text = String.Empty;
                        entry.ErrorContent.Opacity = 0;
                        break;
                    case ValidationState.Success:
                        // Success shows the hint without clearing its text, and hides the error
                        // block.
                        entry.HintLabel.IsVisible = true;
                        entry.ErrorContent.IsVisible = false;
                        entry.ErrorContent.Opacity = 0;
                        break;
                    default:
                        entry.HintLabel.IsVisible = false;
                        entry.ErrorContent.IsVisible = false;
                        entry.HintLabel.Text = String.Empty;
                        entry.ErrorContent.Opacity = 0;
                        break;
                }
            });

    #endregion
}
