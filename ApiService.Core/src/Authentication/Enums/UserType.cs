namespace ApiService.Core.Authentication.Enums
{
    /// <summary>
    /// Supported user types by application
    /// </summary>
    public enum UserType
    {
        /// <summary>
        /// Concrete IUser implementations report one of these values through IUser.Type.
        /// </summary>
        TaskMember,
        TaskClerk,
        SocialMediaMember,
        AppleUser
    }
}
