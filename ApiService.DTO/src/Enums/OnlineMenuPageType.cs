namespace ApiService.DTO.Enums
{
    public enum OnlineMenuPageType
    {
        /// <summary>
        /// Default is 0, so it is the value of any page type that is never set.
        /// </summary>
        Default = 0,
        FeaturedProductPage = 1
    }
}
