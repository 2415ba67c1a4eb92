using System;
using System.CodeDom.Compiler;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
namespace Microsoft.Maui.Controls.Generated
{
///<summary>
///Generated binding interceptors for the project.
///</summary>
[GeneratedCode("Microsoft.Maui.Controls.BindingSourceGen, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", "1.0.0.0")]
internal static class GeneratedBindingInterceptors
{
    private static bool ShouldUseSetter(BindingMode mode, BindableProperty bindableProperty)
    {
        return mode == BindingMode.OneWayToSource || mode == BindingMode.TwoWay || (mode == BindingMode.Default && (bindableProperty.DefaultBindingMode == BindingMode.OneWayToSource || bindableProperty.DefaultBindingMode == BindingMode.TwoWay));
    }
    private static bool ShouldUseSetter(BindingMode mode)
    {
        return mode == BindingMode.OneWayToSource || mode == BindingMode.TwoWay || mode == BindingMode.Default;
    }
}
}
