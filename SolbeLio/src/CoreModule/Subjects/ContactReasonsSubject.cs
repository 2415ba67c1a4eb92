/*
 * Holds the contact-form reasons as a subject whose starting value is an empty read-only list, not
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using SolbeLio.CoreModule.Models;
using MITAREL.Agnostics.Extensions;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public class ContactReasonsSubject : MitarelBehaviorSubject<IReadOnlyList<SolbeLioContactFormReasonModel>>
{
    public ContactReasonsSubject() : base(Enumerable.Empty<SolbeLioContactFormReasonModel>().ToReadOnlyList()) { }
}
