/*
 * Behavior subject for saved credit cards, starting with an empty read-only list rather than null.
 */
using System.Collections.Generic;
using SolbeLio.CoreModule.Models.PaymentMethods;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public sealed class SolbeLioPaymentMethodsSubject()
    : MitarelBehaviorSubject<IReadOnlyCollection<SolbeLioCreditCard>>(new List<SolbeLioCreditCard>().AsReadOnly());
