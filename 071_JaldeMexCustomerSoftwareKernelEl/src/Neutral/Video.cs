namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    using System;

    /// <summary>
    /// Video catalogue entry; the full constructor trims its text fields.
    /// </summary>
    public class Video
    {
        public Video ()
        {
            // The update counter starts at zero for every new entry.
            this.FieldsAreUpdated = 0;
        }



        public Video ( VideoCategory category, string title, string description, string length, Uri url, Uri imageUrl, int order, bool isEnabled ) : this ()
        {
            Category = category;
            // Newlines are removed from the title, and title, description and length must not be
            // null.
            Title = title.Replace("\n", "").Trim();
            Description = description.Trim();
            Url = url;
            Length = length.Trim();
            ImageUrl = imageUrl;
            // The duration is always shown for entries built with the full constructor.
            ShowDuration = true;
            Order = order;
            Enabled = isEnabled;
        }



        public string Length { get; set; }
        public VideoCategory Category { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public Uri Url { get; set; }
        public Uri ImageUrl { get; set; }
        public bool ShowDuration { get; set; }
        public int FieldsAreUpdated { get; set; }
        public int Order { get; set; }
        public bool Enabled { get; set; }
    }
}
