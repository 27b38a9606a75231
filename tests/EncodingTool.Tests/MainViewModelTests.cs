/*
 * Checks MainViewModel, which keeps one EncodingViewModel row per chosen encoding. It passes both
 * texts and the selection on to every row, builds a comparison tooltip, changes case by the chosen
 * culture, and limits the encoding picker. Saved choices are written to config.json, and a new
 * model starts from that file. The constructor and Dispose delete the file, so a test that writes
 * it cannot change what the next test loads.
 */
using System;
using System.IO;
using System.Linq;
using EncodingTool.Shared.ViewModels;
using EncodingTool.SharedCore.Common;
using Xunit;

namespace EncodingTool.Tests
{
    /// <summary>
    /// The tests share config.json in the test output folder, so they stay in this one class,
    /// which deletes it before and after each test.
    /// </summary>
    public class MainViewModelTests : IDisposable
    {
        /// <summary>
        /// File.Delete does not throw when the file is absent, so this runs safely before the first
        /// test.
        /// </summary>
        public MainViewModelTests() => File.Delete(EncodingVariables.ConfigFilePath);

        public void Dispose() => File.Delete(EncodingVariables.ConfigFilePath);

        /// <summary>
        /// Sorting the names keeps the assertions independent of the order of the rows.
        /// </summary>
        private static string[] Names(MainViewModel model) =>
            model.Encodings.Select(e => e.Encoding.WebName).OrderBy(n => n).ToArray();

        /// <summary>
        /// Single throws if there is no utf-8 row or more than one.
        /// </summary>
        private static EncodingViewModel Utf8Row(MainViewModel model) =>
            model.Encodings.Single(e => e.Encoding.WebName == "utf-8");

        [Fact]
        public void Start_WithoutConfigListsTheFourDefaultEncodings()
        {
            var model = new MainViewModel();

            Assert.Equal(new[] { "us-ascii", "utf-16", "utf-32", "utf-8" }, Names(model));
        }

        [Fact]
        public void Texts_AreEncodedInEveryRow()
        {
            var model = new MainViewModel();

            model.Text = "aé";
            model.Text2 = "A";

            Assert.Equal("61 C3 A9", Utf8Row(model).HexText);
            Assert.Equal("41", Utf8Row(model).HexText2);
            Assert.All(model.Encodings, row => Assert.NotEqual(string.Empty, row.HexText));
            // Text1Length counts the 2 chars of "aé", not its 3 UTF-8 bytes.
            Assert.Equal(2, model.Text1Length);
        }

        [Fact]
        public void Selection1Changed_ReachesTheRows()
        {
            var model = new MainViewModel { Text = "aé" };

            model.Selection1Changed(1, 1);

            Assert.Equal(3, Utf8Row(model).Selection1Start);
            // These are the same offsets that EncodingViewModel gives for 'é' in "aé", so the call
            // reaches the row unchanged.
            Assert.Equal(5, Utf8Row(model).Selection1Length);
        }

        [Fact]
        public void CompareTooltip_ListsTheComparisonsAndTheChosenCulturesCompareLines()
        {
            var model = new MainViewModel { Text = "title", Text2 = "TITLE" };

            Assert.Contains("Equals(Ordinal): False", model.CompareTooltip);
            Assert.Contains("Equals(OrdinalIgnoreCase): True", model.CompareTooltip);
            // Until a culture is chosen, the tooltip holds only the Equals lines.
            Assert.DoesNotContain("Compare(", model.CompareTooltip);

            model.SelectedCulture = model.Cultures.Single(c => c.Name == "en-US");

            Assert.Contains("Compare(ignoreCase:true,en-US): True", model.CompareTooltip);
            // Ignoring case, "title" and "TITLE" compare equal under en-US; with case they do not,
            // and that line comes last.
            Assert.EndsWith("Compare(ignoreCase:false,en-US): False", model.CompareTooltip);
        }

        [Fact]
        public void ToUpperAndToLower_UseTheChosenCulture()
        {
            var model = new MainViewModel { Text = "title" };
            model.ToUpper();
            Assert.Equal("TITLE", model.Text2);

            model.SelectedCulture = model.Cultures.Single(c => c.Name == "tr-TR");
            model.ToUpper();
            // Turkish maps 'i' to the dotted capital 'İ' (U+0130), which UTF-8 encodes as C4 B0,
            // so the hex below has six bytes for five chars.
            Assert.Equal("TİTLE", model.Text2);
            Assert.Equal("54 C4 B0 54 4C 45", Utf8Row(model).HexText2);

            model.Text = "TITLE";
            model.ToLower();
            // Under tr-TR, 'I' lowers to the dotless 'ı'.
            Assert.Equal("tıtle", model.Text2);
        }

        [Fact]
        public void ToUpperAndToLower_WithoutText1LeaveText2AsItWas()
        {
            // Text is never set, so ToUpper and ToLower have nothing to convert.
            var model = new MainViewModel { Text2 = "kept" };

            model.ToUpper();
            model.ToLower();

            Assert.Equal("kept", model.Text2);
        }

        [Fact]
        public void EncodingPicker_KeepsBetweenOneAndFiveChecked()
        {
            var model = new MainViewModel();
            // EncodingItems is filled by LoadEncodingItems before it is read.
            model.LoadEncodingItems();
            var items = model.EncodingItems;

            foreach (var item in items.Where(i => i.Name != "utf-8"))
            {
                item.IsChecked = false;
            }
            Assert.Equal(1, model.CheckedEncodings);
            // The last checked item is disabled, so it cannot be unchecked and the count cannot
            // drop to zero.
            Assert.False(items.Single(i => i.IsChecked).IsEnabled);
            Assert.All(items.Where(i => !i.IsChecked), i => Assert.True(i.IsEnabled));

            foreach (var item in items.Where(i => !i.IsChecked).Take(4))
            {
                item.IsChecked = true;
            }
            Assert.Equal(5, model.CheckedEncodings);
            // At five checked items every unchecked item is disabled, while the checked ones stay
            // enabled.
            Assert.All(items, i => Assert.Equal(i.IsChecked, i.IsEnabled));
        }

        [Fact]
        public void SaveEncodingItems_WritesConfigThatANewModelStartsWith()
        {
            var model = new MainViewModel();
            model.LoadEncodingItems();
            foreach (var item in model.EncodingItems)
            {
                // Every item is assigned, so only utf-8 and iso-8859-1 remain checked.
                item.IsChecked = item.Name == "utf-8" || item.Name == "iso-8859-1";
            }

            model.SaveEncodingItems();

            Assert.True(File.Exists(EncodingVariables.ConfigFilePath));
            // The new model reads the saved config and so lists only the two saved encodings.
            Assert.Equal(new[] { "iso-8859-1", "utf-8" }, Names(new MainViewModel()));
        }
    }
}
