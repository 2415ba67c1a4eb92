namespace ApiService.DTO.LoyaltyApp
{
    /// <summary>
    /// Defines relation of tags with special menu categories
    /// </summary>
    public class LoyaltyAppTagSettingsModel
    {
        /// <summary>
        /// Tag id to use as a 'Build Your Own Menu Item'
        /// </summary>
        public long? CreateYourOwnMenuItemTagId { get; set; }

        /// <summary>
        /// Tag id to use as an 'Enhanced Menu Item'
        /// </summary>
        public long? EnhancedMenuItemTagId { get; set; }

        /// <summary>
        /// Tag id to use as a 'Step Through Menu Item'
        /// </summary>
        public long? StepThroughMenuItemTagId { get; set; }

        /// <summary>
        /// Tag id to use as a 'Special Instruction Menu Item'
        /// </summary>
        public long? SpecialInstructionMenuItemTagId { get; set; }

        /// <summary>
        /// Tag id to use as a 'Combinded Page Menu Item'
        /// </summary>
        public long? CombinedPagesMenuItemTagId { get; set; }

        /// <summary>
        /// Tag id to use as a 'Popular Locations'
        /// </summary>
        public long? PopularLocationTagId { get; set; }

        /// <summary>
        /// Tag id to use as a 'Featured Menu Item'
        /// </summary>
        public long? FeaturedMenuItemTagId { get; set; }
    }
}
