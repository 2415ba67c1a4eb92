using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.OrderingModule.Models;
using SolbeLio.Xamarin.Forms.RestaurantModule.Components;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Shapes;
using Rg.Plugins.Popup.Extensions;
using SolbeLio.ReservationModule.Forms.PopupPages;
using NORRATEC.Mvvm.Models;
using SolbeLio.Xamarin.Forms.OrderingModule.Components.Buttons;
using SolbeLio.CoreModule.Models;
using SolbeLio.Xamarin.Forms.CoreModule.Behaviors;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Models.Dto;

namespace SolbeLio.Xamarin.Forms.HomeModule.Pages.HomePageComponents
{
    public partial class HomePageMemberView : ContentView
    {
    }
}
