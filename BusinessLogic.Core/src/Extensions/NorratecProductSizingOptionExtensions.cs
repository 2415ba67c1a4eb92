/*
 * Builds a read-only list holding the Copy() result of each sizing option, the same pattern the
 * product sections use.
 */
using BusinessLogic.Core.Models.Product;
using System.Collections.Generic;
using System.Linq;
using MITAREL.Agnostics.Extensions;

namespace BusinessLogic.Core.Extensions
{
    public static class NorratecProductSizingOptionExtensions
    {
        public static IReadOnlyList<NorratecProductSizingOption> CopyAsReadonly(this IEnumerable<NorratecProductSizingOption> sizingOptions)
        {
            return sizingOptions.Select(sizingOption => sizingOption.Copy()).ToReadOnlyList();
        }
    }
}
