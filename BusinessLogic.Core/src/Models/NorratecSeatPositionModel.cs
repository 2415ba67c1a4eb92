/*
 * Holds a row and seat number pair, built either from plain values or from its cached form.
 */
using BusinessLogic.Core.Cache;

namespace BusinessLogic.Core.Models
{
  public class NorratecSeatPositionModel
  {
    public int RowNo { get; }

    public int SeatNo { get; }

    public NorratecSeatPositionModel(int rowNo, int seatNo)
    {
      RowNo = rowNo;
      SeatNo = seatNo;
    }

    public NorratecSeatPositionModel(CacheableNorratecSeatPositionModel cacheableNorratecSeatPositionModel)
    {
      RowNo = cacheableNorratecSeatPositionModel.RowNo;
      SeatNo = cacheableNorratecSeatPositionModel.SeatNo;
    }
  }
}
