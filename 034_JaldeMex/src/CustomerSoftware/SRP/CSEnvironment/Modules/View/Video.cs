/*
 * Data item for one video entry; the constructor normalizes the text it receives and turns on
 * duration display by default.
 */
using System;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    public class Video
    {
        public Video(VideoCategory category, string title, string description, string length, Uri url, Uri imageUrl)
        {
            this.Category = category;
            // Title, description and length must not be null, since each one is trimmed; the title
            // also loses every newline, so "Intro\n Part 1 " becomes "Intro Part 1".
            this.Title = title.Replace("\n", "").Trim();
            this.Description = description.Trim();
            this.Url = url;
            this.Length = length.Trim();
            this.ImageUrl = imageUrl;
            this.ShowDuration = true;
        }

        public string Length { get; set; }

        public VideoCategory Category { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public Uri Url { get; set; }

        public Uri ImageUrl { get; set; }

        public bool ShowDuration { get; set; }
    }
}
