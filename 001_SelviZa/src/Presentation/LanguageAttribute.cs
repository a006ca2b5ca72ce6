using System;

namespace SelviZa
{
    /// <summary>
    /// Names the string resource that shows an enum value to the user.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LanguageAttribute : Attribute
    {
        public int ResourceId { get; private set; }

        public LanguageAttribute(int resourceId)
        {
            ResourceId = resourceId;
        }
    }
}
