using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Models;
using MITAREL.Agnostics.Abstractions.Flow;

namespace NORRATEC.Common;

/// <summary>
/// Reads the order from the link's query, whose parameters are named like the model's members
/// (any case), e.g. https://host/table?locationNo=12&amp;orderTypeId=3&amp;tableNo=7. The location
/// and the order type are required; the other members are optional, but a value that is given must
/// be valid.
/// </summary>
public class TableOrderingLinkParser : ITableOrderingLinkParser
{
    public Result<TableOrderingStartOrderModel, Error> Parse(string link)
    {
        if (!Uri.TryCreate(link, UriKind.Absolute, out var uri))
            return new Error($"'{link}' is not a link.");

        var parameters = GetQueryParameters(uri);

        if (!TryGetInt(parameters, nameof(TableOrderingStartOrderModel.LocationNo), out var locationNo) || locationNo is null)
            return new Error($"'{link}' has no valid {nameof(TableOrderingStartOrderModel.LocationNo)}.");

        if (!TryGetInt(parameters, nameof(TableOrderingStartOrderModel.OrderTypeId), out var orderTypeId) || orderTypeId is null)
            return new Error($"'{link}' has no valid {nameof(TableOrderingStartOrderModel.OrderTypeId)}.");

        if (!TryGetInt(parameters, nameof(TableOrderingStartOrderModel.OnlineMenuId), out var onlineMenuId)
            || !TryGetBool(parameters, nameof(TableOrderingStartOrderModel.IsVirtualBrandOnlineMenu), out var isVirtualBrandOnlineMenu)
            || !TryGetInt(parameters, nameof(TableOrderingStartOrderModel.RowNo), out var rowNo)
            || !TryGetInt(parameters, nameof(TableOrderingStartOrderModel.SeatNo), out var seatNo)
            || !TryGetInt(parameters, nameof(TableOrderingStartOrderModel.TableNo), out var tableNo))
            return new Error($"'{link}' has an invalid value.");

        return new TableOrderingStartOrderModel(
            locationNo.Value,
            orderTypeId.Value,
            onlineMenuId,
            isVirtualBrandOnlineMenu,
            rowNo,
            seatNo,
            tableNo);
    }

    /// <summary>
    /// Names compare in any case; of a repeated name, the first value counts.
    /// </summary>
    private static Dictionary<string, string> GetQueryParameters(Uri uri)
    {
        var parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        foreach (var pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            var nameAndValue = pair.Split('=', 2);
            var value = nameAndValue.Length > 1 ? Uri.UnescapeDataString(nameAndValue[1].Replace('+', ' ')) : string.Empty;

            parameters.TryAdd(Uri.UnescapeDataString(nameAndValue[0]), value);
        }

        return parameters;
    }

    /// <summary>
    /// False only for a value that is given but is not a whole number; a missing one gives null.
    /// </summary>
    private static bool TryGetInt(IReadOnlyDictionary<string, string> parameters, string name, out int? value)
    {
        value = null;

        if (!parameters.TryGetValue(name, out var text))
            return true;

        if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number))
            return false;

        value = number;
        return true;
    }

    private static bool TryGetBool(IReadOnlyDictionary<string, string> parameters, string name, out bool? value)
    {
        value = null;

        if (!parameters.TryGetValue(name, out var text))
            return true;

        if (!bool.TryParse(text, out var flag))
            return false;

        value = flag;
        return true;
    }
}
