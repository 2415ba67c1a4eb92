namespace ApiService.Common.Interfaces.Abstractions
{
    /// <summary>
    /// Names the localized text that stands for an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class LocalizationKeyAttribute : Attribute
    {
        public LocalizationKeyAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
