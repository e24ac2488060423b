namespace JaldeMex.Automation.SoMachineBasic.LanguageModel
{
    using System;
    using System.Globalization;
    using System.Runtime.InteropServices;

    public enum TypeClass : int
    {
        None = -1,
        Bool = 0,
        Word = 1,
        UWord = 2,
        DWord = 3,
        UDWord = 4,
        Userdef = 5,
    }

    public interface ILanguageModelManager
    {
        ITypeInfo TypeInfo { get; }
        ITypeConverter TypeConverter { get; }
    }

    public class LanguageModelManager :ILanguageModelManager
    {
        private static ILanguageModelManager singleton;
        public static ILanguageModelManager Instance
        {
            get
            {
                // Lazily created and not thread safe; concurrent first calls may create separate
                // instances.
                singleton = singleton ?? new LanguageModelManager();
                return singleton;
            }
        }
        
        private static ITypeInfo typeInfoInstance;
        public ITypeInfo TypeInfo
        {
            get
            {
                // Static field, so every manager instance shares one TypeInfo.
                typeInfoInstance = typeInfoInstance ?? new TypeInfo();
                return typeInfoInstance;
            }
        }

        private static ITypeConverter typeConverterInstance;
        public ITypeConverter TypeConverter
        {
            get
            {
                // Static field, so the converter keeps the manager that first asked for it, even
                // if it was reached through a different instance.
                typeConverterInstance = typeConverterInstance ?? new TypeConverter(this);
                return typeConverterInstance;
            }
        }
    }



    public interface ITypeInfo
    {
         int GetSize(TypeClass type);
         
         bool IsNumber(TypeClass type);
         
         bool IsReal(TypeClass type);
         
         bool IsSigned(TypeClass type);

         bool IsBoolean(TypeClass type);

         bool IsEquivalent(TypeClass type1, TypeClass type2);
    }

    public interface ITypeInfo2:ITypeInfo
    {
         double GetMinValue(TypeClass type);
         
         double GetMaxValue(TypeClass type);
    }

    public class TypeInfo: ITypeInfo2
    {
        public int GetSize(TypeClass type)
        {
            switch (type)
            {
                // None, Userdef and any value outside the enum report -1, which the size
                // comparisons in TypeConverter rely on to reject them.
                default:
                case TypeClass.None:
                case TypeClass.Userdef:
                    return -1;
                case TypeClass.Bool:
                    // Marshal.SizeOf on Char gives the unmanaged size, 1 byte under the default
                    // ANSI marshalling, not the 2-byte managed char.
                    return Marshal.SizeOf(typeof (Char));
                case TypeClass.Word:
                case TypeClass.UWord:
                    return Marshal.SizeOf(typeof(Int16));
                case TypeClass.DWord:
                case TypeClass.UDWord:
                    return Marshal.SizeOf(typeof(Int32));
            }
        }

        public bool IsNumber(TypeClass type)
        {
            // None, Bool and Userdef are excluded; any other value, even one outside the enum,
            // counts as a number.
            return (type != TypeClass.None && type != TypeClass.Bool && type != TypeClass.Userdef);
        }
        

        public bool IsReal(TypeClass type)
        {
            return false;
        }

        public bool IsSigned(TypeClass type)
        {
            if (IsNumber(type))
            {
                return (type != TypeClass.UWord && type != TypeClass.UDWord);
            }

            return false;
        }

        public bool IsBoolean(TypeClass type)
        {
            return type == TypeClass.Bool;
        }

        public bool IsEquivalent(TypeClass type1, TypeClass type2)
        {
            return true;
        }

        public double GetMinValue(TypeClass type)
        {
            // Throws for None, Bool and Userdef. The -1 below is reached only for integers outside
            // the enum that still pass IsNumber.
            if (!IsNumber(type))
            {
                throw new InvalidOperationException(string.Format("\"{0}\" is not a number", type));
            }

            switch (type)
            {
                case TypeClass.Word:
                    return -32768;
                case TypeClass.UWord:
                    return 0;
                case TypeClass.DWord:
                    return -2147483648;
                case TypeClass.UDWord:
                    return 0;
            }

            return -1;
        }

        public double GetMaxValue(TypeClass type)
        {
            if (!IsNumber(type))
            {
                throw new InvalidOperationException(string.Format("\"{0}\" is not a number", type));
            }

            switch (type)
            {
                case TypeClass.Word:
                    return 32767;
                case TypeClass.UWord:
                    return 65535;
                case TypeClass.DWord:
                    return 2147483647;
                case TypeClass.UDWord:
                    // Returned as double, since the UDWord maximum does not fit in int.
                    return 4294967295;
            }

            return -1;
        }

       
    }

    public interface ITypeConverter
    {
        bool IsAssignable(TypeClass typeToAssign, TypeClass typeAssigned);
        
        bool IsStrictlyAssignable(TypeClass typeToAssign, TypeClass typeAssigned);
        
        bool IsComparable(TypeClass type1, TypeClass type2);
        
        void GetInteger(string stValue, bool isUnsigned,out Object value, out TypeClass typeclass);
        void GetInteger(string stValue, bool isHexa, bool isUnsigned, out Object value, out TypeClass typeclass);
        void GetShort(string stValue, bool isUnsigned, out Object value, out TypeClass typeClass);
        void GetReal(string stValue, out Object value, out TypeClass typeclass);
        Boolean GetBoolean(string stValue);
    }

    public interface ITypeConverter2
    {
        void GetIntegerForUmasUsage(string stValue,TypeClass typeClass,out Object value,bool isHexa=false);
    }

    public class TypeConverter : ITypeConverter, ITypeConverter2
    {
        internal TypeConverter(ILanguageModelManager owner)
        {
            languageModelManager = owner;
        }

        ILanguageModelManager languageModelManager;
        
        public bool IsAssignable(TypeClass leftType, TypeClass rightType)
        {
            if (leftType == rightType)
            {
                return true;
            }

            if ((languageModelManager.TypeInfo.IsNumber(leftType)) && (languageModelManager.TypeInfo.IsNumber(rightType)))
            {
                var leftSigned = languageModelManager.TypeInfo.IsSigned(leftType);
                var rightSigned = languageModelManager.TypeInfo.IsSigned(rightType);
                var leftSize = languageModelManager.TypeInfo.GetSize(leftType);
                var rightSize = languageModelManager.TypeInfo.GetSize(rightType);

                // A signed target must be strictly larger to hold an unsigned source; a UWord fits
                // in a DWord but not in a Word.
                if (leftSigned)
                {
                    if (rightSigned)
                    {
                        return leftSize >= rightSize;
                    }
                    else
                    {
                        return leftSize > rightSize;
                    }
                }
                else
                {
                    if (rightSigned)
                    {
                        return leftSize >= rightSize;
                    }
                    else
                    {
                        return leftSize >= rightSize;
                    }
                }
                
            }
            else
            {
                // IsReal is false for every type, so any pair that is not two numbers and not
                // identical gives false here.
                return (languageModelManager.TypeInfo.IsReal(leftType)) && (languageModelManager.TypeInfo.IsReal(rightType)) && (languageModelManager.TypeInfo.GetSize(leftType) >= languageModelManager.TypeInfo.GetSize(rightType));
                
            }
            
        }

        public bool IsStrictlyAssignable(TypeClass leftType, TypeClass rightType)
        {
            if (leftType == rightType)
            {
                return true;
            }

            int leftSize = languageModelManager.TypeInfo.GetSize(leftType);
            int rightSize = languageModelManager.TypeInfo.GetSize(rightType);

            // Size -1 for None and Userdef means two such distinct types pass this check and are
            // then rejected below.
            if (leftSize != rightSize)
                return false;

            if ((languageModelManager.TypeInfo.IsNumber(leftType)) && (languageModelManager.TypeInfo.IsNumber(rightType)))
            {
                bool leftSigned = languageModelManager.TypeInfo.IsSigned(leftType);
                bool rightSigned = languageModelManager.TypeInfo.IsSigned(rightType);
                // With equal sizes, any pair of numeric types is accepted whatever its signedness.
                return (leftSigned || !rightSigned || true);
            }

            return false;
        }

        public bool IsComparable(TypeClass leftType, TypeClass rightType)
        {
            if (leftType == rightType)
            {
                return true;
            }

            if ((languageModelManager.TypeInfo.IsNumber(leftType)) && (languageModelManager.TypeInfo.IsNumber(rightType)))
            {
                int leftSize = languageModelManager.TypeInfo.GetSize(leftType);
                int rightSize = languageModelManager.TypeInfo.GetSize(rightType);

                // Only width counts, so Word and UWord compare, while Word and DWord do not.
                return (leftSize == rightSize);
            }
            else
            {
                return (languageModelManager.TypeInfo.IsReal(leftType) && languageModelManager.TypeInfo.IsReal(rightType)) 
                    && (languageModelManager.TypeInfo.GetSize(leftType) == languageModelManager.TypeInfo.GetSize(rightType));
            }

        }

        public void GetIntegerForUmasUsage(string stValue,TypeClass typeClass,out object value,bool isHexa=false)
        {
            if (!LanguageModelManager.Instance.TypeInfo.IsNumber(typeClass))
            {
                throw new InvalidOperationException("typeClass must be a number");
            }
            // Stays null when the text fits none of the parses below, so callers must check for
            // null rather than expect an exception.
            value = null;

            // A null provider makes TryParse use the current culture, unlike GetInteger, which
            // uses the invariant culture.
            IFormatProvider culture = null;
            NumberStyles numberStyle = NumberStyles.Integer;
            if (isHexa)
            {
                // AllowHexSpecifier alone allows no surrounding whitespace, unlike the decimal
                // style, so hex input must be bare digits once the prefix is removed.
                numberStyle = NumberStyles.AllowHexSpecifier;
                // Strips the "16#" radix prefix wherever it appears, because TryParse rejects it.
                stValue = stValue.Replace("16#", string.Empty);
            }

            short iReturnWordValue = 0;
            ushort UiReturnWordValue = 0;
            int iReturnDWordValue = 0;
            uint UiReturnDWordValue = 0;

            switch (typeClass)
            {
                case TypeClass.Word:

                    if (Int16.TryParse(stValue, numberStyle, culture, out iReturnWordValue))
                    {
                        value = (int) iReturnWordValue;

                    }
                    else if (UInt16.TryParse(stValue, numberStyle, culture, out UiReturnWordValue))
                    {
                        // Reached only for values above 32767 that still fit in 16 bits; the bit
                        // pattern is reread as signed, so 65535 gives -1 and 32768 gives -32768,
                        // and the result is boxed as int.
                        value = (int) unchecked((Int16) UiReturnWordValue);
                    }
                    break;
                case TypeClass.DWord:
                    if (Int32.TryParse(stValue, numberStyle, culture, out iReturnDWordValue))
                    {
                        value = iReturnDWordValue;
                    }
                    else if (UInt32.TryParse(stValue, numberStyle, culture, out UiReturnDWordValue))
                    {
                        // Reached only for values above 2147483647 that fit in 32 bits; the bit
                        // pattern is reread as signed, so 4294967295 gives -1, boxed as int.
                        value = - ((Int32) (~UiReturnDWordValue+1));
                    }
                    break;
                case TypeClass.UWord:
                    // Unsigned targets have no wraparound fallback: negative or oversized text
                    // leaves value null.
                    if (UInt16.TryParse(stValue, numberStyle, culture, out UiReturnWordValue))
                    {
                        value = UiReturnWordValue;
                    }
                    break;
                case TypeClass.UDWord:
                    if (UInt32.TryParse(stValue, numberStyle, culture, out UiReturnDWordValue))
                    {
                        value = UiReturnDWordValue;
                    }
                    break;
            }
        }
        
        public void GetInteger(string stValue, bool isUnsigned,out object value, out TypeClass typeClass)
        {
            GetInteger(stValue, false, isUnsigned, out value, out typeClass);
        }

        public void GetInteger(string stValue, bool isHexa, bool isUnsigned, out object value, out TypeClass typeClass)
        {
            Int16 wordValue;
            UInt16 uWordValue;
            Int32 dwordValue;
            UInt32 uDwordValue;
            
            NumberStyles numberStyle = NumberStyles.Integer;
            value = null;
            typeClass = TypeClass.None;

            string sValue = stValue;
            if (isHexa)
            {
                // HexNumber permits leading and trailing whitespace; the hex digits are read as an
                // unsigned bit pattern, so "FFFF" fails Int16 and lands in UWord as 65535.
                numberStyle = NumberStyles.HexNumber;
                sValue = stValue.Replace("16#", string.Empty);
            }

            
            // Order matters: each type is tried from smallest to largest, signed before unsigned,
            // and the first fit wins. With isUnsigned the signed attempts are skipped, so "-1"
            // yields None and a null value.
            if (!isUnsigned)
            {
                if (Int16.TryParse(sValue, numberStyle, CultureInfo.InvariantCulture, out wordValue))
                {
                    value = (int)wordValue;
                    typeClass = TypeClass.Word;
                    return;
                }
            }
            if (UInt16.TryParse(sValue, numberStyle, CultureInfo.InvariantCulture, out uWordValue))
            {
                // Boxed as int, not ushort, so Word and UWord results share the same runtime type.
                value = (int) uWordValue;
                typeClass = TypeClass.UWord;
                return;
            }
            if (!isUnsigned)
            {
                if (Int32.TryParse(sValue, numberStyle, CultureInfo.InvariantCulture, out dwordValue))
                {
                    value = dwordValue;
                    typeClass = TypeClass.DWord;
                    return;
                }
            }
            if (UInt32.TryParse(sValue, numberStyle, CultureInfo.InvariantCulture, out uDwordValue))
            {
                // This is the last fallback; text beyond 4294967295, or negative text when
                // unsigned, leaves typeClass None and value null.
                value = uDwordValue;
                typeClass = TypeClass.UDWord;
            }
            return;
        }

        public void GetShort(string stValue, bool isUnsigned, out object value, out TypeClass typeClass)
        {
            Int16 wordValue;
            UInt16 uWordValue;

            
            NumberStyles numberStyle = NumberStyles.Integer;
            value = null;
            typeClass = TypeClass.None;

            string sValue = stValue;

            // Decimal only, even if the text is hex; a value outside the 16-bit ranges leaves
            // typeClass None and value null.
            if (!isUnsigned)
            {
                if (Int16.TryParse(sValue, numberStyle, CultureInfo.InvariantCulture, out wordValue))
                {
                    // Boxed as short or ushort here, unlike GetInteger, which boxes the 16-bit
                    // results as int.
                    value = wordValue;
                    typeClass = TypeClass.Word;
                    return;
                }
            }
            if (UInt16.TryParse(sValue, numberStyle, CultureInfo.InvariantCulture, out uWordValue))
            {
                value = uWordValue;
                typeClass = TypeClass.UWord;
            }
            return;

        }

        public void GetReal(string stValue, out object value, out TypeClass typeclass)
        {
            throw new NotSupportedException();
        }

        public Boolean GetBoolean(string stValue)
        {
            Boolean value;
            // Boolean.TryParse accepts only "true" or "false" in any letter case, with surrounding
            // whitespace; null and anything else reach the exception.
            if (Boolean.TryParse(stValue, out value))
            {
                return value;
            }
            throw new InvalidCastException(string.Format("Cannot convert \"{0}\" to boolean", stValue));
        }
}
}
