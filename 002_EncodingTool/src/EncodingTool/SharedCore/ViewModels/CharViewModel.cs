using EncodingTool.Shared.ViewModels;

using System.Globalization;
using System.Text;

namespace EncodingTool.SharedCore.ViewModels
{
    /// <summary>
    /// One code point with its UTF-16, UTF-8 and UTF-32 bytes and its Unicode category.
    /// </summary>
    public class CharViewModel : ViewModelBase
    {
        public string CharText { get; set; }

        public byte[] UnicodeBytes { get; set; }
        public byte[] Utf8Bytes { get; set; }
        public byte[] Utf32Bytes { get; set; }

        public string UnicodeHex { get; set; }
        public string Utf8Hex { get; set; }
        public string Utf32Hex { get; set; }

        public UnicodeCategory UnicodeCategory { get; set; }

        public bool IsEnabled
        {
            // Unassigned code points are shown disabled and blank.
            get => UnicodeCategory != UnicodeCategory.OtherNotAssigned;
        }

        public string CharDisplay
        {
            get
            {
                if (UnicodeCategory == UnicodeCategory.OtherNotAssigned)
                {
                    return string.Empty;
                }

                return CharText;
            }
        }

        public CharViewModel()
        {

        }

        public CharViewModel(string c, byte[] unicodeBytes)
        {
            CharText = c;
            // The category comes from the first UTF-16 unit only, or from the whole pair when the
            // text starts with one.
            this.UnicodeCategory = char.GetUnicodeCategory(CharText, 0);

            UnicodeBytes = unicodeBytes;
            // UTF-8 and UTF-32 bytes come from the decoded string, so any fallback replacement is
            // what gets encoded.
            Utf8Bytes = Encoding.UTF8.GetBytes(c);
            Utf32Bytes = Encoding.UTF32.GetBytes(c);

            Utf32Hex = Utf32Bytes.ToHex();
            UnicodeHex = UnicodeBytes.ToHex();
            Utf8Hex = Utf8Bytes.ToHex();
        }
    }
}
