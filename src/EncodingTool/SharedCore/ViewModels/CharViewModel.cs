/*
 * Holds one character's UTF-16, UTF-8 and UTF-32 bytes and their hex forms for the Unicode page
 * grid. The UTF-16 bytes come from the caller, while UTF-8 and UTF-32 are encoded from the decoded
 * text, so if decoding replaced the character they show the replacement's bytes. Unassigned
 * characters display blank and are disabled.
 */
using System;
using System.Text;
using System.Globalization;
using EncodingTool.Shared.ViewModels;

namespace EncodingTool.SharedCore.ViewModels
{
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

        public bool IsEnabled => UnicodeCategory != UnicodeCategory.OtherNotAssigned;
        public string CharDisplay => UnicodeCategory == UnicodeCategory.OtherNotAssigned ? string.Empty : CharText;

        public CharViewModel()
        {
            //empty
        }

        public CharViewModel(string c, byte[] unicodeBytes)
        {
            CharText = c;
            UnicodeCategory = char.GetUnicodeCategory(CharText, 0);
            UnicodeBytes = unicodeBytes;
            Utf8Bytes = Encoding.UTF8.GetBytes(c);
            Utf32Bytes = Encoding.UTF32.GetBytes(c);

            Utf32Hex = Utf32Bytes.ToHex();
            UnicodeHex = UnicodeBytes.ToHex();
            Utf8Hex = Utf8Bytes.ToHex();            
        }
    }
}
