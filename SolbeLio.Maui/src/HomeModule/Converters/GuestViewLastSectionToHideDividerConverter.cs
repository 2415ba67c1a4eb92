/*
 * Reports whether a guest home page section is not the last one in the section list, giving false
 * for a null list.
 */
using System.Globalization;
using CommunityToolkit.Maui.Converters;
using DynamicData;
using SolbeLio.HomeModule.Enums;

namespace SolbeLio.Maui.HomeModule.Converters;

public class GuestViewLastSectionToHideDividerConverter : BaseConverterOneWay<IEnumerable<HomePageGuestSection>, bool, HomePageGuestSection>
{
    public override bool ConvertFrom(IEnumerable<HomePageGuestSection>? value, HomePageGuestSection parameter, CultureInfo? culture)
    {
        if (value is null)
        {
            return false;
        }

        int indexOfParameter = value.IndexOf(parameter);

        // With three sections, the section at index 2 gives 3 != 3, which is false, while index 0
        // or 1 gives true.
        return value.Count() != indexOfParameter + 1;
    }

    public override bool DefaultConvertReturnValue { get; set; }
}
