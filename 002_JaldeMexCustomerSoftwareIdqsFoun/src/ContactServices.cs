/*
 * Turns the text of a vCard file into one Person and filters contact lists by a predicate.
 * ImportFromVCF checks its argument and passes a FileInfo to ImportFromVcf, which reads the whole
 * file as text and hands it to CreatePerson. CreatePerson runs one regex per vCard property over
 * the full text, each filling part of a single Person. The N property must match before anything
 * else is read, or the result is null. Search is independent and holds no state.
 */
namespace JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>Represents a set of services that help the user to create and manage contacts.</summary>
    public static class ContactServices
    {
        /// <summary>Imports contacts from .vcf files</summary>
        /// <param name="fileName">A vCard file.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="fileName"/> is null</exception>
        public static Person ImportFromVCF(string fileName)
        {
            // The null check comes before the FileInfo is built, so a null name gets
            // ArgumentNullException with the parameter name.
            if (fileName == null) throw new ArgumentNullException("fileName");
            return ImportFromVcf(new FileInfo(fileName));
        }

        /// <summary>Searches contacts and return those who match with a specified predicate.</summary>
        /// <param name="contacts">The contacts to search in.</param>
        /// <param name="predicate">The predicate used in the search.</param>
        /// <exception cref="ArgumentNullException">If <paramref name="contacts"/> or <paramref name="predicate"/> is null</exception>
        public static IList<Contact> Search(IList<Contact> contacts, Predicate<Contact> predicate)
        {
            if (contacts == null) throw new ArgumentNullException("contacts");
            if (predicate == null) throw new ArgumentNullException("predicate");

            // A new list is returned, so the caller's list is never changed. Empty input, or no
            // match, gives an empty list, never null.
            IList<Contact> matches = new List<Contact>();

            foreach (Contact contact in contacts)
            {
                // Matches keep the order they have in the input list.
                if (predicate(contact)) matches.Add(contact);
            }

            return matches;
        }

        private static Person ImportFromVcf(FileInfo file)
        {
            // This is thrown outside CreatePerson's try block, so a missing file reaches the
            // caller instead of turning into null.
            if (!file.Exists) throw new FileNotFoundException();
            // The file is decoded with the platform default encoding; a vCard saved in another
            // encoding may give garbled names.
            return CreatePerson(File.ReadAllText(file.FullName, Encoding.Default));
        }

        private static Person CreatePerson(string s)
        {
            try
            {
                // The leading \n means the N line cannot be the very first line of the text.
                // IgnorePatternWhitespace drops the spaces in the pattern. Each nested optional
                // group needs the one before it, so "N:Doe;John" gives surname "Doe", given name
                // "John" and an empty prefix.
                Regex myRegex = new Regex(@"(\n(?<strElement>(N))) (:(?<strSurname>([^;\n\r]*))) ((;(?<strGivenName>([^;\n\r]*)))  ((;(?<strMidName>([^;\n\r]*))) ((;(?<strPrefix>([^;\n\r]*))) (;(?<strSuffix>[^\n\r]*))*)*)*)*", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
                Match item = myRegex.Match(s);
                Person newContact;

                if (item.Success)
                {
                    newContact = new Person(item.Groups["strSurname"].Value, item.Groups["strGivenName"].Value);
                    newContact.Title = item.Groups["strPrefix"].Value;
                }
                else
                {
                    // Without a name there is no Person to fill, so the other properties are never
                    // read.
                    return null;
                }

                myRegex = new Regex(@"(?<strElement>(BDAY))(:(?<strBDAY>[^\n\r]*))", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
                item = myRegex.Match(s);

                if (item.Success)
                {
                    string[] formats = new string[] {"yyyyMMdd", "yyMMdd", "yyyy-MM-dd"};
                    // The provider is null, so the current culture is used. A value that fits none
                    // of the three formats throws FormatException, and the handler at the end
                    // makes the whole import return null.
                    DateTime dateTaken = DateTime.ParseExact(item.Groups["strBDAY"].Value, formats, null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
                    newContact.BirthDate = dateTaken;
                }

                myRegex = new Regex(@"(?<strElement>(ORG))(:(?<strOrg>[^\n\r]*))", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
                item = myRegex.Match(s);

                if (item.Success)
                {
                    newContact.CompanyName = item.Groups["strOrg"].Value;
                }

                // This pattern has no options, so it matches case-sensitively and the attribute
                // must be upper case. It also needs a newline before PHOTO.
                myRegex = new Regex(@"(\n(?<strElement>(PHOTO)))(;(?<strAttr>(VALUE|ENCODING|BASE64)))((?<strMisc>[^\n\r]*))(:(?<strPhoto>[^\n\r]*))");
                item = myRegex.Match(s);

                if (item.Success)
                {
                    string attr = item.Groups["strAttr"].Value;
                    string value = item.Groups["strPhoto"].Value;
                    string misc = item.Groups["strMisc"].Value;

                    if (attr == "VALUE")
                    {
                        string path = misc + ":" + value;
                        path = path.Substring(5);

                        try
                        {
                            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(path);
                            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                            using (Stream stream = response.GetResponseStream())
                            {
                                // The response is copied into memory and rewound to position 0
                                // first, so Image.FromStream reads from the start of a seekable
                                // stream.
                                MemoryStream picture = new MemoryStream();
                                stream.CopyTo(picture);
                                picture.Position = 0;
                                newContact.Picture = Image.FromStream(picture);
                            }
                        }
                        catch (WebException)
                        {
                        }
                    }

                    // Inline data is the base64 text after the colon. Invalid base64 throws
                    // FormatException, which turns the whole result into null.
                    if (attr == "ENCODING")
                    {
                        newContact.Picture = Image.FromStream(new MemoryStream(Convert.FromBase64String(value)));
                    }
                }

                myRegex = new Regex(@"(?<strElement>(EMAIL);)(?<strMisc>[^\n\r]*)(:(?<strValue>[^\n\r]*))", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
                MatchCollection matches = myRegex.Matches(s);

                if (matches.Count > 0)
                {
                    for (int i = 0; i < matches.Count; i++)
                    {
                        item = matches[i];

                        try
                        {
                            Email email = new Email(item.Groups["strValue"].Value);
                            string misc = item.Groups["strMisc"].Value;
                            // WORK wins, and PREF counts as work unless HOME is also present. So
                            // "INTERNET;PREF" gives WORK, "HOME;PREF" gives PERSONAL, and
                            // "INTERNET" gives PERSONAL. The Contains checks are case-sensitive,
                            // even though the regex ignores case.
                            string type = misc.Contains("WORK") || (misc.Contains("PREF") && !misc.Contains("HOME")) ? "WORK" : "PERSONAL";
                            // Only the first email of each type is kept; later ones of the same
                            // type are dropped.
                            if (!string.IsNullOrEmpty(type) && !newContact.EmailCollection.ContainsKey(type)) newContact.EmailCollection.Add(type, email);
                        }
                        catch (ArgumentNullException)
                        {
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                }

                myRegex = new Regex(@"(?<strElement>(TEL);)(?<strMisc>[^\n\r]*)(:(?<strValue>[^\n\r]*))", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
                matches = myRegex.Matches(s);

                if (matches.Count > 0)
                {
                    for (int i = 0; i < matches.Count; i++)
                    {
                        item = matches[i];
                        PhoneNumber phoneNumber = new PhoneNumber(item.Groups["strValue"].Value);
                        string type = string.Empty;
                        string misc = item.Groups["strMisc"].Value;

                        // Checks run in order and later ones overwrite earlier ones. "HOME;FAX"
                        // gives HOMEFAX, "WORK;FAX" gives WORKFAX, and "WORK;CELL" gives MOBILE.
                        if (misc.Contains("HOME"))
                        {
                            type = "HOME";

                            if (misc.Contains("CELL"))
                            {
                                type = "MOBILE";
                            }

                            if (misc.Contains("FAX"))
                            {
                                type = "HOMEFAX";
                            }
                        }

                        if (misc.Contains("WORK"))
                        {
                            type = "WORK";

                            if (misc.Contains("CELL"))
                            {
                                type = "MOBILE";
                            }

                            if (misc.Contains("FAX"))
                            {
                                type = "WORKFAX";
                            }
                        }

                        // Any CELL ends as MOBILE, even "HOME;FAX;CELL", because this check comes
                        // last.
                        if (misc.Contains("CELL"))
                        {
                            type = "MOBILE";
                        }

                        // A TEL line whose parameters name none of HOME, WORK or CELL (for example
                        // only "VOICE") keeps the empty type and is skipped. Only the first number
                        // of each type is stored.
                        if (!string.IsNullOrEmpty(type) && !newContact.PhoneCollection.ContainsKey(type)) newContact.PhoneCollection.Add(type, phoneNumber);
                    }
                }

                // The seven semicolon-separated parts after the colon follow the vCard ADR order.
                // The first two groups, strPo and strBlock, are captured but never copied to the
                // Address.
                myRegex = new Regex(@"(\n(?<strElement>(ADR);))(?<strMisc>[^\n\r]*)(:(?<strPo>([^;]*)))(;(?<strBlock>([^;]*)))(;(?<strStreet>([^;]*)))(;(?<strCity>([^;]*)))(;(?<strRegion>([^;]*))) (;(?<strPostcode>([^;]*)))(;(?<strNation>[^\n\r]*)) ", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
                matches = myRegex.Matches(s);

                if (matches.Count > 0)
                {
                    Address address;
                    string addressType;

                    for (int i = 0; i < matches.Count; i++)
                    {
                        address = new Address();
                        item = matches[i];
                        string misc = item.Groups["strMisc"].Value;

                        if (misc.Contains("HOME"))
                        {
                            addressType = "HOME";
                        }
                        else if (misc.Contains("WORK"))
                        {
                            addressType = "WORK";
                        }
                        else
                        {
                            // An address with neither HOME nor WORK is filed as HOME, so it
                            // competes with an explicit HOME entry for the one slot.
                            addressType = "HOME";
                        }

                        address.Country = item.Groups["strNation"].Value;
                        address.Region = item.Groups["strRegion"].Value;
                        address.ZipCode = item.Groups["strPostcode"].Value;
                        address.Street = item.Groups["strStreet"].Value;
                        address.Locality = item.Groups["strCity"].Value;
                        // As with phones, only the first address of each type survives.
                        if (!string.IsNullOrEmpty(addressType) && !newContact.AddressCollection.ContainsKey(addressType)) newContact.AddressCollection.Add(addressType, address);
                    }
                }

                myRegex = new Regex(@"(\n(?<strElement>(NOTE))(:(?<strValue>([^;\n\r]*))))", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
                item = myRegex.Match(s);

                if (!item.Success)
                {
                    // The quoted-printable form is tried only when no plain "NOTE:" line exists.
                    myRegex = new Regex(@"(\n(?<strElement>(NOTE;ENCODING=QUOTED-PRINTABLE))(:(?<strValue>([^;\n\r]*))))", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
                }

                // This second Match runs whichever pattern is now current, so it repeats the first
                // match when the plain form was found.
                item = myRegex.Match(s);

                if (item.Success)
                {
                    // The note stops at the first semicolon. Each "=0D=" sequence is removed, and
                    // no other quoted-printable decoding is done.
                    newContact.AdditionalInformation.Add("Note", item.Groups["strValue"].Value.Replace("=0D=", ""));
                }

                return newContact;
            }
            catch (ApplicationException)
            {
                return null;
            }
            catch (ArgumentNullException)
            {
                return null;
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (FormatException)
            {
                return null;
            }
            catch (FileNotFoundException)
            {
                return null;
            }
        }
    }
}
