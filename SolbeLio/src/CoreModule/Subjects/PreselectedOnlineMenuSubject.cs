/*
 * Behavior subject for the preselected online menu, starting as null.
 */
using SolbeLio.CoreModule.Models.TableOrdering;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.CoreModule.Subjects;

public sealed class PreselectedOnlineMenuSubject() : MitarelBehaviorSubject<PreselectedOnlineMenuModel?>(null);
