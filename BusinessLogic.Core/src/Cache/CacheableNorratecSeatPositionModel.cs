/*
 * Caches a seat position as a row number and a seat number copied from NorratecSeatPositionModel.
 * Unlike the other cache types here, it does not derive from CacheableItem.
 */
using BusinessLogic.Core.Models;

namespace BusinessLogic.Core.Cache
{
    /// <summary>
    /// Seat Position Model
    /// </summary>
    public class CacheableNorratecSeatPositionModel
    {
        public int RowNo { get; set; }

        /// <summary>
        /// Both numbers are copied without range checks, so zero or negative values pass through.
        /// </summary>
        public int SeatNo { get; set; }

        /// <summary>
        /// LiteDB constructor (Do not use).
        /// </summary>
        [System.Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecSeatPositionModel()
        {
        }

        public CacheableNorratecSeatPositionModel(NorratecSeatPositionModel seatPositionModel)
        {
            RowNo = seatPositionModel.RowNo;
            SeatNo = seatPositionModel.SeatNo;
        }
    }
}
