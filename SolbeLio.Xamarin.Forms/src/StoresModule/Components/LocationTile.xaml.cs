#nullable disable
using System.CodeDom.Compiler;
using CommunityToolkit.Mvvm.Input;
using SolbeLio.CoreModule.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.StoresModule.Components;

[XamlFilePath("StoresModule/Components/LocationTile.xaml")]
public partial class LocationTile : ContentView
{
  [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
  private ContentView LocationTileHost;

  public IAsyncRelayCommand<SolbeLioLocationModel> OrderHereCommand {
    get => (IAsyncRelayCommand<SolbeLioLocationModel>)base.GetValue(
      OrderHereCommandProperty);
    set => base.SetValue(OrderHereCommandProperty, value);
  }

  public IAsyncRelayCommand<SolbeLioLocationModel> ViewDetailsCommand {
    get => (IAsyncRelayCommand<SolbeLioLocationModel>)base.GetValue(
      ViewDetailsCommandProperty);
    set => base.SetValue(ViewDetailsCommandProperty, value);
  }

  public SolbeLioLocationModel Location {
    get => (SolbeLioLocationModel)base.GetValue(LocationProperty);
    set { base.SetValue(LocationProperty, value); }
  }

  public bool ShowFavoriteSelector {
    get => (bool)base.GetValue(ShowFavoriteSelectorProperty);
    set => base.SetValue(ShowFavoriteSelectorProperty, value);
  }

  public IAsyncRelayCommand<SolbeLioLocationModel> ToggleFavoriteStoreCommand {
    get => (IAsyncRelayCommand<SolbeLioLocationModel>)base.GetValue(ToggleFavoriteStoreCommandProperty);
    set => base.SetValue(ToggleFavoriteStoreCommandProperty, value);
  }

  public RelayCommand<SolbeLioLocationModel> SelectCommand {
    get => (RelayCommand<SolbeLioLocationModel>)base.GetValue(SelectCommandProperty);
    set => base.SetValue(SelectCommandProperty, value);
  }
  public LocationTile() {
    InitializeComponent();
  }
}
