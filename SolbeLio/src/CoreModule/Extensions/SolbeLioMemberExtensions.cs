/*
 * Reports a null member as not logged in instead of throwing.
 */
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Extensions
{
    public static class SolbeLioMemberExtensions
    {
        public static bool IsMemberLogged(this SolbeLioMember member)
            => member?.IsMemberLogged ?? false;
    }
}
