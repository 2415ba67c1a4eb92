using ApiService.DTO.Enums;
using System;

namespace ApiService.DTO.LoyaltyApp
{
    /// <summary>
    /// Introduction page model
    /// </summary>
    public class LoyaltyAppIntroductionPageModel
    {
        /// <summary>
        /// Surrogate of the LoyaltyIntroductionPage entity. Used for consistency of the DTO structure. Not to be confused with unique Text in Database for the page.
        /// </summary>
	 	public int Id { get; set; }
        /// <summary>
        /// <see cref="LoyaltyApp.Id"/>
        /// </summary>
	 	public int AppId { get; set; }
        /// <summary>
        /// <see cref="LoyaltyAppIntroductionPage.Title"/>
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// <see cref="LoyaltyAppIntroductionPage.Text"/>
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Same as <c>LastChangeDate</c> in the database
        /// </summary>
        public DateTime LastChangeDate { get; set; }

        /// <summary>
        /// For that page its Animation interval in seconds in image gallery. If 0, no animation should happen.
        /// </summary>
        public int AnimationMsInterval { get; set; }
        /// <summary>
        /// <see cref="LoyaltyAppIntroductionPage.Status"/>
        /// </summary>
        public LoyaltyAppContentStatusType Status { get; set; }

        /// <summary>
        /// Display index to sort items
        /// </summary>
        public short DisplayIndex { get; set; }
    }
}
