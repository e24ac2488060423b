using System;
using System.Windows.Markup;

namespace JaldeMex.Omega.Zigbee.UI.Controls
{
    /// <summary>
    /// XAML markup extension that takes a view model from the host's service registry through
    /// Resolver, so that controls of this assembly share the host's instances.
    /// </summary>
    public class DISource : MarkupExtension
    {
        public static Func<Type, object> Resolver { get; set; }

        public Type Type { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Resolver?.Invoke(Type);
        }
    }
}
