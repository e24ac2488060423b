/*
 * Moves user defaults (person, company and logo) between a shared UserData store and a question
 * form, and moves project details between a report form and a GuiProject. Each load method reads
 * one key from the store, looks up the matching single question for the current region, and marks
 * the stored value as its active value. SaveSettings does the reverse under the same keys
 * ("profile", "company", "user_logo") and then rebuilds the project settings. The project methods
 * look up the four "Project_*" question ids that AddProjectQuestions creates. Two image helpers
 * pick an encoding format and a MIME type from an image's raw format.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers
{
    public static class QuestionFormHelper
    {
        /// <summary>
        /// A logger shared by every method here, named after the declaring type; each caught
        /// exception below is logged and swallowed, not rethrown.
        /// </summary>
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region settings form (report dialog)
        #region Load
        /// <summary>
        /// Does nothing unless the "profile" key exists and holds a non-null person; a missing key
        /// at retrieval time or a failed question lookup is logged, and the form is left as it was.
        /// </summary>
        public static void LoadPersonFromUserData(UserData localSharedData, QuestionForm questionForm)
        {
            const string settingName = "profile";

            if (localSharedData.ContainsKey(settingName))
            {
                
                try
                {
                    Person person = localSharedData.Retrieve<Person>(settingName);
                    if (person != null)
                    {
                        try
                        {
                            // The lookup is scoped to the current region; a null result leaves the
                            // form unchanged.
                            Question<Person> person_Name = questionForm.SingleQuestion<Person>(RegionInfo.CurrentRegion,
                                                                                             QuestionFormsId.UserFieldId);
                            // A one-element list makes the stored person the only active value,
                            // identified by the text form of its Id.
                            if (person_Name != null)
                                person_Name.SetAsActive(
                                    new List<QuestionValue>
                                        {
                                            new QuestionValue<Person>(person.Id.ToString(), person)
                                        });
                        }
                        catch (InvalidOperationException ex)
                        {
                            log.Error(ex,ex);
                        }
                    }
                }
                catch (KeyNotFoundException ex)
                {
                    log.Error(ex, ex);
                }
            }
        }

        /// <summary>
        /// Same flow as LoadPersonFromUserData, but for the "company" key and the company question.
        /// </summary>
        public static void LoadCompanyFromUserData(UserData localSharedData, QuestionForm questionForm)
        {
            const string settingName = "company";

            if (localSharedData.ContainsKey(settingName))
            {
                try
                {
                    Company company = localSharedData.Retrieve<Company>(settingName);
                    if (company != null)
                    {
                        try
                        {
                            Question<Company> company_Name = questionForm.SingleQuestion<Company>(RegionInfo.CurrentRegion,
                                                                                                QuestionFormsId.
                                                                                                    CompanyFieldId);
                            if (company_Name != null)
                                company_Name.SetAsActive(
                                    new List<QuestionValue>
                                        {
                                            new QuestionValue<Company>(company.Id.ToString(), company)
                                        });
                        }
                        catch (InvalidOperationException ex)
                        {
                            log.Error(ex, ex);
                        }
                    }
                }
                catch (KeyNotFoundException ex)
                {
                    log.Error(ex, ex);
                }
            }
        }

        /// <summary>
        /// Unlike the person and company loaders, this one always tries to show a logo: without a
        /// stored "user_logo" it falls back to a PNG embedded in the entry assembly.
        /// </summary>
        public static void LoadLogoFromUserData(UserData localSharedData, QuestionForm questionForm)
        {
            const string settingName = "user_logo";
            Logo logo = null;
            if (!localSharedData.ContainsKey(settingName))
            {
                Stream str = null;
                try
                {
                    // The resource is read from the entry assembly, not from this one; if no
                    // resource has that name the stream is null and logo stays null.
                    str =
                        Assembly.GetEntryAssembly().GetManifestResourceStream(
                            "JaldeMex.CustomerSoftware.SRP.CompositeApplication.Resource.DefaultLogoSE.png");
                    if (str != null)
                    {
                        Image originalImage = Image.FromStream(str);
                        logo = new Logo
                        {
                            OriginalImage = originalImage
                        };
                    }
                }
                catch (Exception exc)
                {
                    // Any failure while reading or decoding the default image is logged, and logo
                    // stays null, so the form is not touched below.
                    log.Error(exc, exc);
                }
            } 
            else
            {
                // This Retrieve call sits outside any try block, so its exceptions reach the
                // caller.
                logo = localSharedData.Retrieve<Logo>(settingName);
            }

            if (logo != null)
            {
                
                try
                {
                    // A null lookup result passes the cast to LogoField and is then skipped by the
                    // check below.
                    LogoField userLogo = (LogoField)questionForm.SingleQuestion<Logo>(RegionInfo.CurrentRegion, QuestionFormsId.UserCompanyLogoFieldId);
                    if (userLogo != null)
                        userLogo.SetAsActive(
                            new List<QuestionValue>
                                {
                                    new QuestionValue<Logo>(QuestionFormsId.UserCompanyLogoFieldId, logo)
                                });

                }
                catch (InvalidOperationException ex)
                {
                    log.Error(ex, ex);
                }

            }
        }
        #endregion
        #region Save
        /// <summary>
        /// Saves person, logo and company in that order, each in its own try block so that a
        /// failure in one does not stop the others, and then rewrites the project settings.
        /// </summary>
        public static void SaveSettings(ReportForm settings, GuiProject currentGuiProject)
        {
            UserData localSharedData = UserData.GetSharedData(true, false);
            const string settingName = "profile";

            try
            {
                // Unlike the load methods, this lookup takes no region argument.
                Question<Person> person_Name = settings.SingleQuestion<Person>(QuestionFormsId.UserFieldId);
                if (person_Name != null)
                    foreach (
                        QuestionValue<Person> questionValue in
                            from value in person_Name.SelectedValues select value)
                    {
                        // Each non-null selected value is stored in turn under the same single
                        // key.
                        if (questionValue != null)
                            localSharedData.Store(settingName, questionValue.Value, true);
                    }
            }
            catch (InvalidOperationException ex)
            {
                log.Error(ex, ex);
            }

            const string settingLogoName = "user_logo";
            try
            {
                LogoField userLogo = (LogoField)settings.SingleQuestion<Logo>(QuestionFormsId.UserCompanyLogoFieldId);
                if (userLogo != null)
                {
                    // This query is lazy, so it is evaluated once by Count and again by the
                    // foreach.
                    IEnumerable<Logo> selectedLogo = from selectedValue in userLogo.SelectedValues select selectedValue.Value;
                    // An empty selection deletes the stored logo, so the next LoadLogoFromUserData
                    // falls back to the embedded default image.
                    if (selectedLogo.Count() > 0)
                    {
                        foreach (Logo valueForSave in selectedLogo)
                        {
                            localSharedData.Store(settingLogoName, valueForSave, true);
                        }
                    }
                    else
                    {
                        if (localSharedData.ContainsKey(settingLogoName))
                            localSharedData.Remove(settingLogoName);
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                log.Error(ex, ex);
            }

            const string settingCompanyName = "company";

            try
            {
                Question<Company> company_Name = settings.SingleQuestion<Company>(QuestionFormsId.CompanyFieldId);
                if (company_Name != null)
                    foreach (
                        QuestionValue<Company> questionValue in
                            from value in company_Name.SelectedValues select value)
                    {
                        if (questionValue != null)
                            localSharedData.Store(settingCompanyName, questionValue.Value, true);
                    }
            }
            catch (InvalidOperationException ex)
            {
                log.Error(ex, ex);
            }

            // Project fields are written last, after all user-level data has been stored.
            UpdateProjectSettings(settings, currentGuiProject);
        }

        /// <summary>
        /// A fresh ProjectSettingsData replaces the old one each time, so a field with no selection
        /// becomes null instead of keeping its earlier value. Each field takes the first selected
        /// value: with "A" and "B" selected for Project_Name, ProjectName becomes "A"; with nothing
        /// selected, it becomes null.
        /// </summary>
        private static void UpdateProjectSettings(ReportForm settings, GuiProject currentGuiProject)
        {
            currentGuiProject.ProjectSettingsData = new ProjectSettingsData();
            currentGuiProject.ProjectSettingsData.ProjectName = settings.SingleQuestion<string>("Project_Name").SelectedValues.Count != 0 ? settings.SingleQuestion<string>("Project_Name").SelectedValues[0].Value : null;
            currentGuiProject.ProjectSettingsData.ProjectPlace = settings.SingleQuestion<string>("Project_Place").SelectedValues.Count != 0 ? settings.SingleQuestion<string>("Project_Place").SelectedValues[0].Value : null;
            currentGuiProject.ProjectSettingsData.ProjectCustomerName = settings.SingleQuestion<string>("Project_CustomerName").SelectedValues.Count != 0 ? settings.SingleQuestion<string>("Project_CustomerName").SelectedValues[0].Value : null;
            currentGuiProject.ProjectSettingsData.ProjectRevision = settings.SingleQuestion<string>("Project_Revision").SelectedValues.Count != 0 ? settings.SingleQuestion<string>("Project_Revision").SelectedValues[0].Value : null;
        }
        #endregion
        #region Load project
        public static void AddProjectQuestions(QuestionForm settings)
        {
            // A fixed position: the first section of the third chapter.
            var projectSection = settings.Chapters[2].Sections[0];
            // Labels are literal texts tagged for current culture; the ids given here must match
            // the strings used by UpdateProjectSettings and LoadProjectFromProjectData.
            var nameQuestion = new Question<string>("Project_Name")
                                   {
                                       Name =
                                           new GlobalObject<string>(CultureInfo.CurrentCulture, "Name [toi18n]")
                                   };
            var placeQuestion = new Question<string>("Project_Place")
                                    {
                                        Name =
                                            new GlobalObject<string>(CultureInfo.CurrentCulture, "Place [toi18n]")
                                    };
            var customerNameQuestion = new Question<string>("Project_CustomerName")
                                           {
                                               Name =
                                                   new GlobalObject<string>(CultureInfo.CurrentCulture, "Customer name [toi18n]")
                                           };
            var revisionQuestion = new Question<string>("Project_Revision")
                                       {
                                           Name =
                                               new GlobalObject<string>(CultureInfo.CurrentCulture, "Revision [toi18n]")
                                       };
            // Removing first discards whatever questions the section held for the current region,
            // so afterwards it holds exactly these four.
            projectSection.Questions.Remove(RegionInfo.CurrentRegion);
            var questions = new QuestionCollection {nameQuestion, placeQuestion, customerNameQuestion, revisionQuestion};
            projectSection.Questions.Add(RegionInfo.CurrentRegion, questions);
        }

        /// <summary>
        /// Only non-null fields are pushed into the form; a null field leaves its question as it
        /// was. ProjectSettingsData is read without a null check.
        /// </summary>
        internal static void LoadProjectFromProjectData(GuiProject currentGuiProject, ReportForm settings)
        {
            if (currentGuiProject.ProjectSettingsData.ProjectName != null)
                settings.SingleQuestion<string>("Project_Name").SetAsActive(new List<QuestionValue> { new QuestionValue<string>("Project_Name", currentGuiProject.ProjectSettingsData.ProjectName) });
            if (currentGuiProject.ProjectSettingsData.ProjectPlace != null)
                settings.SingleQuestion<string>("Project_Place").SetAsActive(new List<QuestionValue> { new QuestionValue<string>("Project_Place", currentGuiProject.ProjectSettingsData.ProjectPlace) });
            if (currentGuiProject.ProjectSettingsData.ProjectCustomerName != null)
                settings.SingleQuestion<string>("Project_CustomerName").SetAsActive(new List<QuestionValue> { new QuestionValue<string>("Project_CustomerName", currentGuiProject.ProjectSettingsData.ProjectCustomerName) });
            if (currentGuiProject.ProjectSettingsData.ProjectRevision != null)
                settings.SingleQuestion<string>("Project_Revision").SetAsActive(new List<QuestionValue> { new QuestionValue<string>("Project_Revision", currentGuiProject.ProjectSettingsData.ProjectRevision) });
        }
        #endregion
        #endregion

        /// <summary>
        /// Re-encodes the image in the format its raw data came in. A JPEG image matches the Jpeg
        /// GUID and is saved as Jpeg; any format other than the four checked here, such as TIFF,
        /// falls back to BMP.
        /// </summary>
        public static byte[] GetImageByteArray(Image image)
        {
            byte[] imageBytes;
            //Default format
            ImageFormat imageFormat = ImageFormat.Bmp;

            //Get exact format of image            
            Guid imageFormatGUID = image.RawFormat.Guid;

            //Compare ids
            if (imageFormatGUID == ImageFormat.Bmp.Guid) imageFormat = ImageFormat.Bmp;
            if (imageFormatGUID == ImageFormat.Gif.Guid) imageFormat = ImageFormat.Gif;
            if (imageFormatGUID == ImageFormat.Jpeg.Guid) imageFormat = ImageFormat.Jpeg;
            if (imageFormatGUID == ImageFormat.Png.Guid) imageFormat = ImageFormat.Png;

            //Save bytes in byte array
            using (var memStream = new MemoryStream())
            {
                //Save in memory stream
                image.Save(memStream, imageFormat);

                //Get bytes from memory stream
                imageBytes = memStream.ToArray();
            }

            return imageBytes;
        }

        /// <summary>
        /// Uses the same four format checks as GetImageByteArray, and its "image/bmp" fallback
        /// matches that method's BMP encoding fallback, so the MIME type agrees with the returned
        /// bytes.
        /// </summary>
        public static string GetImageMIME(Image image)
        {
            Guid imageFormatGUID = image.RawFormat.Guid;
            if (imageFormatGUID == ImageFormat.Bmp.Guid) return "image/bmp";
            if (imageFormatGUID == ImageFormat.Gif.Guid) return "image/gif";
            if (imageFormatGUID == ImageFormat.Jpeg.Guid) return "image/jpeg";
            if (imageFormatGUID == ImageFormat.Png.Guid) return "image/png";
            return "image/bmp";
        }
    }
}
