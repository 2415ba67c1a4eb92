/*
 * Behaviour subject holding a past order for reordering, starting with a null value.
 */
using SolbeLio.CoreModule.Models;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.OrderingModule.Subjects
{
    public class ReorderingSubject : MitarelBehaviorSubject<PastOrderModel>
    {
        public ReorderingSubject() : base(null)
        {
        }
    }
}
