/*
 * Partial code-behind whose constructor only loads its paired XAML markup.
 */
namespace SolbeLio.Maui.StoresModule.Components;

public partial class NoOnlineOrdersBanner
{
    public NoOnlineOrdersBanner()
    {
        // Builds the controls declared in the XAML half.
        InitializeComponent();
    }
}
