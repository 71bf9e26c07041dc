/*
 * Holds one brand's settings as plain properties, marked serializable so runtime serializers can
 * store or copy instances; it adds no behavior or checks.
 */
using System;

namespace BraraRa.Models
{
    [Serializable]
    public class Brand
    {
        public string Id { get; set; }
        public bool IsDefault { get; set; }
        public string Phone { get; set; }
        public bool UseZalrivioText { get; set; }
        public bool ShowSocialMedia { get; set; }
        public string EmailUsQueue { get; set; }
        public string EmailUsFrom { get; set; }
        public string FriendlyName { get; set; }
    }
}
