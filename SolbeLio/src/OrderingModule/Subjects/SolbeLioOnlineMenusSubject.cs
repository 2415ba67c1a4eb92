/*
 * Behavior subject for the list of online menus. Its initial value is an empty read-only list
 * rather than null.
 */
using System.Linq;
using SolbeLio.OrderingModule.Models.OnlineMenu;
using MITAREL.Agnostics.Extensions;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.OrderingModule.Subjects;

public class SolbeLioOnlineMenusSubject : MitarelBehaviorSubject<IReadOnlyList<OnlineMenuModel>>
{
    public SolbeLioOnlineMenusSubject() : base(Enumerable.Empty<OnlineMenuModel>().ToReadOnlyList())
    {
    }
}
