using BusinessLogic.Core.Models;
using MITAREL.Core.Abstractions.Subjects;

namespace BusinessLogic.Services.Subjects
{
    /// <summary>
    /// Tells the outcome of each refund of online order items.
    /// </summary>
    public class OnlineOrderRefundSubject : MitarelSubject<OnlineOrderRefundResult>
    {
    }
}
