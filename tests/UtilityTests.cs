/*
 * Unit tests for WmiUtils.GetOutputBuffer and for the BitMaskHelper lookups, which share one mask
 * table.
 */
using System.Collections.Generic;
using System.Text;
using Torritix.TechHub.Plugins.CommonPlatformServices.Utilities;
using Torritix.TechHub.Sdk.Exceptions;
using Xunit;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void OutputBufferHasLengthHeaderAndSignatureWithZeroTail()
        {
            byte[] buffer = WmiUtils.GetOutputBuffer(10);

            // The length header is the total size less its own four bytes: 10 - 4 = 6.
            Assert.Equal(6, System.BitConverter.ToInt32(buffer, 0));
            Assert.Equal("DSCI", Encoding.ASCII.GetString(buffer, 4, 4));
            Assert.Equal([0, 0], buffer[8..]);
        }

        [Fact]
        public void OutputBufferWithoutPayloadThrows()
        {
            // A size of 4 leaves nothing after the length header, so it throws.
            Assert.Throws<DtpException>(() => WmiUtils.GetOutputBuffer(4));
        }

        /// <summary>
        /// "a" has two keys, 1 and 16, which makes it ambiguous for the reverse lookup.
        /// </summary>
        private static readonly Dictionary<int, string> Masks = new() { { 1, "a" }, { 6, "b" }, { 8, "c" }, { 16, "a" } };

        [Theory]
        [InlineData(0b0101, new[] { "a" })]
        [InlineData(0b1111, new[] { "a", "b", "c" })]
        public void ValuesFromBitMaskNeedEveryBitOfAKey(int data, string[] expected)
        {
            // A key counts only if all its bits are set: 0b0101 has the 4 of key 6 (0b0110) but
            // not the 2, and 0b1111 holds 1, 6 and 8 but not 16.
            Assert.Equal(expected, BitMaskHelper.GetValuesFromBitMaskData(Masks, data));
        }

        [Theory]
        [InlineData("b", 6)]
        [InlineData("z", null)]
        [InlineData("a", null)]
        public void BitMaskValueIsTheOnlyKeyOfTheValue(string value, int? expected)
        {
            // The key comes back only when the value has exactly one: "b" gives 6, while the
            // absent "z" and the doubled "a" give null.
            Assert.Equal(expected, BitMaskHelper.GetBitMaskValueFromData(Masks, value));
        }
    }
}
