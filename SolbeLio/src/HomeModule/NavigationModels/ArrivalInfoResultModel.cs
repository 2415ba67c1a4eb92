/*
 * Reports whether the arrival message was sent.
 */
namespace SolbeLio.HomeModule.NavigationModels;

public struct ArrivalInfoResultModel
{
    public bool MessageSent { get; }

    public ArrivalInfoResultModel(bool messageSent)
    {
        MessageSent = messageSent;
    }
}
