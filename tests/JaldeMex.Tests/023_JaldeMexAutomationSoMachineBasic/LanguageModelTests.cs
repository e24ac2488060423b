namespace JaldeMex.Tests.LanguageModel
{
    using System;
    using JaldeMex.Automation.SoMachineBasic.LanguageModel;
    using Xunit;

    public class LanguageModelTypeInfoTests
    {
        private static readonly ITypeInfo2 Info = (ITypeInfo2)LanguageModelManager.Instance.TypeInfo;

        [Fact]
        public void SizesAndRangesFollowTheType()
        {
            Assert.Equal(new[] { 1, 2, 2, 4, 4, -1, -1 }, new[] { Info.GetSize(TypeClass.Bool), Info.GetSize(TypeClass.Word), Info.GetSize(TypeClass.UWord),
                Info.GetSize(TypeClass.DWord), Info.GetSize(TypeClass.UDWord), Info.GetSize(TypeClass.None), Info.GetSize(TypeClass.Userdef) });
            Assert.Equal(-32768, Info.GetMinValue(TypeClass.Word));
            Assert.Equal(65535, Info.GetMaxValue(TypeClass.UWord));
            Assert.Equal(-2147483648, Info.GetMinValue(TypeClass.DWord));
            Assert.Equal(4294967295, Info.GetMaxValue(TypeClass.UDWord));
            Assert.True(Info.IsSigned(TypeClass.Word));
            Assert.False(Info.IsSigned(TypeClass.UDWord));
            Assert.False(Info.IsNumber(TypeClass.Bool));
            Assert.Throws<InvalidOperationException>(() => Info.GetMaxValue(TypeClass.Bool));
        }
    }

    public class LanguageModelTypeConverterTests
    {
        private static readonly ITypeConverter Converter = LanguageModelManager.Instance.TypeConverter;

        [Fact]
        public void AssignabilityNeedsRoomForTheSource()
        {
            Assert.True(Converter.IsAssignable(TypeClass.DWord, TypeClass.UWord));
            Assert.False(Converter.IsAssignable(TypeClass.Word, TypeClass.UWord));
            Assert.True(Converter.IsAssignable(TypeClass.DWord, TypeClass.Word));
            Assert.False(Converter.IsAssignable(TypeClass.Word, TypeClass.DWord));
            Assert.False(Converter.IsAssignable(TypeClass.Bool, TypeClass.Word));
            Assert.True(Converter.IsAssignable(TypeClass.Bool, TypeClass.Bool));

            Assert.True(Converter.IsStrictlyAssignable(TypeClass.UWord, TypeClass.Word));
            Assert.False(Converter.IsStrictlyAssignable(TypeClass.DWord, TypeClass.Word));
            Assert.False(Converter.IsStrictlyAssignable(TypeClass.None, TypeClass.Userdef));
        }

        [Fact]
        public void ComparabilityNeedsEqualWidth()
        {
            Assert.True(Converter.IsComparable(TypeClass.Word, TypeClass.UWord));
            Assert.False(Converter.IsComparable(TypeClass.Word, TypeClass.DWord));
            Assert.False(Converter.IsComparable(TypeClass.Bool, TypeClass.Word));
        }

        [Fact]
        public void IntegerLiteralsTakeTheSmallestFittingType()
        {
            AssertInteger("100", false, false, 100, TypeClass.Word);
            AssertInteger("40000", false, false, 40000, TypeClass.UWord);
            AssertInteger("-40000", false, false, -40000, TypeClass.DWord);
            AssertInteger("3000000000", false, false, 3000000000u, TypeClass.UDWord);
            AssertInteger("16#10000", true, false, 65536, TypeClass.DWord);
            AssertInteger("16#1F4", true, false, 500, TypeClass.Word);
            AssertInteger("100", false, true, 100, TypeClass.UWord);
            AssertInteger("-1", false, true, null, TypeClass.None);
            AssertInteger("5000000000", false, false, null, TypeClass.None);

            object value;
            TypeClass type;
            Converter.GetShort("-5", false, out value, out type);
            Assert.Equal((short)-5, value);
            Converter.GetShort("70000", false, out value, out type);
            Assert.Equal(TypeClass.None, type);
        }

        [Fact]
        public void UmasIntegersWrapIntoSignedTypes()
        {
            var converter = (ITypeConverter2)Converter;
            object value;

            converter.GetIntegerForUmasUsage("65535", TypeClass.Word, out value);
            Assert.Equal(-1, value);
            converter.GetIntegerForUmasUsage("32768", TypeClass.Word, out value);
            Assert.Equal(-32768, value);
            converter.GetIntegerForUmasUsage("16#FFFFFFFF", TypeClass.DWord, out value, true);
            Assert.Equal(-1, value);
            converter.GetIntegerForUmasUsage("-1", TypeClass.UWord, out value);
            Assert.Null(value);
            Assert.Throws<InvalidOperationException>(() => converter.GetIntegerForUmasUsage("1", TypeClass.Bool, out value));
        }

        [Fact]
        public void BooleansParseOrThrow()
        {
            Assert.True(Converter.GetBoolean(" TRUE "));
            Assert.Throws<InvalidCastException>(() => Converter.GetBoolean("1"));
            object value;
            TypeClass type;
            Assert.Throws<NotSupportedException>(() => Converter.GetReal("1.5", out value, out type));
        }

        private static void AssertInteger(string text, bool hex, bool unsigned, object expected, TypeClass expectedType)
        {
            object value;
            TypeClass type;
            Converter.GetInteger(text, hex, unsigned, out value, out type);
            Assert.Equal(expected, value);
            Assert.Equal(expectedType, type);
        }
    }
}
