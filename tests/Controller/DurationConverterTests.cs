using System;
using System.ComponentModel;

using DE.Velmerix.UniConf.Gui.Controller.Attributes;
using Xunit;

namespace DE.Velmerix.UniConf.Gui.Tests.Controller
{
    /// <summary>
    /// The duration converters as the property grid uses them: value to text and text to value.
    /// </summary>
    public class DurationConverterTests
    {
        [Fact]
        public void SecondsFormatSplitsIntoUnitsAndNeverGivesEmptyText()
        {
            TypeConverter conv = new SecondsDurationConverter();
            Assert.Equal("1 h 2 min 5 s", conv.ConvertToString(3725u));
            Assert.Equal("1 d 5 s", conv.ConvertToString(86405u));
            Assert.Equal("0 s", conv.ConvertToString(0u));
        }

        [Fact]
        public void MaxValueShowsInfiniteTextAndReadsItBack()
        {
            Assert.Equal("infinite", new SecondsDurationConverter().ConvertToString(uint.MaxValue));
            Assert.Equal("infinite", new NSeconds64DurationConverter().ConvertToString(ulong.MaxValue));
            Assert.Equal(uint.MaxValue, new SecondsDurationConverter().ConvertFromString("infinite"));
            Assert.Equal(ulong.MaxValue, new NSeconds64DurationConverter().ConvertFromString("infinite"));
        }

        [Fact]
        public void SecondsParseTakesPairsOrALoneNumber()
        {
            TypeConverter conv = new SecondsDurationConverter();
            Assert.Equal(7500u, conv.ConvertFromString("2 h 5 min"));
            Assert.Equal(90061u, conv.ConvertFromString("1 D 1 H 1 Min 1 S"));
            Assert.Equal(42u, conv.ConvertFromString("42"));
        }

        [Fact]
        public void ParseRejectsEmptyTextUnpairedNumbersAndUnknownUnits()
        {
            TypeConverter conv = new SecondsDurationConverter();
            Assert.Throws<ArgumentNullException>(() => conv.ConvertFromString(""));
            Assert.Throws<ArgumentException>(() => conv.ConvertFromString("5 min 3"));
            Assert.Throws<ArgumentException>(() => conv.ConvertFromString("3 w"));
            Assert.Throws<ArgumentException>(() => new Seconds64DurationConverter().ConvertFromString("5 ms"));
        }

        [Fact]
        public void Seconds64RoundTripsThroughItsText()
        {
            TypeConverter conv = new Seconds64DurationConverter();
            Assert.Equal("1 d 1 h 1 min 1 s", conv.ConvertToString(90061ul));
            Assert.Equal(90061ul, conv.ConvertFromString("1 d 1 h 1 min 1 s"));
        }

        [Fact]
        public void NanosecondsSplitDownToNanosecondsAndParseSubSecondUnits()
        {
            TypeConverter conv = new NSeconds64DurationConverter();
            Assert.Equal("1 d 1 h 1 min 1 s 1 ms 2 µs 3 ns", conv.ConvertToString(90061001002003ul));
            Assert.Equal("0 ns", conv.ConvertToString(0ul));
            Assert.Equal(1500002000ul, conv.ConvertFromString("1 s 500 ms 2 µs"));
        }

        [Fact]
        public void PicosecondsSplitDownToPicosecondsAndParseNanoseconds()
        {
            TypeConverter conv = new PSeconds64DurationConverter();
            Assert.Equal("1 µs 500 ns", conv.ConvertToString(1500000ul));
            Assert.Equal("2 s 7 ps", conv.ConvertToString(2000000000007ul));
            Assert.Equal(2000ul, conv.ConvertFromString("2 ns"));
            Assert.Throws<ArgumentException>(() => conv.ConvertFromString("1 yr"));
        }
    }
}
