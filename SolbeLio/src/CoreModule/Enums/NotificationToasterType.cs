/*
 * Where a notification toaster is hosted: Shell (0) or Popup (1).
 */
namespace SolbeLio.CoreModule.Enums;

public enum NotificationToasterType
{
    Shell,
    Popup
}
