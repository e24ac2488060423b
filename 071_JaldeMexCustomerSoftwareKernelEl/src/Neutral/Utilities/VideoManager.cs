/*
 * Builds the list of videos for one culture from the Video resources in this assembly. Resource
 * keys of the form VideoNNN_Field are grouped by their VideoNNN prefix into Video objects, and
 * each recognized field with a non-empty, parseable value is stored and counted. Only videos whose
 * eight fields were all filled are returned. AbstractVideoManager lets callers depend on GetVideos
 * alone.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities
{
    public abstract class AbstractVideoManager
    {
        public abstract List<Video> GetVideos();
    }

    public class VideoManager : AbstractVideoManager
    {
        /// <summary>
        /// Protected, so subclasses can replace it; GetVideos returns an empty list when it is
        /// null.
        /// </summary>
        protected ResourceManager resourceManager;

        /// <summary>
        /// Culture name kept as given and turned into a CultureInfo on every GetVideos call.
        /// </summary>
        private string culture;

        public VideoManager(string culture)
        {
            resourceManager = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Video", Assembly.GetExecutingAssembly());
            this.culture = culture;
        }

        public override List<Video> GetVideos()
        {
            List<Video> videos = new List<Video>();
            if (resourceManager != null)
            {
                CultureInfo cultureInfo = new CultureInfo(this.culture);
                // With tryParents set, a parent culture's set is used when none exists for this
                // exact culture; the returned set holds one culture's entries, not a merge.
                ResourceSet resourceSet = resourceManager.GetResourceSet(cultureInfo, true, true);

                string itemKey = string.Empty;
                int index = 0;
                int number = 0;
                string fieldKey = string.Empty;
                // The eight recognized field names; the completion check below compares against
                // this count.
                List<string> videoFieldsKey = new List<string>() { "Title", "Category", "Description", "Length", "Image", "Url", "Order", "Enabled" };
                Video video = null;
                Dictionary<string, Video> videosDictionary = new Dictionary<string, Video>();

                string videoKey = string.Empty;
                string value = string.Empty;
                int category = 0;
                int order = 0;
                bool enabled = false;

                foreach (DictionaryEntry dictionaryEntry in resourceSet)
                {
                    itemKey = dictionaryEntry.Key as string;
                    // Index 8 with the "Video" prefix means exactly three characters between
                    // prefix and underscore, and they must parse as an integer: "Video012_Title"
                    // passes with number 12, while "Video12_Title", with its underscore at 7, is
                    // ignored.
                    index = itemKey.IndexOf("_");
                    // Check for the pattern "VideoNumber_FieldName" and check if the field name exists
                    if (index == 8 && itemKey.StartsWith("Video") && Int32.TryParse(itemKey.Substring(5, index - 5), out number))
                    {
                        // The eight-character prefix, such as "Video012", is the grouping key, so
                        // all fields sharing it fill the same Video.
                        videoKey = itemKey.Substring(0, 8);
                        // Add video to dictionary
                        if (!videosDictionary.ContainsKey(videoKey))
                        {
                            videosDictionary.Add(videoKey, new Video());
                        }
                        video = videosDictionary[videoKey];
                        // Update fields
                        if (itemKey.Length > 9)
                        {
                            // The text after the underscore must equal a recognized name exactly;
                            // "Video012_" alone or an unknown suffix is skipped, though the empty
                            // Video for that prefix has already been created.
                            fieldKey = itemKey.Substring(index + 1);
                            if (videoFieldsKey.Contains(fieldKey))
                            {
                                value = dictionaryEntry.Value as string;
                                // Null or empty values are skipped without counting, so such a
                                // video can never reach eight.
                                if (!string.IsNullOrEmpty(value))
                                {
                                    switch (fieldKey)
                                    {
                                        case "Title":
                                            video.Title = value.Replace("\n", "").Trim();
                                            video.FieldsAreUpdated++;
                                            break;

                                        case "Description":
                                            video.Description = value.Trim();
                                            video.FieldsAreUpdated++;
                                            break;

                                        case "Category":
                                            // Only numeric category strings are accepted;
                                            // Enum.Parse then maps the number to VideoCategory
                                            // without checking that it is a defined member.
                                            if (Int32.TryParse(value, out category))
                                            {
                                                video.Category = (VideoCategory)Enum.Parse(typeof(VideoCategory), value);
                                                video.FieldsAreUpdated++;
                                            }
                                            break;

                                        case "Enabled":
                                            // Enabled counts once parsed, whether true or false,
                                            // so disabled videos are still returned with Enabled
                                            // false.
                                            if (Boolean.TryParse(value, out enabled))
                                            {
                                                video.Enabled = enabled;
                                                video.FieldsAreUpdated++;
                                            }
                                            break;

                                        case "Length":
                                            video.Length = value.Trim();
                                            video.FieldsAreUpdated++;
                                            break;

                                        case "Image":
                                            video.ImageUrl = new Uri(value); ;
                                            video.FieldsAreUpdated++;
                                            break;

                                        case "Url":
                                            video.Url = new Uri(value); ;
                                            video.FieldsAreUpdated++;
                                            break;

                                        case "Order":
                                            if (Int32.TryParse(value, out order))
                                            {
                                                video.Order = order;
                                                video.FieldsAreUpdated++;
                                            }
                                            break;

                                        default:
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Check if video are complete and ready to be added
                foreach (KeyValuePair<string, Video> referentialElement in videosDictionary)
                {
                    // Resource keys are unique, so each field is counted at most once per video
                    // and 8 means every field was set. The list follows dictionary enumeration
                    // order; Order is stored but not used for sorting here.
                    if (referentialElement.Value.FieldsAreUpdated == 8)
                    {
                        videos.Add(referentialElement.Value);
                    }
                }
            }

            return videos;
        }
    }
}
