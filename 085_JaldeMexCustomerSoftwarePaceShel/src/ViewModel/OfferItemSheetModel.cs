/*
 * Builds the data behind a product sheet, starting from an offer item, a part or a product, and
 * exposes it for binding: characteristic groups, external links, a component list, prices and
 * delivery texts. The offer-item constructor gets services from the execution context and resolves
 * the item's content to a Part or a Product. PopulateFromPart or PopulateFromProduct then clears
 * the bound collections and refills them, and PopulatePrice derives the totals. Later events from
 * the execution context or the pricing context rerun the same populate method. Display switches
 * and price settings are copied onto every ComponentDetail held in the composition list. The
 * Composition getter builds a fresh, optionally compacted and sorted collection on each read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;

using JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.CustomerSoftware.IdqsFoundations.Context;
using JaldeMex.CustomerSoftware.IdqsFoundations.CSProduct;
using JaldeMex.CustomerSoftware.IdqsFoundations.ProductAccessServices;
using JaldeMex.CustomerSoftware.IdqsFoundations.ProductData;
using JaldeMex.CustomerSoftware.IdqsFoundations.Pricing;
using JaldeMex.CustomerSoftware.IdqsFoundations.Units;
using JaldeMex.CustomerSoftware.IdqsFoundations.ExternalResourceManager;
using JaldeMex.CustomerSoftware.IdqsFoundations.ExtensibleBOM;
using JaldeMex.CustomerSoftware.IdqsFoundations.Configuration;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ViewModel
{
   /// <summary>
   /// View model of a Product sheet
   /// </summary>
   public class OfferItemSheetModel : ViewModelBase, IProductSheetViewModel
   {
      /// <summary>
      /// Current context
      /// </summary>
      private IExecutionContext context;

      /// <summary>
      /// Product offer services
      /// </summary>
      private IProductOfferServices offerServices;

      /// <summary>
      /// Pricing context
      /// </summary>
      private IPricingContext<DefaultBomItemIdentifier> pricingContext;

      /// <summary>
      /// Component order
      /// </summary>
      private DisplayOrder componentOrder;

      /// <summary>
      /// Compact composition indicator
      /// </summary>
      private bool showCompact;

      /// <summary>
      /// Default name of characteristic group for old Characteristics
      /// </summary>
      public const string DefaultCharacteristicGroupId = "DEFAULT";

      /// <summary>
      /// Default picture URI
      /// </summary>
      private const string NoPictureUriPath = "pack://application:,,,/JaldeMex.ShellToolkit;component/Images/NoPic.jpg";

      /// <summary>
      /// Total price
      /// </summary>
      private Price totalPrice;

      /// <summary>
      /// Total price
      /// </summary>
      private Price totalNetPrice;

      /// <summary>
      /// Price mode 
      /// </summary>
      private PriceMode priceMode;

      /// <summary>
      /// Delivery time available
      /// </summary>
      private int deliveryTimeAvailable;

      /// <summary>
      /// Delivery time on demand
      /// </summary>
      private int deliveryTimeOnDemand;

      /// <summary>
      /// Show logistic data
      /// </summary>
      private bool showLogisticData;

      /// <summary>
      /// Batch quantity
      /// </summary>
      private string batchQuantity;

      /// <summary>
      /// Delivery Time
      /// </summary>
      private string deliveryTime;

      /// <summary>
      /// Current part
      /// </summary>
      private Part part;

      /// <summary>
      /// Current product
      /// </summary>
      private Product product;

      /// <summary>
      /// Current offer item
      /// </summary>
      private readonly IOfferItem item;

      /// <summary>
      /// Child items
      /// </summary>
      private readonly ObservableCollection<IProductSheetViewModel> children;

      /// <summary>
      /// External Links
      /// </summary>
      private readonly ObservableCollection<ExternalLinkGroupViewModel> links;

      /// <summary>
      /// Characteristics groups
      /// </summary>
      private readonly ObservableCollection<CharacteristicGroupViewModel> groups;

      /// <summary>
      /// Composition
      /// </summary>
      private readonly List<ComponentDetail> composition;

      /// <summary>
      /// Current name of the product
      /// </summary>
      private string name;

      /// <summary>
      /// Reference for the product
      /// </summary>
      private string reference;

      /// <summary>
      /// Picture path
      /// </summary>
      private Uri picture;

      /// <summary>
      /// Show component quantity
      /// </summary>
      private bool showQuantity;

      /// <summary>
      /// Show component picture
      /// </summary>
      private bool showComponentPicture;

      /// <summary>
      /// The brand of the displayed part.
      /// </summary>
      public string Brand
      {
         // Set from the part id by PopulateFromPart and Populate; product sheets leave it unset.
         get; set;
      }

      /// <summary>
      /// Gets or sets the revision of the part to display
      /// </summary>
      public int Revision
      {
         // Copied from the part id during population, so it shows the revision that was actually
         // found, which may be the retried one.
         get;
         set;
      }

      /// <summary>
      /// Indicates whether all characteristics and groups have been resolved and are therefore ready to fill the sheet.
      /// </summary>
      public bool IsComplete
      {
         // Set to true at the end of a populate pass and to false when a
         // ConfiguredCharacteristicException stops one. In the failing case the collections keep
         // whatever was added before the throw.
         get; set;
      }

      /// <summary>
      /// Child items
      /// </summary>
      public ObservableCollection<IProductSheetViewModel> Children
      {
         get
         {
            // Returns the same instance on every read, so bindings see later changes through
            // collection events.
            return this.children;
         }
      }

      /// <summary>
      /// Gets the catalog description of the Part.
      /// </summary>
      public string Description
      {
         get
         {
            // A sheet built from a part or a product has no offer item, so no description.
            return item == null ? null : item.LongName[System.Globalization.CultureInfo.CurrentUICulture];
         }
      }

      /// <summary>
      /// Characteristic groups
      /// </summary>
      public ObservableCollection<CharacteristicGroupViewModel> Groups
      {
         get
         {
            // The same instance is cleared and refilled in place on each populate pass, so views
            // follow it through collection events instead of property notifications.
            return this.groups;
         }
      }

      /// <summary>
      /// Composition of the offer
      /// </summary>
      public ObservableCollection<ComponentDetail> Composition
      {
         get
         {

            // Without compaction, the field list itself is sorted in place, so the native order
            // sorts it back by index.
            List<ComponentDetail> details = this.composition;
            // Compact returns new ComponentDetail copies with quantities summed per reference. For
            // example, A×1, B×1, A×2 becomes A×3 (Index 0) and B×1 (Index 1).
            if (showCompact)
            {
               details = Compact(this.composition);
            }

            // The sort works on whichever list was chosen above, so in non-compact mode it
            // reorders the field list itself.
            if (this.componentOrder == DisplayOrder.Alphabetic)
            {
               details.Sort(ComponentDetailComparer.Alphabetic);
            }
            else
            {
               details.Sort(ComponentDetailComparer.Native);
            }

            // A new collection is built on every read. That is why the ComponentOrder and
            // ShowCompact setters raise a "Composition" notification: bindings must call this
            // getter again to see the new order.
            return new ObservableCollection<ComponentDetail>(details);
         }
      }

      /// <summary>
      /// External links
      /// </summary>
      public ObservableCollection<ExternalLinkGroupViewModel> Links
      {
         get
         {
            return this.links;
         }
      }

      /// <summary>
      /// Product name
      /// </summary>
      public string Name
      {
         get
         {
            return this.name;
         }

         set
         {
            // Skips the notification when the value is unchanged.
            if (this.name != value)
            {
               this.name = value;
               OnPropertyChanged("Name");
            }
         }
      }

      /// <summary>
      /// Picture path
      /// </summary>
      public Uri Picture
      {
         get
         {
            return this.picture;
         }

         set
         {
            // The comparison uses the incoming value, before a null value is swapped for the
            // fallback image.
            if (this.picture != value)
            {
               this.picture = value;
               if (this.picture == null)
               {
                  // After any set, a null value reads as the bundled fallback image.
                  this.picture = new Uri(NoPictureUriPath);
               }

               OnPropertyChanged("Picture");
            }
         }
      }

      /// <summary>
      /// Reference
      /// </summary>
      public string Reference
      {
         get
         {
            return this.reference;
         }

         set
         {
            if (this.reference != value)
            {
               this.reference = value;
               OnPropertyChanged("Reference");
            }
         }
      }

      /// <summary>
      /// Copyright
      /// </summary>
      public string Copyright
      {
         get
         {
            return String.Format(CultureInfo.CurrentUICulture, ProductSheetResource.lblCopyright, DateTime.Now.Year);
         }
      }

      /// <summary>
      /// Gets or sets the component order
      /// </summary>
      public DisplayOrder ComponentOrder
      {
         get
         {
            return this.componentOrder;
         }

         set
         {
            if (this.componentOrder != value)
            {
               // Only the stored mode changes here; the Composition getter applies the sort when
               // it is read again.
               this.componentOrder = value;
               OnPropertyChanged("ComponentOrder");
               // Prompts bound views to read Composition again, so the list is re-sorted in the
               // new order.
               OnPropertyChanged("Composition");
            }
         }
      }

      /// <summary>
      /// Gets or sets the compact composition indicator
      /// </summary>
      public bool ShowCompact
      {
         get
         {
            return this.showCompact;
         }

         set
         {
            if (this.showCompact != value)
            {
               // Compaction is applied lazily by the Composition getter, so only the flag and the
               // notifications are needed here.
               this.showCompact = value;
               OnPropertyChanged("ShowCompact");
               OnPropertyChanged("Composition");
            }
         }
      }

      /// <summary>
      /// Gets or sets the show component quantity indicator
      /// </summary>
      public bool ShowQuantity
      {
         get
         {
            return this.showQuantity;
         }

         set
         {
            if (this.showQuantity != value)
            {
               this.showQuantity = value;
               OnPropertyChanged("ShowQuantity");
               // The flag is copied onto every item in the field list so that each row renders
               // with it. Items created later take the current flag from RetrieveComponents.
               foreach (ComponentDetail detail in this.composition)
               {
                  detail.ShowQuantity = showQuantity;
               }
            }
         }
      }

      /// <summary>
      /// Gets or sets the price mode (before tax or after tax)
      /// </summary>
      public PriceMode PriceMode
      {
         get
         {
            return this.priceMode;
         }

         set
         {
            if (this.priceMode != value)
            {
               // The field is assigned before PopulatePrice runs because PopulatePrice and the
               // price lookups read PriceMode to choose before-tax or after-tax costs.
               this.priceMode = value;
               PopulatePrice();
               OnPropertyChanged("PriceMode");
               // An empty property name tells WPF-style bindings that every property changed. This
               // refreshes TotalPrice, TotalNetPrice and DeliveryTime, which have no notification
               // of their own.
               OnPropertyChanged("");
               foreach (ComponentDetail detail in this.composition)
               {
                  // The items receive the new mode after their prices have been recomputed by
                  // PopulatePrice.
                  detail.PriceMode = this.priceMode;
               }
            }
         }
      }

      /// <summary>
      /// Gets the total price
      /// </summary>
      public string TotalPrice
      {
         get
         {
            // A null total becomes an empty string. This happens, for example, when no component
            // is priced in the offer currency or no pricing context exists.
            if (this.totalPrice == null)
            {
               return String.Empty;
            }
            else
            {
               return this.totalPrice.ToString();
            }
         }
      }

      /// <summary>
      /// Gets the total net price
      /// </summary>
      public string TotalNetPrice
      {
         get
         {
            // Filled only for part sheets in after-tax mode; for product sheets it always equals
            // the summed total.
            if (this.totalNetPrice == null)
            {
               return String.Empty;
            }
            else
            {
               return this.totalNetPrice.ToString();
            }
         }
      }

      /// <summary>
      /// Gets or sets the delivery time available value
      /// </summary>
      public int DeliveryTimeAvailable
      {
         get
         {
            return this.deliveryTimeAvailable;
         }

         set
         {
            if (this.deliveryTimeAvailable != value)
            {
               // GetDeliveryTimeString compares against this threshold, so PopulatePrice runs
               // again to rebuild the sheet's delivery text.
               this.deliveryTimeAvailable = value;
               PopulatePrice();
               OnPropertyChanged("DeliveryTimeAvailable");
            }
         }
      }

      /// <summary>
      /// Gets or sets the delivery time on demand available value
      /// </summary>
      public int DeliveryTimeOnDemand
      {
         get
         {
            return this.deliveryTimeOnDemand;
         }

         set
         {
            if (this.deliveryTimeOnDemand != value)
            {
               // This upper threshold is also read by GetDeliveryTimeString, so the delivery text
               // is rebuilt with the new value.
               this.deliveryTimeOnDemand = value;
               PopulatePrice();
               OnPropertyChanged("DeliveryTimeOnDemand");
            }
         }
      }

      /// <summary>
      /// Gets or sets the show logistic data indicator
      /// </summary>
      public bool ShowLogisticData
      {
         get
         {
            return this.showLogisticData;
         }

         set
         {
            if (this.showLogisticData != value)
            {
               // The flag is copied onto each item so that the per-component logistic columns
               // follow the sheet setting.
               this.showLogisticData = value;
               OnPropertyChanged("ShowLogisticData");
               foreach (ComponentDetail detail in this.composition)
               {
                  detail.ShowLogisticData = this.showLogisticData;
               }
            }
         }
      }

      /// <summary>
      /// Gets or sets the show component picture indicator
      /// </summary>
      public bool ShowComponentPicture
      {
         get
         {
            return this.showComponentPicture;
         }

         set
         {
            if (this.showComponentPicture != value)
            {
               this.showComponentPicture = value;
               OnPropertyChanged("ShowComponentPicture");
               foreach (ComponentDetail detail in this.composition)
               {
                  detail.ShowComponentPicture = this.showComponentPicture;
               }
            }
         }
      }

      /// <summary>
      /// Gets the delivery time
      /// </summary>
      public string DeliveryTime
      {
         get
         {
            // Plain text built by PopulatePrice, either from the part's own delivery time or from
            // the worst delivery time among the components.
            return this.deliveryTime;
         }
      }

      /// <summary>
      /// Gets the batch quantity
      /// </summary>
      public string BatchQuantity
      {
         get
         {
            // Set only for part sheets; a product sheet keeps whatever value was last stored.
            return this.batchQuantity;
         }
      }

      /// <summary>
      /// Gets or sets the context.
      /// </summary>
      public JaldeMex.CustomerSoftware.IdqsFoundations.Context.IExecutionContext Context
      {
         get
         {
            return this.context;
         }

         set
         {
            // Handlers are detached from the outgoing context first, choosing the one that matches
            // the current kind of sheet (part or product).
            if (context != value)
            {
               if (part != null)
               {
                  context.Changed -= new EventHandler<EventArgs>(contextPart_Changed);
               }

               if (product != null)
               {
                  context.Changed -= new EventHandler<EventArgs>(contextProduct_Changed);
               }

               if (pricingContext != null)
               {
                  pricingContext.PricingSettingsChanged -= new EventHandler<PricingSettingsChangedEventArgs<DefaultBomItemIdentifier>>(pricingContext_PricingSettingsChanged);
               }

               this.context = value;
               if (this.context == null)
               {
                  // A null assignment is replaced by a private context, so the rest of the class
                  // can call the context without null checks.
                  this.context = new ExecutionContext("ProductSheet", null);
               }

               // The pricing context is looked up again from the new context, so later lookups and
               // the handler attached below use the new context's pricing source.
               this.pricingContext = context.GetService(typeof(JaldeMex.CustomerSoftware.IdqsFoundations.Pricing.IPricingContext<DefaultBomItemIdentifier>)) as JaldeMex.CustomerSoftware.IdqsFoundations.Pricing.IPricingContext<DefaultBomItemIdentifier>;

               if (part != null)
               {
                  // The sheet is rebuilt at once against the new context, and only then is the
                  // change handler attached.
                  PopulateFromPart();
                  context.Changed += new EventHandler<EventArgs>(contextPart_Changed);
               }

               if (product != null)
               {
                  PopulateFromProduct();
                  context.Changed += new EventHandler<EventArgs>(contextProduct_Changed);
               }

               if (pricingContext != null)
               {
                  pricingContext.PricingSettingsChanged += new EventHandler<PricingSettingsChangedEventArgs<DefaultBomItemIdentifier>>(pricingContext_PricingSettingsChanged);
               }
            }
         }
      }

      /// <summary>
      /// CTOR
      /// </summary>
      /// <param name="item">The offer item</param>
      /// <param name="context">Context</param>
      public OfferItemSheetModel(IOfferItem item, IExecutionContext context)
      {
         // Only the offer item is required; a null context is accepted and replaced below.
         if (item == null)
         {
            throw new ArgumentNullException("item");
         }

         this.children = new ObservableCollection<IProductSheetViewModel>();
         this.links = new ObservableCollection<ExternalLinkGroupViewModel>();
         this.groups = new ObservableCollection<CharacteristicGroupViewModel>();
         this.composition = new List<ComponentDetail>();

         this.item = item;
         // The field is written directly, so no change notification is raised during construction.
         name = this.item.Name[System.Globalization.CultureInfo.CurrentUICulture];
         Reference = item.Reference;

         // Local pictures are turned into a file URI from the full path and remote ones use their
         // own URI. A picture object that exists but is not available leaves picture null; only a
         // missing picture object gets the fallback image.
         if (item.Picture != null)
         {
            if (item.Picture.IsAvailable)
            {
               if (item.Picture.IsLocal)
               {
                  picture = new Uri(item.Picture.GetFile().FullName);
               }
               else
               {
                  picture = item.Picture.GetUri();
               }
            }
         }
         else
         {
            picture = new Uri(NoPictureUriPath);
         }

         // A missing context is replaced by a private one so that service lookups below always
         // have a target.
         this.context = context == null ? new ExecutionContext("ProductSheet", null) : context;
         // Only this constructor resolves offer services up front. The other constructors leave
         // the field empty until GetPrice on a component list fetches it.
         offerServices = this.context.GetService(typeof(IProductOfferServices)) as IProductOfferServices;

         pricingContext = this.context.GetService(typeof(IPricingContext<DefaultBomItemIdentifier>)) as IPricingContext<DefaultBomItemIdentifier>;
         if (pricingContext != null)
         {
            // Price setting changes rerun the populate method that matches the sheet kind.
            pricingContext.PricingSettingsChanged += new EventHandler<PricingSettingsChangedEventArgs<DefaultBomItemIdentifier>>(pricingContext_PricingSettingsChanged);
         }

         // The content type decides the kind of sheet: a PartId leads to a part sheet and a
         // ProductSeed to a product sheet. With no offer services, neither branch runs and the
         // sheet keeps only its name, reference and picture.
         if (item.Content is PartId && offerServices != null)
         {
            var partId = (PartId)item.Content;
            var part = offerServices.GetPart(partId);

            // Retry with official revision
            if (part == null)
            {
               // The retry asks for revision 1 when the item named revision 0, and for revision 0
               // when it named any other revision. For example, revision 3 is retried as revision
               // 0.
               part = offerServices.GetPart(new PartId(partId.Brand, partId.Code, partId.Revision == 0 ? 1 : 0));
            }

            if (part != null)
            {
               // A part that is still not found after the retry leaves the sheet without groups,
               // links or prices.
               InitializePartSheetViewModel(part);
            }
         }

         if (item.Content is ProductSeed && offerServices != null)
         {
            // The product is fetched by the offer item's reference, not by the seed object.
            var rep = offerServices.GetProduct(item.Reference);
            if (rep != null)
            {
               InitializeProductSheetViewModel(rep);
            }
         }
      }

      /// <summary>
      /// CTOR
      /// </summary>
      /// <param name="part">Current part</param>
      /// <param name="context">Current context</param>
      [Obsolete("Please use the generic constructor or set the Picture and Name explicitely", false)]
      public OfferItemSheetModel(Part part, IExecutionContext context)
      {
         if (part == null)
         {
            throw new ArgumentNullException("part");
         }

         this.children = new ObservableCollection<IProductSheetViewModel>();
         this.links = new ObservableCollection<ExternalLinkGroupViewModel>();
         this.groups = new ObservableCollection<CharacteristicGroupViewModel>();
         this.composition = new List<ComponentDetail>();
         // This constructor has no picture source, so the fallback image is set here, and the name
         // stays unset.
         picture = new Uri(NoPictureUriPath);

         this.part = part;

         this.context = context == null ? new ExecutionContext("ProductSheet", null) : context;
         pricingContext = this.context.GetService(typeof(IPricingContext<DefaultBomItemIdentifier>)) as IPricingContext<DefaultBomItemIdentifier>;
         if (pricingContext != null)
         {
            pricingContext.PricingSettingsChanged += new EventHandler<PricingSettingsChangedEventArgs<DefaultBomItemIdentifier>>(pricingContext_PricingSettingsChanged);
         }

         // Populating before subscribing means the first context change rebuilds a sheet that is
         // already filled.
         PopulateFromPart();
         this.context.Changed += new EventHandler<EventArgs>(contextPart_Changed);
      }

      /// <summary>
      /// Initialize part sheet view model
      /// </summary>
      /// <param name="part">part</param>
      private void InitializePartSheetViewModel(Part part)
      {
         if (part == null)
         {
            throw new ArgumentNullException("part");
         }

         // The field must be set before PopulateFromPart because that method reads it instead of
         // taking a parameter.
         this.part = part;
         PopulateFromPart();
         // Each call adds another handler; the offer-item constructor calls this at most once.
         context.Changed += new EventHandler<EventArgs>(contextPart_Changed);
      }

      /// <summary>
      /// Pricing context changed
      /// </summary>
      /// <param name="sender">Sender</param>
      /// <param name="e">Args</param>
      private void pricingContext_PricingSettingsChanged(object sender, PricingSettingsChangedEventArgs<DefaultBomItemIdentifier> e)
      {
         // Both checks are made because the handler is shared by part sheets and product sheets.
         if (part != null)
         {
            PopulateFromPart();
         }

         if (product != null)
         {
            PopulateFromProduct();
         }
      }

      /// <summary>
      /// CTOR
      /// </summary>
      /// <param name="product">Current product</param>
      /// <param name="context">Current context</param>
      [Obsolete("Please use the generic constructor or set the Picture and Name explicitely", false)]
      public OfferItemSheetModel(Product product, IExecutionContext context)
      {
         if (product == null)
         {
            throw new ArgumentNullException("product");
         }

         this.children = new ObservableCollection<IProductSheetViewModel>();
         this.links = new ObservableCollection<ExternalLinkGroupViewModel>();
         this.groups = new ObservableCollection<CharacteristicGroupViewModel>();
         this.composition = new List<ComponentDetail>();
         picture = new Uri(NoPictureUriPath);

         this.context = context == null ? new ExecutionContext("ProductSheet", null) : context;

         // The product is stored before population, which reads it from the field.
         this.product = product;

         pricingContext = this.context.GetService(typeof(IPricingContext<DefaultBomItemIdentifier>)) as IPricingContext<DefaultBomItemIdentifier>;
         if (pricingContext != null)
         {
            pricingContext.PricingSettingsChanged += new EventHandler<PricingSettingsChangedEventArgs<DefaultBomItemIdentifier>>(pricingContext_PricingSettingsChanged);
         }

         // The name and picture are not derived from the product here; only groups, components and
         // prices are.
         PopulateFromProduct();
         this.context.Changed += new EventHandler<EventArgs>(contextProduct_Changed);
      }

      /// <summary>
      /// Initialize product sheet view model
      /// </summary>
      /// <param name="product">product</param>
      private void InitializeProductSheetViewModel(Product product)
      {
         if (product == null)
         {
            throw new ArgumentNullException("product");
         }

         this.product = product;
         PopulateFromProduct();
         // Keeps the sheet in step with context changes by rerunning PopulateFromProduct.
         context.Changed += new EventHandler<EventArgs>(contextProduct_Changed);
      }

      /// <summary>
      /// Populate with part
      /// </summary>
      private void PopulateFromPart()
      {
         // Clearing first keeps a repopulation after a context or pricing change from adding
         // duplicates to the bound collections.
         groups.Clear();
         links.Clear();
         composition.Clear();

         try
         {
            Brand = part.Id.Brand;
            Revision = part.Id.Revision;
            // This overwrites the reference taken from the offer item with the part's own code.
            Reference = part.Id.Code;

            foreach (CharacteristicGroupViewModel group in RetrieveGroups(part))
            {
               groups.Add(group);
            }

            // RetrieveLinks returns no links when offer services are missing or the ping check
            // fails.
            foreach (ExternalLinkGroupViewModel link in RetrieveLinks(part.Id))
            {
               links.Add(link);
            }

            // Runs after groups and links, so a characteristic exception thrown earlier skips the
            // price update.
            PopulatePrice();

            IsComplete = true;
         }
         catch (ConfiguredCharacteristicException)
         {
            IsComplete = false;
         }
      }

      /// <summary>
      /// Context part changed
      /// </summary>
      /// <param name="sender">Sender</param>
      /// <param name="e">Arguments</param>
      private void contextPart_Changed(object sender, EventArgs e)
      {
         PopulateFromPart();
      }

      /// <summary>
      /// Context product changed
      /// </summary>
      /// <param name="sender">Sender</param>
      /// <param name="e">Arguments</param>
      private void contextProduct_Changed(object sender, EventArgs e)
      {
         PopulateFromProduct();
      }

      /// <summary>
      /// Populate with product
      /// </summary>
      private void PopulateFromProduct()
      {
         groups.Clear();
         links.Clear();
         composition.Clear();

         try
         {
            // Product sheets take their reference from the product seed's item id.
            Reference = this.product.Seed.ItemId;
            foreach (CharacteristicGroupViewModel group in RetrieveGroups(product))
            {
               groups.Add(group);
            }

            // The composition must be filled before PopulatePrice, because the product total and
            // delivery time are derived from it.
            foreach (ComponentDetail component in RetrieveComponents(this.product.Content))
            {
               composition.Add(component);
            }

            // Product sheets carry no external links, so the collection stays empty after this
            // pass.
            links.Clear();
            PopulatePrice();

            IsComplete = true;
         }
         catch (ConfiguredCharacteristicException)
         {
            IsComplete = false;
         }
      }

      /// <summary>
      /// Populate price properties
      /// </summary>
      private void PopulatePrice()
      {
         // For parts, only the price that matches the current mode is recomputed. In Disabled mode
         // both stored totals keep their previous values, while batch quantity and delivery time
         // are refreshed in every mode.
         if (part != null)
         {
            if (PriceMode == PriceMode.BeforeTax)
            {
               totalPrice = GetPrice(part.Id, part.Name.Default);
            }
            else if (PriceMode == PriceMode.AfterTax)
            {
               totalNetPrice = GetNetPrice(part.Id, part.Name.Default);
            }

            batchQuantity = GetBatchQuantity(part.Id, part.Name.Default);
            // The part's raw delivery time is turned into text using the current available and
            // on-demand thresholds.
            deliveryTime = GetDeliveryTimeString(GetDeliveryTime(part.Id, part.Name.Default));
         }

         if (product != null)
         {
            if (PriceMode != PriceMode.Disabled)
            {
               // Component prices are refreshed first so that the sum uses the current mode's
               // costs.
               UpdateComponentPrices();
               totalPrice = GetPrice(composition);
               // Both totals are equal for products because each component price already holds the
               // before-tax or after-tax value chosen by the mode.
               totalNetPrice = totalPrice;
            }

            // The sheet shows the slowest component delivery time, computed even when pricing is
            // disabled.
            deliveryTime = GetTotalDeliveryTime(composition);
         }
      }

      /// <summary>
      /// Update component prices in composition
      /// </summary>
      private void UpdateComponentPrices()
      {
         foreach (ComponentDetail component in composition)
         {
            if (PriceMode == PriceMode.BeforeTax)
            {
               // Components are looked up with revision 0, and the reference is used as the name
               // part of the pricing identifier.
               component.Price = GetPrice(new PartId(component.Brand, component.Reference, 0), component.Reference);
            }

            if (PriceMode == PriceMode.AfterTax)
            {
               component.Price = GetNetPrice(new PartId(component.Brand, component.Reference, 0), component.Reference);
            }
         }

         // The total is summed here as well, so callers that only refresh component prices still
         // get a consistent total.
         totalPrice = GetPrice(composition);
         totalNetPrice = totalPrice;
      }

      /// <summary>
      /// Populate
      /// </summary>
      private void Populate()
      {
         // Combines the part and product population paths on one sheet. Unlike those paths, it
         // does not change Reference and adds no links.
         groups.Clear();
         links.Clear();
         composition.Clear();

         try
         {
            if (part != null)
            {
               Brand = part.Id.Brand;
               Revision = part.Id.Revision;

               foreach (CharacteristicGroupViewModel group in RetrieveGroups(part))
               {
                  groups.Add(group);
               }
            }

            if (product != null)
            {
               foreach (CharacteristicGroupViewModel group in RetrieveGroups(product))
               {
                  groups.Add(group);
               }

               foreach (ComponentDetail component in RetrieveComponents(this.product.Content))
               {
                  composition.Add(component);
               }

               links.Clear();
            }

            // Runs after the composition is filled, so product totals are summed from the new
            // components.
            PopulatePrice();

            IsComplete = true;
         }
         catch (ConfiguredCharacteristicException)
         {
            IsComplete = false;
         }
      }

      /// <summary>
      /// Compute total price based on component list
      /// </summary>
      /// <param name="components">Components list</param>
      /// <returns>Total price</returns>
      private Price GetPrice(List<ComponentDetail> components)
      {
         Price price = null;
         // Offer services are fetched again from the current context on each call, which also
         // fills the field for sheets built without it.
         offerServices = context.GetService(typeof(IProductOfferServices)) as IProductOfferServices;
         Currency currency = offerServices != null ? offerServices.Currency : null;

         if (currency != null)
         {
            foreach (ComponentDetail component in components)
            {
               // Only components priced in the offer currency are added. For example, with
               // currency X, 10 X ×2, 5 Y ×1 and 3 X ×1 give 23 X.
               if (component.Price != null && component.Price.Unit.Id == currency.Id)
               {
                  if (price == null)
                  {
                     // The first matching component creates the running total, so a list with no
                     // match returns null rather than zero.
                     price = new Price(component.Price.GetValue(component.Price.Unit) * component.Quantity, currency);
                  }
                  else
                  {
                     price = new Price(price.GetValue(price.Unit) + (component.Price.GetValue(component.Price.Unit) * component.Quantity), currency);
                  }
               }
            }
         }

         // Null when offer services or their currency are missing, or when no component matched.
         return price;
      }

      /// <summary>
      /// Get total delivery time
      /// Worst delivery time of availability
      /// </summary>
      /// <param name="components">Components list</param>
      /// <returns>Total delivery time</returns>
      private string GetTotalDeliveryTime(List<ComponentDetail> components)
      {
            string deliveryTimeString = string.Empty;
            int? totalDeliveryTime = null;

            foreach (ComponentDetail component in components)
            {
               if (component.DeliveryTimeValue.HasValue)
               {
                  // Keeps the largest value. For example, component times 3, none and 7 give 7;
                  // components without a value are ignored.
                  if (totalDeliveryTime == null || (component.DeliveryTimeValue > totalDeliveryTime))
                  {
                     totalDeliveryTime = component.DeliveryTimeValue;
                  }
               }
            }

            // When no component has a delivery time, the result is an empty string rather than a
            // formatted zero.
            if (totalDeliveryTime.HasValue)
            {
               deliveryTimeString = GetDeliveryTimeString(totalDeliveryTime);
            }

            return deliveryTimeString;
      }

      /// <summary>
      /// Retrieve components from a product component
      /// </summary>
      /// <param name="productComponent">The product component to read</param>
      /// <returns>A component collection with all components</returns>
      private ObservableCollection<ComponentDetail> RetrieveComponents(ProductComponent productComponent)
      {
         ObservableCollection<ComponentDetail> components = new ObservableCollection<ComponentDetail>();
         var i = 0; // Index
         // The children are copied into a list before the loop so the enumeration works on a
         // snapshot.
         foreach (ProductComponent p in productComponent.Children.Cast<ProductComponent>().ToList()) // ToList to protect enumeration
         {
            // First read parts
            PartData part = null;
            Price price = null;
            int? deliveryTime = null;
            string batchQuantity = string.Empty;
            Uri picture = new Uri(NoPictureUriPath);

            // Pricing and logistic lookups need a part code; a child without one keeps a null
            // price, no delivery time and an empty batch quantity.
            if (p.PartId.Code != null)
            {
               // In Disabled mode neither branch runs and the component price stays null.
               if (PriceMode == PriceMode.BeforeTax)
               {
                  price = GetPrice(p.PartId, p.Name.Default);
               }

               if (PriceMode == PriceMode.AfterTax)
               {
                  price = GetNetPrice(p.PartId, p.Name.Default);
               }

               deliveryTime = GetDeliveryTime(p.PartId, p.Name.Default);
               batchQuantity = GetBatchQuantity(p.PartId, p.Name.Default);
            }

            // The component picture comes from the part data. It stays the fallback image when the
            // data, the picture or its availability is missing.
            if (offerServices != null)
            {
               part = offerServices.GetPartData(p.PartId);
               if (part != null && part.Picture != null)
               {
                  if (part.Picture.IsAvailable)
                  {
                     picture = part.Picture.IsLocal
                        ? new Uri(part.Picture.GetFile().FullName)
                        : part.Picture.GetUri();
                  }
               }
            }

            // Each row copies the sheet's current display switches and price mode, so it starts in
            // step with the sheet.
            var detail = new ComponentDetail
            {
               Reference = p.PartId.Code,
               Brand = p.PartId.Brand,
               Price = price,
               Currency = offerServices == null ? null : offerServices.Currency,
               Index = i++,
               BatchQuantity = batchQuantity,
               DeliveryTime = GetDeliveryTimeString(deliveryTime),
               DeliveryTimeValue = deliveryTime,
               Picture = picture,
               ShowQuantity = ShowQuantity,
               ShowLogisticData = ShowLogisticData,
               ShowComponentPicture = ShowComponentPicture,
               PriceMode = PriceMode
            };
            components.Add(detail);
         }

         return components;
      }

      /// <summary>
      /// Retrieve the product
      /// </summary>
      /// <returns>The product</returns>
      private Product GetProduct()
      {
         Product cspro = null;
         if (offerServices != null)
         {
            // Looks the product up by the offer item's reference; returns null without offer
            // services.
            cspro = offerServices.GetProduct(item.Reference);
         }

         return cspro;
      }

      /// <summary>
      /// Retrieve the part
      /// </summary>
      /// <returns>The part</returns>
      private Part GetPart()
      {
         Part cspart = null;
         if (offerServices != null)
         {
            // Searches parts whose code exactly equals the current Reference.
            var partlist = offerServices.GetPartsByCode(this.Reference, StringOperator.Equal, QueryOptions.Include, new ProductOfferFilters());
            // Only a single match is accepted. Zero or several matches leave the result null.
            if (partlist.Total == 1)
            {
               // The list is built before the first entry is read and cast to PartData.
               partlist.BuildAll();
               var partdata = partlist[0] as PartData;

               cspart = offerServices.GetPart(partdata.Id);
            }
         }

         return cspart;
      }

      /// <summary>
      /// Get pricing from pricing context
      /// </summary>
      /// <param name="partId">Part id</param>
      /// <param name="name">Name</param>
      /// <returns>The price from pricing context</returns>
      private Price GetPrice(PartId partId, string name)
      {
         Price price = null;

         if (pricingContext != null)
         {
            // The pricing identifier is built from brand, code and name, so the part revision
            // plays no role in the lookup.
            var data = pricingContext.GetPricingData(DefaultBomItemIdentifier.Create(partId.Brand, partId.Code, name));
            if (data != null && data.BaseUnitCost != null)
            {
               // The before-tax lookup reads the base unit cost. A value that is not a Price gives
               // null.
               price = data.BaseUnitCost.Value as Price;
            }
         }

         return price;
      }

      /// <summary>
      /// Get net pricing from pricing context
      /// </summary>
      /// <param name="partId">Part id</param>
      /// <param name="name">Name</param>
      /// <returns>The net price from pricing context</returns>
      private Price GetNetPrice(PartId partId, string name)
      {
         Price price = null;

         if (pricingContext != null)
         {
            var data = pricingContext.GetPricingData(DefaultBomItemIdentifier.Create(partId.Brand, partId.Code, name));
            if (data != null && data.DiscountedUnitCost != null)
            {
               // The after-tax lookup reads the discounted unit cost instead of the base cost.
               price = data.DiscountedUnitCost.Value as Price;
            }
         }

         return price;
      }

      /// <summary>
      /// Get pricing from pricing context
      /// </summary>
      /// <param name="partId">Part id</param>
      /// <param name="name">Name</param>
      /// <returns>The batch quantity from pricing context</returns>
      private string GetBatchQuantity(PartId partId, string name)
      {
         string value = null;

         if (pricingContext != null)
         {
            var data = pricingContext.GetLogisticData(DefaultBomItemIdentifier.Create(partId.Brand, partId.Code, name));
            if (data != null)
            {
               if (data.BatchQuantity.HasValue)
               {
                  // A batch of exactly 1 uses the singular label, and any other value, such as 12,
                  // uses the plural label.
                  if (data.BatchQuantity == 1 && data.BatchQuantity.HasValue)
                  {
                     value = String.Format(CultureInfo.CurrentUICulture, ProductSheetResource.lblBatchQuantitySingle, Convert.ToString(data.BatchQuantity, CultureInfo.CurrentUICulture));
                  }
                  else
                  {
                     value = String.Format(CultureInfo.CurrentUICulture, ProductSheetResource.lblBatchQuantityMultiple, Convert.ToString(data.BatchQuantity, CultureInfo.CurrentUICulture));
                  }
               }
            }
         }

         // Null, not an empty string, when there is no pricing context, no logistic data or no
         // batch quantity.
         return value;
      }

      /// <summary>
      /// Get delivery time from pricing context
      /// </summary>
      /// <param name="partId">Part id</param>
      /// <param name="name">Name</param>
      /// <returns>The delivery time from pricing context</returns>
      private int? GetDeliveryTime(PartId partId, string name)
      {
         int? value=null;

         if (pricingContext != null)
         {
            var data = pricingContext.GetLogisticData(DefaultBomItemIdentifier.Create(partId.Brand, partId.Code, name));
            if (data != null)
            {
               if (data.DeliveryTime.HasValue)
               {
                  // Returns the raw time, which GetDeliveryTimeString later compares against the
                  // two thresholds.
                  value = data.DeliveryTime;
               }
            }
         }

         return value;
      }

      /// <summary>
      /// Build delivery time string according to delivery time
      /// </summary>
      /// <param name="deliveryTime">Delivery time value</param>
      /// <returns>Delivery time string</returns>
      private string GetDeliveryTimeString(int? deliveryTime)
      {
         string deliveryTimeString = string.Empty;

         if (deliveryTime.HasValue)
         {
            // The checks run in order. With available 2 and on-demand 20, a time of 1 reads
            // "available" before the singular branch, 5 uses the plural label and 25 reads "on
            // demand". With both thresholds left at 0, a time of 0 reads "available" and any
            // positive time reads "on demand".
            if (deliveryTime.Value <= deliveryTimeAvailable)
            {
               deliveryTimeString = ProductSheetResource.lblDeliveryTimeAvailable;
            }
            else if (deliveryTime.Value >= deliveryTimeOnDemand)
            {
               deliveryTimeString = ProductSheetResource.lblDeliveryTimeOnDemand;
            }
            else if (deliveryTime.Value == 1)
            {
               deliveryTimeString = String.Format(CultureInfo.CurrentUICulture, ProductSheetResource.lblDeliveryTimeSingle, Convert.ToString(deliveryTime, CultureInfo.CurrentUICulture));
            }
            else
            {
               deliveryTimeString = String.Format(CultureInfo.CurrentUICulture, ProductSheetResource.lblDeliveryTimeMultiple, Convert.ToString(deliveryTime, CultureInfo.CurrentUICulture));
            }
         }

         // A missing delivery time gives an empty string.
         return deliveryTimeString;
      }

      /// <summary>
      /// Retrieve external links
      /// </summary>
      /// <param name="partId">The part id</param>
      /// <returns>The external link collections of the part</returns>
      private IEnumerable<ExternalLinkGroupViewModel> RetrieveLinks(PartId partId)
      {
         ObservableCollection<ExternalLinkGroupViewModel> groups = new ObservableCollection<ExternalLinkGroupViewModel>();

         // Links are only built when offer services exist and the server in the resources answers
         // a ping.
         if (offerServices != null && CheckInternetConnection())
         {
            // Every hierarchy is loaded so that the part can be searched in each one.
            System.Collections.Generic.IList<Hierarchy> hierarchyCodes = offerServices.GetAllHierarchyCodes().Cast<string>().Select(hierarchyCode => offerServices.GetHierarchy(hierarchyCode)).ToList();

            var OPSLinks = new ExternalLinkGroupViewModel(JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Resources.ProductSheetResource.OPSLinks);
            foreach (Hierarchy hierarchy in hierarchyCodes)
            {
               // Only the first node that holds the part is used to build that hierarchy's link.
               IList<HierarchyNode> nodes = hierarchy.GetNodesFromPart((PartId)partId);
               if (nodes.Count > 0)
               {
                  OPSLinks.Details.Add(new ExternalLinkViewModel
                  {
                     Name = ProductSheetResource.OPSLinkDetail,
                     Description = "TODO",
                     LinkUrl = new Uri(String.Format(CultureInfo.InvariantCulture, ProductSheetResource.OPSReferenceLink, hierarchy.Code, nodes[0].Code, partId.Code)),
                     DisplayedUrl = new Uri(String.Format(CultureInfo.CurrentUICulture, ProductSheetResource.OPSReferenceLink, hierarchy.Code, nodes[0].Code, partId.Code))
                  });
               }
            }

            // An empty group is not added, so a part found in no hierarchy shows no link section.
            if (OPSLinks.Details.Count > 0)
            {
               groups.Add(OPSLinks);
            }
         }

         return groups;
      }

      /// <summary>Retrieves the characteristic groups of a part/product.</summary>
      /// <param name="part">The part.</param>
      /// <returns>The list of groups.</returns>
      private static IEnumerable<CharacteristicGroupViewModel> RetrieveGroups(Part part)
      {
         ObservableCollection<CharacteristicGroupViewModel> groups = new ObservableCollection<CharacteristicGroupViewModel>();

         if (part != null)
         {
            bool hasCharac;
            {
               List<string> alreadyDisplayedCstics = new List<string>();
               // A group is kept only if it is visible and has at least one characteristic not
               // shown by an earlier group. For example, G1{a,b}, G2{b} and G3{b,c} keep G1 and
               // G3.
               foreach (CharacteristicGroup group in part.CharacteristicGroups)
               {
                  if (group.Visible && group.Characteristics.Count > 0)
                  {
                     hasCharac = group.Characteristics.Any(e => !alreadyDisplayedCstics.Contains(e.Identifier));
                     if (hasCharac)
                     {
                        // The identifiers already shown are passed to the group view model before
                        // this group's own identifiers are merged in.
                        groups.Add(new CharacteristicGroupViewModel(group, alreadyDisplayedCstics));
                        // Union drops duplicates, so each identifier appears once in the running
                        // list.
                        alreadyDisplayedCstics = alreadyDisplayedCstics.Union(group.Characteristics.Select(e => e.Identifier)).ToList();
                     }
                  }
               }
            }

            // When exactly one group remains and the first source group has the default id, the
            // heading is blanked so the sheet shows no group title.
            if (groups.Count == 1 && part.CharacteristicGroups[0].Id == DefaultCharacteristicGroupId)
            {
               groups[0].Name = string.Empty;
            }
         }

         return groups;
      }

      /// <summary>Retrieves the characteristic groups of a part/product.</summary>
      /// <param name="product">The product.</param>
      /// <returns>The list of groups.</returns>
      private static IEnumerable<CharacteristicGroupViewModel> RetrieveGroups(Product product)
      {
         var groups = new ObservableCollection<CharacteristicGroupViewModel>();

         List<string> alreadyDisplayedCstics = new List<string>();

         // A product with characteristics but no groups gets one synthesized, visible default
         // group holding all of them, shown without a heading.
         if (product.Content.Characteristics.Count > 0 && product.Content.CharacteristicGroups.Count == 0)
         {
            // Special case : No charac group, create a default one
            // If nothing else specified, the name of the group will be set no empty
            var group = new CharacteristicGroup(new NeutralObject<string>(ProductSheetResource.defaultGroupName), new List<ConfigurableCharacteristic>(), true, DefaultCharacteristicGroupId, true);
            var groupModel = new CharacteristicGroupViewModel(group, alreadyDisplayedCstics)
            {
               Name = string.Empty
            };

            foreach (ConfiguredCharacteristic cstic in product.Content.Characteristics)
            {
               // The characteristics are added directly, so no deduplication is applied in this
               // case.
               groupModel.Characteristics.Add(new CharacteristicViewModel(cstic));
            }

            groups.Add(groupModel);
         }
         else
         {
            // Otherwise the same visibility and deduplication rules as for parts apply.
            foreach (CharacteristicGroup group in product.Content.CharacteristicGroups)
            {
               if (group.Visible && group.Characteristics.Count > 0)
               {
                  bool hasCharac = group.Characteristics.Any(e => !alreadyDisplayedCstics.Contains(e.Identifier));
                  if (hasCharac)
                  {
                     groups.Add(new CharacteristicGroupViewModel(group, alreadyDisplayedCstics));
                     alreadyDisplayedCstics = alreadyDisplayedCstics.Union(group.Characteristics.Select(e => e.Identifier)).ToList();
                  }
               }
            }

            // As for parts, a single remaining group loses its heading when the first source group
            // has the default id.
            if (groups.Count == 1 && product.Content.CharacteristicGroups[0].Id == DefaultCharacteristicGroupId)
            {
               groups[0].Name = string.Empty;
            }
         }

         return groups;
      }

      /// <summary>
      /// To check Internet connection
      /// </summary>
      /// <returns>True if ping is successful</returns>
      private static bool CheckInternetConnection()
      {
         Ping pingSender = new Ping();
         PingOptions options = new PingOptions();
         // The ping is sent without fragmentation and with a fixed payload.
         options.DontFragment = true;

         // Create a buffer of 32 bytes of data to be transmitted.
         byte[] buffer = Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
         // The reply wait is 300 milliseconds, so a slow server counts as unreachable.
         int timeout = 300;

         try
         {
            PingReply reply = pingSender.Send(JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Resources.ProductSheetResource.OPSServer, timeout, buffer, options);
            if (reply != null)
            {
               // Only a reply with a Success status counts as connected; a null reply falls
               // through to false.
               return reply.Status == IPStatus.Success;
            }
         }
         catch (PingException)
         {
            // Ping failures such as name resolution errors are reported as no connection instead
            // of being thrown.
            return false;
         }

         return false;
      }

      /// <summary>
      /// Compact the composition regroup multiple instances of single part.
      /// </summary>
      /// <param name="composition">The composition to compact</param>
      /// <returns>The compacted list</returns>
      private static List<ComponentDetail> Compact(IEnumerable<ComponentDetail> composition)
      {
         // Maps each reference, ignoring case, to the position of its row in the compacted list.
         // For example, "ab" and "AB" share one row.
         IDictionary<string, int> references = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
         List<ComponentDetail> compactedList = new List<ComponentDetail>();

         foreach (ComponentDetail component in composition)
         {
            // A child without a part code has nothing to be grouped by, so it keeps its own line.
            if (component.Reference == null || !references.ContainsKey(component.Reference))
            {
               // A copy is made so that adding quantities below never changes the items held in
               // the sheet's own composition list.
               var newComponent = new ComponentDetail
               {
                  Currency = component.Currency,
                  Index = component.Index,
                  Quantity = component.Quantity,
                  Picture = component.Picture,
                  Brand = component.Brand,
                  Reference = component.Reference,
                  Price = component.Price,
                  BatchQuantity = component.BatchQuantity,
                  DeliveryTimeValue = component.DeliveryTimeValue,
                  DeliveryTime = component.DeliveryTime,
                  ShowQuantity = component.ShowQuantity,
                  ShowComponentPicture = component.ShowComponentPicture,
                  ShowLogisticData = component.ShowLogisticData,
                  PriceMode = component.PriceMode
               };
               compactedList.Add(newComponent);
               if (component.Reference != null)
               {
                  // The stored position is the index of the row just added, which later duplicates
                  // use to find it.
                  references.Add(component.Reference, compactedList.Count - 1);
               }
            }
            else
            {
               // A repeated reference adds its quantity to the first row; the row keeps the first
               // occurrence's price, index and other values.
               compactedList[references[component.Reference]].Quantity += component.Quantity;
            }
         }

         return compactedList;
      }
   }
}
