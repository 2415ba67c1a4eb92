namespace SolbeLio.Maui.OrderingModule.Components.OrderPage;

using SolbeLio.Maui.CommonModule.Components;


using NORRATEC.Mvvm.Lifecycle;
using NORRATEC.Mvvm.Maui.Controls;
using NORRATEC.Mvvm.Maui.Pages;

/// <summary>
/// MasterPageContent.
/// </summary>
public partial class MasterPageContent
{
    /// <summary>
    /// Initiates the <see cref="MasterPageContent"/>.
    /// </summary>
    public MasterPageContent()
        => this.InitializeComponent();
 
}
