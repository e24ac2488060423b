using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCalculAlarme.Data
{
    public class LocalizedMessageData
    {
        /// <summary>
        /// The message type is stored both as an enum for logic and as its localized text for
        /// display.
        /// </summary>
        public LocalizedMessageData(MessageCriticity messageCriticity, MessageType messageType, object componentSource, string componentName, string circuitName, string messageText, string messageIdentifier)
        {
            // Wrapping the level lets a grid sort by severity while showing localized text.
            MessageCriticity = new LocalizedMessageDataCriticity(messageCriticity);
            Component = componentSource;
            ComponentName = componentName;
            CircuitName = circuitName;
            Text = messageText;
            identifier = messageIdentifier;
            InternalMessageType = messageType;
            // Throws ArgumentOutOfRangeException for a MessageType value MessageTrad does not
            // know.
            MessageType = MessageTrad.MessageLoc(messageType);
        }

        public LocalizedMessageDataCriticity MessageCriticity
        {
            get; 
            private set;
        }

        public object Component 
        {
            get; 
            private set;
        }

        public string CircuitName
        {
            get; 
            private set;
        }

        public string MessageType
        {
            get;
            private set;
        }

        public string ComponentName
        {
            get; 
            private set;
        }

        public string  Text
        {
            get; 
            private set;
        }

        public string identifier
        {
            get; 
            private set;
        }

        public MessageType InternalMessageType
        {
            get; 
            private set;
        }
    }

    /// <summary>
    /// Sorts by the enum's order, not by the translated text, so the order is the same in every
    /// language.
    /// </summary>
    public class LocalizedMessageDataCriticity : IComparable
    {
        private readonly string criticity;
        public LocalizedMessageDataCriticity(MessageCriticity messageCriticity)
        {
            MessageCriticity = messageCriticity;
            // The translation is done once in the constructor; a language change later does not
            // update it.
            criticity = MessageTrad.MessageLoc(messageCriticity);
        }

        public MessageCriticity MessageCriticity
        {
            get; 
            private set;
        }

        int IComparable.CompareTo(Object obj)
        {
            // obj must be a LocalizedMessageDataCriticity; another type throws
            // InvalidCastException and null throws NullReferenceException.
            return MessageCriticity.CompareTo(((LocalizedMessageDataCriticity)obj).MessageCriticity);
        }

        public override string ToString()
        {
            return criticity;
        }
    }

    public static class MessageTrad
    {
       /// <summary>
       /// Accepts only MessageType or MessageCriticity; any other object, null, or an unknown enum
       /// value throws ArgumentOutOfRangeException.
       /// </summary>
       public static string MessageLoc(Object featuresToLoc)
       {
           if (featuresToLoc is MessageType)
           {
               var enumVal = (MessageType)featuresToLoc;

               switch (enumVal)
               {
                   case MessageType.Unknown:
                       // MessageType.Unknown uses the "Alarme_MessageType_Undefined" key.
                       return MessageType_Unknown;
                   // The kernel's sizing messages carry Error (072's SizingMessage default) or Warning.
                   case MessageType.SizingMessage:
                   case MessageType.Error:
                   case MessageType.Warning:
                       return MessageType_SizingMessage;
                   case MessageType.Selectivity:
                       return MessageType_Selectivity;
                   case MessageType.Cascading:
                       return MessageType_Cascading;
                   case MessageType.XmlImportation:
                       return MessageType_XmlImportation;
                   default:
                       throw new ArgumentOutOfRangeException("featuresToLoc");
               }
           }
           else if (featuresToLoc is MessageCriticity)
           {
               var enumVal = (MessageCriticity)featuresToLoc;

               switch (enumVal)
               {
                   case MessageCriticity.Undefined:
                       return MessageCriticity_Undefined;
                   case MessageCriticity.Information:
                       return MessageCriticity_Information;
                   case MessageCriticity.Warning:
                       return MessageCriticity_Warning;
                   case MessageCriticity.Error:
                       return MessageCriticity_Error;
                   default:
                       throw new ArgumentOutOfRangeException("featuresToLoc");
               }
           }
           else
           {
               throw new ArgumentOutOfRangeException("featuresToLoc");
           }
       }

       /// <summary>
       /// These strings are read once, when the class is first used, with the language active at
       /// that moment.
       /// </summary>
       public readonly static string MessageCriticity_Error = SeLocExtension.GetStringFromKey("Alarme_MessageCriticity_Error", SE_WPF_ModuleCalculAlarmeView.CalculAlarmeViewResourceManager);
       public readonly static string MessageCriticity_Warning = SeLocExtension.GetStringFromKey("Alarme_MessageCriticity_Warning", SE_WPF_ModuleCalculAlarmeView.CalculAlarmeViewResourceManager);
       public readonly static string MessageCriticity_Information = SeLocExtension.GetStringFromKey("Alarme_MessageCriticity_Information", SE_WPF_ModuleCalculAlarmeView.CalculAlarmeViewResourceManager);
       public readonly static string MessageCriticity_Undefined = SeLocExtension.GetStringFromKey("Alarme_MessageCriticity_Undefined", SE_WPF_ModuleCalculAlarmeView.CalculAlarmeViewResourceManager);

       public readonly static string MessageType_SizingMessage = SeLocExtension.GetStringFromKey("Alarme_MessageType_SizingMessage", SE_WPF_ModuleCalculAlarmeView.CalculAlarmeViewResourceManager);
       public readonly static string MessageType_Selectivity = SeLocExtension.GetStringFromKey("Alarme_MessageType_Selectivity", SE_WPF_ModuleCalculAlarmeView.CalculAlarmeViewResourceManager);
       public readonly static string MessageType_Cascading = SeLocExtension.GetStringFromKey("Alarme_MessageType_Cascading", SE_WPF_ModuleCalculAlarmeView.CalculAlarmeViewResourceManager);
       public readonly static string MessageType_XmlImportation = SeLocExtension.GetStringFromKey("Alarme_MessageType_XmlImportation", SE_WPF_ModuleCalculAlarmeView.CalculAlarmeViewResourceManager);
       public readonly static string MessageType_Unknown = SeLocExtension.GetStringFromKey("Alarme_MessageType_Undefined", SE_WPF_ModuleCalculAlarmeView.CalculAlarmeViewResourceManager);

    }
}
