/*
 * Code-behind for a ContentView; construction only builds its XAML-declared layout.
 */
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Components;

public partial class LogInWithMobileNumberComponent : ContentView
{
    public LogInWithMobileNumberComponent()
    {
        InitializeComponent();
    }
}
