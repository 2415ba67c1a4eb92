using SolbeLio.CoreModule.Models;
using NORRATEC.Extensions.Subjects;

namespace SolbeLio.OrderingModule.Subjects
{
    /// <summary>
    /// Holds the past order being reordered; starts with null.
    /// </summary>
    public class ReorderingSubject : NorratecBehaviorSubject<PastOrderModel>
    {
        public ReorderingSubject() : base(null)
        {
        }
    }
}
