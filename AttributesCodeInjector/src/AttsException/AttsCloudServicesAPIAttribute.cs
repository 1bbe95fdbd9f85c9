using System;

namespace AttributesCodeInjector.AttsException
{
    /// <summary>
    /// Describes a member of the cloud services API, with the date and initials of its last review.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class AttsCloudServicesAPIAttribute : Attribute
    {
        public AttsCloudServicesAPIAttribute()
        {
        }

        public AttsCloudServicesAPIAttribute(string description)
        {
            Description = description;
        }

        public AttsCloudServicesAPIAttribute(string description, string reviewDate, string reviewerInitials)
        {
            Description = description;
            ReviewDate = reviewDate;
            ReviewerInitials = reviewerInitials;
        }

        public string Description { get; private set; }

        public string ReviewDate { get; set; }

        public string ReviewerInitials { get; set; }
    }
}
