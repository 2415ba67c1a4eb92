/*
 * Holds the string value produced by an arrival-detail scan.
 */
namespace SolbeLio.HomeModule.NavigationModels;

public struct ArrivalInfoDetailScannerResultModel
{
    public string ScannedValue { get; }

    public ArrivalInfoDetailScannerResultModel(string scannedValue)
    {
        ScannedValue = scannedValue;
    }
}
