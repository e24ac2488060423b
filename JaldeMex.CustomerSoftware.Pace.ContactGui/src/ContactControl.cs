// The contact GUI assembly (JaldeMex.ContactGui) is absent from the sources. This control is written from its
// use by the question forms GUI (PersonQuestionControl, CompanyQuestionControl): it shows the fields of a
// person or a company that the question forms read and validate, and writes each edit back into the contact.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;

namespace JaldeMex.CustomerSoftware.Pace.ContactGui
{
    /// <summary>
    /// Edits a <see cref="Person"/> or a <see cref="Company"/>: name, work phone and work address, plus title, first
    /// name, mobile phone and work e-mail for a person and the web site for a company.
    /// </summary>
    public class ContactControl : UserControl
    {
        /// <summary>
        /// The contact shown and edited by the control.
        /// </summary>
        public static readonly DependencyProperty ContactProperty = DependencyProperty.Register("Contact", typeof(Contact), typeof(ContactControl), new UIPropertyMetadata(null, OnChanged));

        /// <summary>
        /// Whether the fields are marked as required.
        /// </summary>
        public static readonly DependencyProperty ShowRequiredFieldsProperty = DependencyProperty.Register("ShowRequiredFields", typeof(bool), typeof(ContactControl), new UIPropertyMetadata(false, OnChanged));

        private readonly Grid grid = new Grid();

        /// <summary>
        /// Initializes a new instance of the <see cref="ContactControl"/> class.
        /// </summary>
        public ContactControl()
        {
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            Content = grid;
        }

        /// <summary>
        /// Gets or sets the contact shown and edited by the control.
        /// </summary>
        public Contact Contact
        {
            get { return (Contact)GetValue(ContactProperty); }
            set { SetValue(ContactProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the fields are marked as required.
        /// </summary>
        public bool ShowRequiredFields
        {
            get { return (bool)GetValue(ShowRequiredFieldsProperty); }
            set { SetValue(ShowRequiredFieldsProperty, value); }
        }

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ContactControl)d).Build();
        }

        private void Build()
        {
            grid.Children.Clear();
            grid.RowDefinitions.Clear();

            Contact contact = Contact;
            if (contact == null)
            {
                return;
            }

            Person person = contact as Person;
            if (person != null)
            {
                AddField("Title", () => person.Title, v => person.Title = v, false);
                AddField("First name", () => person.FirstName, v => person.FirstName = v);
            }

            AddField("Name", () => contact.Name, v => contact.Name = v);
            Company company = contact as Company;
            if (company != null)
            {
                AddField("Web site", () => company.Website == null ? null : company.Website.Uri, v => company.Website = v.Length == 0 ? null : new UriAddress(v, false), false);
            }

            AddField("Phone", () => Phone(contact, PhoneNumber.Work), v => SetPhone(contact, PhoneNumber.Work, v));

            if (person != null)
            {
                AddField("Mobile phone", () => Phone(contact, PhoneNumber.Mobile), v => SetPhone(contact, PhoneNumber.Mobile, v));
                AddField("E-mail", () => contact.EmailCollection.ContainsKey(Email.Work) ? contact.EmailCollection[Email.Work].EmailAddress : null, v =>
                {
                    if (contact.EmailCollection.ContainsKey(Email.Work))
                        contact.EmailCollection[Email.Work].EmailAddress = v;
                    else
                        contact.EmailCollection.Add(Email.Work, new Email(v, false));
                });
            }

            AddField("Street", () => WorkAddress(contact, a => a.Street), v => SetWorkAddress(contact, a => a.Street = v));
            AddField("Zip code", () => WorkAddress(contact, a => a.ZipCode), v => SetWorkAddress(contact, a => a.ZipCode = v));
            AddField("City", () => WorkAddress(contact, a => a.Locality), v => SetWorkAddress(contact, a => a.Locality = v));
            AddField("State", () => WorkAddress(contact, a => a.Region), v => SetWorkAddress(contact, a => a.Region = v), false);
            AddField("Country", () => WorkAddress(contact, a => a.Country), v => SetWorkAddress(contact, a => a.Country = v));
        }

        private void AddField(string label, Func<string> read, Action<string> write, bool required = true)
        {
            int row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var text = new TextBlock { Text = ShowRequiredFields && required ? label + " *" : label, Margin = new Thickness(2), VerticalAlignment = VerticalAlignment.Center };
            var box = new TextBox { Text = read() ?? string.Empty, Margin = new Thickness(2) };
            box.TextChanged += (s, e) =>
            {
                write(box.Text);
                MarkRequired(box, required);
            };
            MarkRequired(box, required);

            Grid.SetRow(text, row);
            Grid.SetRow(box, row);
            Grid.SetColumn(box, 1);
            grid.Children.Add(text);
            grid.Children.Add(box);
        }

        private void MarkRequired(TextBox box, bool required)
        {
            box.BorderBrush = ShowRequiredFields && required && box.Text.Length == 0 ? Brushes.Red : SystemColors.ControlDarkBrush;
        }

        private static string Phone(Contact contact, string key)
        {
            return contact.PhoneCollection.ContainsKey(key) ? contact.PhoneCollection[key].Number : null;
        }

        private static void SetPhone(Contact contact, string key, string number)
        {
            if (contact.PhoneCollection.ContainsKey(key))
                contact.PhoneCollection[key].Number = number;
            else
                contact.PhoneCollection.Add(key, new PhoneNumber(number));
        }

        private static string WorkAddress(Contact contact, Func<Address, string> read)
        {
            return contact.AddressCollection.ContainsKey(Address.Work) ? read(contact.AddressCollection[Address.Work]) : null;
        }

        private static void SetWorkAddress(Contact contact, Action<Address> write)
        {
            if (!contact.AddressCollection.ContainsKey(Address.Work))
            {
                var address = new Address();
                write(address);
                contact.AddressCollection.Add(Address.Work, address);
            }
            else
            {
                write(contact.AddressCollection[Address.Work]);
            }
        }
    }
}
