namespace ApiService.DTO.Enums
{
    public enum AddressProviderType
    {
        /// <summary>
        /// None is 0, so it is the value of any provider field that is never set.
        /// </summary>
        None,
        Google
    }
}
