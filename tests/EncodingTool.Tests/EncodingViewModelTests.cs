/*
 * Checks that EncodingViewModel turns each of its two texts into space-separated hex bytes of its
 * encoding, and maps a character selection in either text onto a start and length in that text's
 * hex string. Each test converts the texts first, then reports selections, then reads the hex and
 * offset properties. The offsets are character positions in the hex string, so each byte takes two
 * characters plus one separator.
 */
using System;
using System.Linq;
using System.Text;
using EncodingTool.Shared.ViewModels;
using Xunit;

namespace EncodingTool.Tests
{
    public class EncodingViewModelTests
    {
        [Fact]
        public void ConvertText_ShowsHexAndByteCountOfEachText()
        {
            var model = new EncodingViewModel(Encoding.UTF8);

            // In UTF-8 'a' is the single byte 61 and 'é' is the two bytes C3 A9, so the text has 3
            // bytes although it has only 2 chars.
            model.ConvertText("aé");
            model.ConvertText2("AB");

            Assert.Equal("61 C3 A9", model.HexText);
            Assert.Equal(3, model.HexLength);
            Assert.Equal("41 42", model.HexText2);
            Assert.Equal(2, model.HexLength2);
        }

        [Fact]
        public void ConvertText_BreaksTheLineBeforeThe33rdByte()
        {
            var model = new EncodingViewModel(Encoding.ASCII);

            model.ConvertText(new string('A', 33));

            var firstLine = string.Join(" ", Enumerable.Repeat("41", 32));
            // The first line holds 32 bytes and keeps its trailing separator space before the line
            // break, so the 33rd byte starts the second line.
            Assert.Equal(firstLine + " " + Environment.NewLine + "41", model.HexText);
            Assert.Equal(33, model.HexLength);
        }

        [Fact]
        public void ConvertText_NullClearsTheHexButKeepsTheOffsets()
        {
            var model = new EncodingViewModel(Encoding.UTF8);
            model.ConvertText("aé");

            // The hex is cleared, yet the selection below still maps through the earlier "aé"
            // conversion.
            model.ConvertText(null);
            model.Selection1Changed(1, 1);

            Assert.Equal(string.Empty, model.HexText);
            Assert.Equal(0, model.HexLength);
            // Char 1 ('é') begins after "61 ", at index 3, and its bytes "C3 A9" are 5 characters
            // long.
            Assert.Equal(3, model.Selection1Start);
            Assert.Equal(5, model.Selection1Length);
        }

        [Fact]
        public void SelectionChanged_MapsTheSelectedCharsOntoTheirHexBytes()
        {
            var model = new EncodingViewModel(Encoding.UTF8);
            model.ConvertText("aé");
            model.ConvertText2("aéb");

            model.Selection1Changed(1, 1);
            model.Selection2Changed(0, 2);

            Assert.Equal(3, model.Selection1Start);
            Assert.Equal(5, model.Selection1Length);
            Assert.Equal(0, model.Selection2Start);
            // Chars 0 and 1 ("aé") cover "61 C3 A9": start 0, length 8.
            Assert.Equal(8, model.Selection2Length);
        }

        [Fact]
        public void SelectionChanged_AnEmptySelectionInsideTheTextSelectsNoHex()
        {
            var model = new EncodingViewModel(Encoding.UTF8);
            model.ConvertText("aé");
            model.ConvertText2("aé");

            model.Selection1Changed(1, 0);
            model.Selection2Changed(2, 0);

            Assert.Equal(3, model.Selection1Start);
            Assert.Equal(0, model.Selection1Length);
            // A caret after the last char of "aé" maps to 9, one past the 8-character hex "61 C3
            // A9".
            Assert.Equal(9, model.Selection2Start);
            Assert.Equal(0, model.Selection2Length);
        }

        [Fact]
        public void SelectionChanged_MeasuresASurrogatePairAsOneChar()
        {
            var model = new EncodingViewModel(Encoding.UTF8);
            model.ConvertText("\U0001F600a");
            model.ConvertText2("b\U0001F600c");

            // UTF-16 index 2 is 'a', after the two halves of the surrogate pair, so it maps to
            // "61" at hex index 12 with length 2.
            model.Selection1Changed(2, 1);
            // Index 1 with length 2 covers both halves of the pair, which map to "F0 9F 98 80":
            // start 3 after "62 ", length 11.
            model.Selection2Changed(1, 2);

            Assert.Equal("F0 9F 98 80 61", model.HexText);
            Assert.Equal(12, model.Selection1Start);
            Assert.Equal(2, model.Selection1Length);
            Assert.Equal(3, model.Selection2Start);
            Assert.Equal(11, model.Selection2Length);
        }

        [Fact]
        public void SelectionChanged_IgnoresAnEmptySelectionAtZeroAndACallBeforeAnyConversion()
        {
            var model = new EncodingViewModel(Encoding.UTF8);
            // Nothing has been converted yet, so this call leaves Selection1 at 0 and 0.
            model.Selection1Changed(1, 1);
            model.ConvertText2("aé");
            model.Selection2Changed(1, 1);

            // An empty selection at 0 does not overwrite the 3 and 5 set by the previous call.
            model.Selection2Changed(0, 0);

            Assert.Equal(0, model.Selection1Start);
            Assert.Equal(0, model.Selection1Length);
            Assert.Equal(3, model.Selection2Start);
            Assert.Equal(5, model.Selection2Length);
        }
    }
}
