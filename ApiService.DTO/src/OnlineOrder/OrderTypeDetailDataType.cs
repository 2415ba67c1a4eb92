/*
 * Order type detail data kind, Text (0) or Number (1), each with a matching Description.
 */
using System.ComponentModel;

namespace ApiService.DTO.OnlineOrder
{
    public enum OrderTypeDetailDataType
    {
        [Description("Text")]
        Text,
        [Description("Number")]
        Number
    }
}
