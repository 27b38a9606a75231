/*
 * Checks UnicodeViewModel, which shows one page of 256 code points at a time and starts on page
 * 50. It also covers paging, which wraps at both ends and skips the surrogate pages, and the page
 * box, which takes a typed decimal page. Further tests read the UTF-16, UTF-8 and UTF-32 hex of
 * each char, the blank shown for unassigned points, and the custom fallback mode. The last test
 * compares MyEncoderFallback and MyDecoderFallback with the default UTF-16 handling.
 */
using System;
using System.Globalization;
using System.Text;
using EncodingTool.SharedCore.Fallback;
using EncodingTool.SharedCore.ViewModels;
using Xunit;

namespace EncodingTool.Tests
{
    public class UnicodeViewModelTests
    {
        [Fact]
        public void NewTable_ShowsPage50With256Chars()
        {
            var model = new UnicodeViewModel();

            Assert.Equal(256, model.Chars.Count);
            Assert.Equal("\u3200", model.Chars[0].CharText);
            // Page 50 times 256 is 12800, which is 0x3200, so the first char is U+3200.
            Assert.Equal("U+32xx", model.PageText);
        }

        [Theory]
        [InlineData(4351, 0, 4350)]
        [InlineData(0, 1, 4351)]
        [InlineData(215, 224, 214)]
        [InlineData(224, 225, 215)]
        public void NextAndPreviousPage_WrapAtBothEndsAndSkipTheSurrogatePages(int page, int next, int previous)
        {
            var model = new UnicodeViewModel { PageIndex = page };

            model.NextPage();
            Assert.Equal(next, model.PageIndex);

            model.PageIndex = page;
            model.PreviousPage();
            Assert.Equal(previous, model.PageIndex);
        }

        [Fact]
        public void PageText_ShowsTheDecimalPageWhileFocusedAndTakesATypedPage()
        {
            var model = new UnicodeViewModel { IsFocused = true };
            // While focused, the box shows the decimal page index; unfocused, it shows the
            // "U+32xx" form.
            Assert.Equal("50", model.PageText);

            model.PageText = "1";

            Assert.Equal(1, model.PageIndex);
            Assert.Equal("\u0100", model.Chars[0].CharText);
            model.IsFocused = false;
            Assert.Equal("U+01xx", model.PageText);
        }

        [Theory]
        [InlineData("216")]
        [InlineData("4352")]
        [InlineData("-1")]
        public void TypedPage_InTheSurrogateRangeOrPastTheEndsIsRefused(string typed)
        {
            var model = new UnicodeViewModel();

            model.PageText = typed;

            Assert.Equal(50, model.PageIndex);
            Assert.Equal("\u3200", model.Chars[0].CharText);
        }

        [Fact]
        public void Chars_HaveTheirUtf16Utf8AndUtf32Bytes()
        {
            var model = new UnicodeViewModel { PageIndex = 0 };
            // On page 0, index 0x41 is U+0041 'A'.
            var letter = model.Chars[0x41];
            // Page 0x1F6 starts at U+1F600.
            model.PageIndex = 0x1F6;
            var emoji = model.Chars[0];

            Assert.Equal("A", letter.CharDisplay);
            Assert.Equal("41 00", letter.UnicodeHex);
            Assert.Equal("41", letter.Utf8Hex);
            Assert.Equal("41 00 00 00", letter.Utf32Hex);
            Assert.Equal("\U0001F600", emoji.CharDisplay);
            Assert.Equal(UnicodeCategory.OtherSymbol, emoji.UnicodeCategory);
            // The UTF-16 hex is little-endian, so the pair D83D DE00 shows as "3D D8 00 DE".
            Assert.Equal("3D D8 00 DE", emoji.UnicodeHex);
            Assert.Equal("F0 9F 98 80", emoji.Utf8Hex);
            // In UTF-32LE, 0x1F600 is written low byte first: 00 F6 01 00.
            Assert.Equal("00 F6 01 00", emoji.Utf32Hex);
            Assert.True(emoji.IsEnabled);
        }

        [Fact]
        public void UnassignedCodePoint_ShowsBlankAndDisabled()
        {
            var model = new UnicodeViewModel { PageIndex = 3 };

            // U+0378 has no assigned character.
            var unassigned = model.Chars[0x78];

            Assert.Equal(string.Empty, unassigned.CharDisplay);
            Assert.False(unassigned.IsEnabled);
        }

        [Fact]
        public void CustomFallback_RedrawsThePageThroughTheFallbackEncoding()
        {
            var model = new UnicodeViewModel();
            var before = model.Chars[0];

            model.CustomFallback = true;

            // Switching the fallback builds new char items instead of changing the old ones, but
            // the page and its size stay the same.
            Assert.NotSame(before, model.Chars[0]);
            Assert.Equal(256, model.Chars.Count);
            Assert.Equal("\u3200", model.Chars[0].CharText);
        }

        [Fact]
        public void Fallbacks_DropALoneSurrogateWhenEncodingAndReplaceItTwiceWhenDecoding()
        {
            var plain = Encoding.Unicode;
            var custom = Encoding.GetEncoding("utf-16", new MyEncoderFallback(), new MyDecoderFallback());
            // Read as UTF-16LE, 00 D8 is a lone high surrogate U+D800 and 41 00 is 'A'.
            var loneSurrogate = new byte[] { 0x00, 0xD8, 0x41, 0x00 };

            Assert.Equal("\uFFFDA", plain.GetString(loneSurrogate));
            // The default decoder yields one U+FFFD for the lone surrogate; the custom one yields
            // two.
            Assert.Equal("\uFFFD\uFFFDA", custom.GetString(loneSurrogate));
            Assert.Equal("61 00 FD FF 62 00", plain.GetBytes("a\uD800b").ToHex());
            // The default encoder writes U+FFFD (FD FF) for the lone surrogate; the custom one
            // drops it.
            Assert.Equal("61 00 62 00", custom.GetBytes("a\uD800b").ToHex());
        }
    }
}
