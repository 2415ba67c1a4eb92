using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.Models;
using MITAREL.Agnostics.Abstractions.Flow;

namespace BusinessLogic.Services
{
    /// <summary>
    /// A table ordering link is an absolute address whose query names the order to start, with the
    /// names of <see cref="TableOrderingStartOrderModel"/> in any case: locationNo and orderTypeId
    /// are required; onlineMenuId, isVirtualBrandOnlineMenu, rowNo, seatNo and tableNo may be left
    /// out. For example https://brand.example/tableOrdering?locationNo=3&amp;orderTypeId=4&amp;tableNo=12.
    /// </summary>
    public class TableOrderingLinkParser : ITableOrderingLinkParser
    {
        public Result<TableOrderingStartOrderModel, Error> Parse(string link)
        {
            if (string.IsNullOrWhiteSpace(link) || !Uri.TryCreate(link.Trim(), UriKind.Absolute, out Uri uri))
            {
                return new Error($"Not a link: {link}");
            }

            Dictionary<string, string> query = uri.Query.TrimStart('?')
                .Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('=', 2))
                .GroupBy(pair => Uri.UnescapeDataString(pair[0]), StringComparer.OrdinalIgnoreCase)
                .ToDictionary(group => group.Key, group => Uri.UnescapeDataString(group.Last().ElementAtOrDefault(1) ?? string.Empty), StringComparer.OrdinalIgnoreCase);

            if (!TryGetNumber(query, nameof(TableOrderingStartOrderModel.LocationNo), out int? locationNo, out Error error)
                || !TryGetNumber(query, nameof(TableOrderingStartOrderModel.OrderTypeId), out int? orderTypeId, out error)
                || !TryGetNumber(query, nameof(TableOrderingStartOrderModel.OnlineMenuId), out int? onlineMenuId, out error)
                || !TryGetFlag(query, nameof(TableOrderingStartOrderModel.IsVirtualBrandOnlineMenu), out bool? isVirtualBrandOnlineMenu, out error)
                || !TryGetNumber(query, nameof(TableOrderingStartOrderModel.RowNo), out int? rowNo, out error)
                || !TryGetNumber(query, nameof(TableOrderingStartOrderModel.SeatNo), out int? seatNo, out error)
                || !TryGetNumber(query, nameof(TableOrderingStartOrderModel.TableNo), out int? tableNo, out error))
            {
                return error;
            }

            if (locationNo is null || orderTypeId is null)
            {
                return new Error($"The link names no location or no order type: {link}");
            }

            return new TableOrderingStartOrderModel(locationNo.Value, orderTypeId.Value, onlineMenuId, isVirtualBrandOnlineMenu, rowNo, seatNo, tableNo);
        }

        /// <summary>
        /// A value left out gives null; a value given must be a whole number.
        /// </summary>
        private static bool TryGetNumber(IReadOnlyDictionary<string, string> query, string name, out int? number, out Error error)
        {
            number = null;
            error = null;
            if (!query.TryGetValue(name, out string text) || text.Length == 0)
            {
                return true;
            }

            if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out int value))
            {
                error = new Error($"{name} is not a number: {text}");
                return false;
            }

            number = value;
            return true;
        }

        private static bool TryGetFlag(IReadOnlyDictionary<string, string> query, string name, out bool? flag, out Error error)
        {
            flag = null;
            error = null;
            if (!query.TryGetValue(name, out string text) || text.Length == 0)
            {
                return true;
            }

            if (!bool.TryParse(text, out bool value))
            {
                error = new Error($"{name} is not true or false: {text}");
                return false;
            }

            flag = value;
            return true;
        }
    }
}
