using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Components.Scanner;

/// <summary>
/// Shown while the camera may not be used: says the scanner needs the camera and offers the app's
/// system settings through AppSettingsCommand.
/// </summary>
public partial class CameraPermissionView : ContentView
{
    public static readonly BindableProperty HasCameraPermissionProperty = BindablePropertyExtensions.CreateBindableProperty<CameraPermissionView, bool>(
        view => view.HasCameraPermission,
        defaultBindingMode: BindingMode.TwoWay);

    public static readonly BindableProperty AppSettingsCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CameraPermissionView, ICommand?>(
        view => view.AppSettingsCommand);

    public bool HasCameraPermission
    {
        get => (bool)GetValue(HasCameraPermissionProperty);
        set => SetValue(HasCameraPermissionProperty, value);
    }

    public ICommand? AppSettingsCommand
    {
        get => (ICommand?)GetValue(AppSettingsCommandProperty);
        set => SetValue(AppSettingsCommandProperty, value);
    }

    public CameraPermissionView()
    {
        InitializeComponent();
    }
}
