using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Security;

using JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence.Attributes
{
    /// <summary>
    /// Defines that a type supports coding and decoding operations.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true, Inherited = false)]
    [EnvironmentPermission(SecurityAction.Demand)]
    public sealed class PersistenceCodecTypesAttribute : PersistenceInfoAttribute
    {
        /// <summary>
        /// Null leaves GetObjectEncoder returning null without trying to create anything.
        /// </summary>
        private Type encoderType;
        /// <summary>
        /// Gets or sets the type of the encoder.
        /// </summary>
        /// <value>The type of the encoder.</value>
        public Type EncoderType
        {
            get
            {
                return encoderType;
            }
            set
            {
                encoderType = value;
            }
        }
        /// <summary>
        /// Null leaves GetDataDecoder returning null.
        /// </summary>
        private Type decoderType; 
        /// <summary>
        /// Gets or sets the type of the decoder.
        /// </summary>
        /// <value>The type of the decoder.</value>
        public Type DecoderType
        {
            get
            {
                return decoderType;
            }
            set
            {
                decoderType = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistenceCodecTypesAttribute"/> class.
        /// </summary>
        /// <param name="formatName">Name of the format.</param>
        /// <param name="versions">The versions.</param>
        public PersistenceCodecTypesAttribute(string formatName, string versions)
            : base(formatName, versions)
        {
        }

        /// <summary>
        /// Creates an instance of the object encoder type.
        /// </summary>
        /// <param name="formats">The dictionary of all available <see cref="DataFormat"/>.</param>
        public override IObjectEncoder GetObjectEncoder(IDataFormatProvider formats)
        {
            // The formats argument is not used; the encoder is built with its public parameterless
            // constructor.
            if (encoderType == null) return null;
            try
            {
                // The cast is outside the catches, so a type that does not implement
                // IObjectEncoder throws InvalidCastException to the caller.
                return (IObjectEncoder)Activator.CreateInstance(encoderType);
            }
            catch (ArgumentException)
            {
                // Every listed creation failure returns null, the same as no encoder type, so
                // callers cannot tell the two cases apart.
                return null;
            }
            catch (NotSupportedException)
            {
                return null;
            }
            catch (TargetInvocationException)
            {
                return null;
            }
            catch (MemberAccessException)
            {
                return null;
            }
            catch (InvalidComObjectException)
            {
                return null;
            }
            catch (COMException)
            {
                return null;
            }
            catch (TypeLoadException)
            {
                return null;
            }
        }
        /// <summary>
        /// Creates an instance of the data decoder type.
        /// </summary>
        /// <param name="formats">The dictionary of all available <see cref="DataFormat"/>.</param>
        public override IDataDecoder GetDataDecoder(IDataFormatProvider formats)
        {
            // The formats argument is not used; the decoder is built with its public parameterless
            // constructor.
            if (decoderType == null) return null;
            try
            {
                // The cast is outside the catches, so a type that does not implement IDataDecoder
                // throws InvalidCastException to the caller.
                return (IDataDecoder)Activator.CreateInstance(decoderType);
            }
            catch (ArgumentException)
            {
                // Every listed creation failure returns null, the same as no decoder type.
                return null;
            }
            catch (NotSupportedException)
            {
                return null;
            }
            catch (TargetInvocationException)
            {
                return null;
            }
            catch (MemberAccessException)
            {
                return null;
            }
            catch (InvalidComObjectException)
            {
                return null;
            }
            catch (COMException)
            {
                return null;
            }
            catch (TypeLoadException)
            {
                return null;
            }
        }
    }
}
