using ApiService.DTO.Enums;

namespace ApiService.DTO.Location
{
    /// <summary>
    /// DisplayIndex sets the order of the brands. LocationNo is the virtual brand's own location
    /// number.
    /// </summary>
    public class VirtualLocationBusinessModel
    {
        /// <summary>
        /// Menu Flow Display Index
        /// </summary>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Virtual appliance loaction number of the virtual brand
        /// </summary>
        public int LocationNo { get; set; }
    }
}
