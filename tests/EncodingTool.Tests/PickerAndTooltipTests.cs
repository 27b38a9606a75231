/*
 * Checks the change event of EncodingItemViewModel and the property tooltips that
 * EncodingViewModel and CultureViewModel build, each one property per line.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using EncodingTool.Shared.ViewModels;
using EncodingTool.SharedCore.ViewModels;
using Xunit;

namespace EncodingTool.Tests
{
    public class PickerAndTooltipTests
    {
        [Fact]
        public void EncodingItem_RaisesOnIsCheckedChangedOncePerRealChange()
        {
            var info = Encoding.GetEncodings().First(e => e.Name == "utf-8");
            var item = new EncodingItemViewModel(info);
            int raised = 0;
            item.OnIsCheckedChanged += changed => raised++;

            item.IsChecked = true;
            item.IsChecked = true;
            item.IsChecked = false;

            // Setting true a second time raises nothing, so the count of 2 comes from the first
            // true and the false.
            Assert.Equal(2, raised);
        }

        [Fact]
        public void EncodingTooltip_ListsTheEncodingPropertiesWithoutATrailingNewline()
        {
            var model = new EncodingViewModel(Encoding.UTF8);

            // Splitting on '\n' and trimming '\r' works for either line ending, and a trailing
            // newline would show up as an empty 13th piece.
            var lines = model.PropText.Split('\n');

            Assert.Equal(12, lines.Length);
            Assert.Equal("HeaderName:utf-8", lines[0].TrimEnd('\r'));
            // Code page 65001 is UTF-8.
            Assert.Equal("CodePage:65001", lines[4].TrimEnd('\r'));
            Assert.StartsWith("IsReadOnly:", lines[11]);
        }

        [Fact]
        public void CultureTooltip_ListsTheCulturePropertiesWithoutATrailingNewline()
        {
            var model = new CultureViewModel(new CultureInfo("en-US"));

            var lines = model.PropertyTooltip.Split('\n');

            // Title is the display name followed by the culture name in parentheses.
            Assert.Equal("English (United States)(en-US)", model.Title);
            Assert.Equal(12, lines.Length);
            Assert.Equal("Name:en-US", lines[1].TrimEnd('\r'));
            Assert.StartsWith("CultureTypes:", lines[11]);
        }
    }
}
