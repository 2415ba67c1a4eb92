/*
 * Behavior subject for the table ordering start model; its initial value is null.
 */
using BusinessLogic.Interfaces.Models;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.OrderingModule.Subjects;

public class TableOrderingSubject : MitarelBehaviorSubject<TableOrderingStartOrderModel?>
{
    public TableOrderingSubject() : base(null)
    {
    }
}
