/*
 * Behavior subject holding the product currently chosen for display; it starts as null.
 */
using SolbeLio.OrderingModule.Interfaces;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.OrderingModule.Subjects;

public class ProductToDisplaySubject : MitarelBehaviorSubject<IProductToDisplay?>
{
    public ProductToDisplaySubject() : base(null)
    {
    }
}
