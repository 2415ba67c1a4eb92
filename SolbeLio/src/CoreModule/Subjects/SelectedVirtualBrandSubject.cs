/*
 * Behavior subject for the selected virtual brand, initially null.
 */
using SolbeLio.CoreModule.Models;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public sealed class SelectedVirtualBrandSubject() : MitarelBehaviorSubject<SolbeLioVirtualBrand?>(null);
