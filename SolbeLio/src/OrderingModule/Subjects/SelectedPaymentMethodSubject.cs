/*
 * Subject for the selected payment method, built by passing default, which is null, as the inner
 * subject to the base.
 */
using System.Reactive.Subjects;
using SolbeLio.CoreModule.Interfaces.Models;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.OrderingModule.Subjects;

public class SelectedPaymentMethodSubject : MitarelSubject<ISolbeLioPaymentMethod?>
{
    public SelectedPaymentMethodSubject() : base(default(ISubject<ISolbeLioPaymentMethod?>))
    {
    }
}
