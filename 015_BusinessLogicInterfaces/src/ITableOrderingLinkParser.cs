using BusinessLogic.Interfaces.Models;
using MITAREL.Agnostics.Abstractions.Flow;

namespace BusinessLogic.Interfaces
{
    /// <summary>
    /// Reads the table ordering link a table's QR code or a deep link carries.
    /// </summary>
    public interface ITableOrderingLinkParser
    {
        /// <summary>
        /// Fails, with a message telling why, when the text is not such a link.
        /// </summary>
        Result<TableOrderingStartOrderModel, Error> Parse(string link);
    }
}
