/*
 * Two page states; Main is zero and so the default.
 */
namespace SolbeLio.OrderingModule.Enums;

public enum OrderPageState
{
    Main,
    Details
}
