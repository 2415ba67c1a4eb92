using BusinessLogic.Interfaces.Models;
using MITAREL.Agnostics.Abstractions.Flow;

namespace BusinessLogic.Interfaces
{
  /// <summary>
  /// Reads a table-ordering link (a scanned QR code or a deep link) into the order it starts.
  /// </summary>
  public interface ITableOrderingLinkParser
  {
    Result<TableOrderingStartOrderModel, Error> Parse(string link);
  }
}
