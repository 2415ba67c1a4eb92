namespace ApiService.DTO.LoyaltyApp
{
    /// <summary>
    /// Defines which message should be displayed in App for a certain value of loyalty program
    /// e.g. for Rewards Program balance = 0, display balance1Message etc.
    /// </summary>
    public class LoyaltyProgramAppMessageModel
    {
        /// <summary>
        /// Ranges in the messages below are byte-sized, so 0 to 255.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Messaged to be displayed for the given range
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// From number, range inclusive e.g. [0..8] for "Earn 8 more Rewards to receive your next reward"
        /// </summary>
        public byte? RangeFrom { get; set; }

        /// <summary>
        /// To number, range inclusive e.g. [0..8] for "Earn 8 more Rewards to receive your next reward"
        /// </summary>
        public byte? RangeTo { get; set; }
    }
}
