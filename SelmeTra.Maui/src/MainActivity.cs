/*
 * Android launcher activity whose behaviour all comes from SolbeLioActivityBase; only its manifest
 * attributes are set here.
 */
using Android.App;
using Android.Content.PM;
using Microsoft.Extensions.DependencyInjection;
using SolbeLio.Maui;

namespace SelmeTra.Maui;

/// <summary>
/// ScreenSize and Orientation changes are handled in place rather than by recreating the activity.
/// </summary>
[Activity(Label = "AllaNor",
    MainLauncher = true,
    ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
    ScreenOrientation = ScreenOrientation.Portrait,
    LaunchMode = LaunchMode.SingleInstance,
    ResizeableActivity = false,
    Theme = "@style/MainTheme"
    )]
public class MainActivity : SolbeLioActivityBase;
