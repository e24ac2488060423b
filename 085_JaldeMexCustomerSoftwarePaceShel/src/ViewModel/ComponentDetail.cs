using System;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System.Windows;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.IdqsFoundations.Units;
using SEStandardPriceMode = JaldeMex.CustomerSoftware.IdqsFoundations.Pricing.PriceMode;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ViewModel
{
    /// <summary>
    /// Describes one component row of the sheet. The three Show flags and the price mode are the
    /// only properties that raise change notification; the other setters give no notice to a bound
    /// view.
    /// </summary>
    public class ComponentDetail : ViewModelBase
    {
        private const string NoPictureUriPath = "pack://application:,,,/JaldeMex.ShellBusinessToolkit;component/ProductSheet/Resources/Images/NoPic.jpg";

        private string reference = string.Empty;
        private Price price;
        private int index;
        private string brand;
        private int quantity = 1;
        /// <summary>
        /// Every component starts with the placeholder picture until a real one is set.
        /// </summary>
        private Uri picture = new Uri(NoPictureUriPath);
        private string batchQuantity = string.Empty;
        private string deliveryTime = string.Empty;
        private int? deliveryTimeValue = null;
        private bool showQuantity;
        private bool showLogisticData;
        private bool showComponentPicture;
        private SEStandardPriceMode priceMode;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public string Brand
        {
            get { return brand; }
            set { brand = value; }
        }

        public string Reference
        {
            get { return reference; }
            set { reference = value; }
        }

        public Price Price
        {
            get { return price; }
            set { price = value; }
        }

        public Currency Currency { get; set; }

        public bool ShowQuantity
        {
            get { return showQuantity; }
            // Setting the flag on a node pushes it down to every descendant, because each child's
            // setter repeats the loop. Children added later keep their own value.
            set 
            {
                // Setting the same value again does nothing, so there is no repeated notification
                // and no walk of the tree.
                if (showQuantity != value)
                {
                    showQuantity = value;
                    OnPropertyChanged("ShowQuantity");

                    foreach (var child in Children)
                    {
                        child.ShowQuantity = showQuantity;
                    }
                }
            }
        }
        public bool ShowLogisticData
        {
            get { return showLogisticData; }
            set 
            {
                if (showLogisticData != value)
                {
                    showLogisticData = value;
                    OnPropertyChanged("ShowLogisticData");

                    foreach (var child in Children)
                    {
                        child.ShowLogisticData = showLogisticData;
                    }
                }
            }
        }
        public bool ShowComponentPicture
        {
            get { return showComponentPicture; }
            set 
            {
                if (showComponentPicture != value)
                {
                    showComponentPicture = value;
                    OnPropertyChanged("ShowComponentPicture");

                    foreach (var child in Children)
                    {
                        child.ShowComponentPicture = showComponentPicture;
                    }
                }
            }
        }
        public SEStandardPriceMode PriceMode
        {
            get { return priceMode; }
            set 
            {
                if (priceMode != value)
                {
                    priceMode = value;
                    OnPropertyChanged("PriceMode");
                }
            }
        }

        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public string QuantityString
        {
            // Renders as a prefix, for example quantity 3 gives "3 x ".
            get { return this.quantity + " x "; }
        }

        /// <summary>
        /// Total for this row only; children's prices are not included. The value is computed on
        /// each read, and no change is announced when Quantity or Price changes.
        /// </summary>
        public string TotalPrice
        {
            get
            {
                if (price != null)
                {
                    // The unit price is read in Currency and then multiplied, so a unit price of
                    // 12.5 with quantity 4 gives 50.
                    var priceValue = price.GetValue(Currency) * quantity;
                    // The total carries the Currency property used for the lookup as its currency.
                    var totalQuantity = new Price(priceValue, Currency ?? ((Quantity)price).Unit as Currency);
                    return totalQuantity.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public Uri Picture
        {
            get { return picture; }
            set { picture = value; }
        }

        public string BatchQuantity
        {
            get { return batchQuantity; }
            set { batchQuantity = value; }
        }

        public string DeliveryTime
        {
            get { return deliveryTime; }
            set { deliveryTime = value; }
        }

        public int? DeliveryTimeValue
        {
            get { return deliveryTimeValue; }
            set { deliveryTimeValue = value; }
        }

        public ObservableCollection<ComponentDetail> Children { get; private set; }

        public ComponentDetail()
        {
            Children = new ObservableCollection<ComponentDetail>();
        }
    }
}
