/*
 * Describes one field of a member form template: its type, display name, whether it is required or
 * system-defined, and its display position.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.Auth
{
    public class MemberFormFields
    {
        public long Id { get; set; }
        public int TemplateId { get; set; }
        public MemberFormTemplateFieldType Type { get; set; }
        public string CustomerFriendlyName { get; set; }
        public bool IsSystemField { get; set; }
        public bool IsRequired { get; set; }
        public int DisplayIndex { get; set; }
    }
}
