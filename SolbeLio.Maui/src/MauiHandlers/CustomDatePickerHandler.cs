/*
 * Removes the native date picker's default background and all of its padding right after MAUI
 * connects the platform view.
 */
namespace SolbeLio.Maui.MauiHandlers;

using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

public class CustomDatePickerHandler : DatePickerHandler
{
    protected override void ConnectHandler(MauiDatePicker platformView)
    {
        base.ConnectHandler(platformView);

        platformView.Background = null;
        
        platformView.SetPadding(0, 0, 0, 0);
    }
}
