/*
 * Drives the table scanner popup view model against a backend that answers every request with 404.
 * The only known store is number 12, with dine-in order type 3. The first test feeds links through
 * the scan command and checks the state, the chosen store and table, the error toasts and the
 * close callback. The second test enters the code by hand instead, with no store scanned.
 */
using ApiService.DTO.Enums;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CommonModule.Enums;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.Models;
using SolbeLio.HomeModule.NavigationModels;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.OrderingModule.Models;
using SolbeLio.StoresModule.Subjects;

namespace Tests.SolbeLio;

/// <summary>
/// The table scanner popup as the app builds it, reading the links printed on the tables of a
/// store that takes dine-in orders.
/// </summary>
public class TableOrderingLinkTests
{
    [Fact]
    public async Task A_table_link_is_read_from_its_query_and_starts_a_dine_in_order_at_that_table_of_a_known_store()
    {
        using var app = new SolbeLioApp(_ => (404, "{}"));
        // Store 12 is the only location published, which is what makes the link naming store 99
        // unknown.
        app.Get<LocationsSubject>().OnNext([app.OpenLocation(12, 3, OrderTypeCategory.DineIn)]);
        using var viewModel = app.Get<TableOrderingScannerViewModel>();
        TableOrderingScannerResultModel? closedWith = null;
        // Keeps the result the popup closes with, so the test can check that confirming starts the
        // order.
        viewModel.ClosePopup = result => closedWith = result;
        await viewModel.InitializeAsync(new TableOrderingScannerNavigationModel(TableOrderingType.StartOrder, false, null, null));

        // Not a link, no table, a table that is no number, a store the app does not know: each is
        // refused with an error and scanning goes on.
        string[] refused =
        [
            "table 7",
            "https://brand.example/table?locationNo=12&orderTypeId=3",
            "https://brand.example/table?locationNo=12&orderTypeId=3&tableNo=seven",
            "https://brand.example/table?locationNo=99&orderTypeId=3&tableNo=7"
        ];
        foreach (var link in refused)
        {
            await viewModel.ScanResultCommand.ExecuteAsync(new ScanResult(link));
            // After each refusal the state stays Scanning, so the next link can still be read.
            Assert.Equal(TableOrderingScannerState.Scanning, viewModel.CurrentState);
        }
        // The count shows there is one error toast for each refused link.
        Assert.Equal(refused.Length, app.Toasts.Shown.Count(toast => toast.State == ToasterState.Error));
        // No refused link leaves a store chosen.
        Assert.Null(viewModel.OrderingLocation);

        // Parameter names are read in any case.
        await viewModel.ScanResultCommand.ExecuteAsync(new ScanResult("https://brand.example/table?LocationNo=12&ORDERTYPEID=3&tableNo=7"));
        // A link with a known store, its order type and a numeric table moves the state to
        // Scanned.
        Assert.Equal(TableOrderingScannerState.Scanned, viewModel.CurrentState);
        Assert.Equal(12, viewModel.OrderingLocation!.LocationNo);
        Assert.Equal(7, viewModel.SelectedTableNumber);

        // Confirming closes the popup with OrderStarted and sets the current order from the
        // scanned store, order type and table.
        await viewModel.ConfirmSeatCommand.ExecuteAsync(null);
        Assert.Equal(TableOrderingScannerResultType.OrderStarted, closedWith?.Type);
        var order = app.Get<SolbeLioCurrentOrder>();
        Assert.True(order.IsSet);
        Assert.Equal((12, 3, 7), (order.Location.LocationNo, order.OrderType.Id, order.TableNo));
    }

    [Fact]
    public async Task Entering_the_table_by_hand_before_a_store_is_known_asks_for_the_store_first()
    {
        using var app = new SolbeLioApp(_ => (404, "{}"));
        app.Get<LocationsSubject>().OnNext([app.OpenLocation(12, 3, OrderTypeCategory.DineIn)]);
        using var viewModel = app.Get<TableOrderingScannerViewModel>();
        await viewModel.InitializeAsync(new TableOrderingScannerNavigationModel(TableOrderingType.StartOrder, false, null, 3));

        viewModel.EnterCodeManuallyCommand.Execute(null);
        // With no store scanned yet, manual entry stops at LocationNotSet.
        Assert.Equal(TableOrderingScannerState.LocationNotSet, viewModel.CurrentState);
    }
}
