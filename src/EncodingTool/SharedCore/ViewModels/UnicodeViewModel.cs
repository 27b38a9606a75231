/*
 * Shows the Unicode code space as pages of 256 code points. Each entry encodes its code point as
 * UTF-16 little-endian bytes and decodes them back, with the standard Unicode encoding or, when
 * CustomFallback is set, with one carrying custom fallbacks. Paging wraps at both ends and skips
 * the surrogate pages, and changing PageIndex or CustomFallback refills Chars. PageText shows the
 * page in hex when unfocused and takes a decimal page when focused.
 */
using System.Text;
using EncodingTool.Shared.ViewModels;
using System.Collections.ObjectModel;
using EncodingTool.SharedCore.Fallback;

namespace EncodingTool.SharedCore.ViewModels
{
    public class UnicodeViewModel : ViewModelBase
    {
        public static readonly int MinValue = 0;
        /// <summary>
        /// 1114111 is 0x10FFFF; at 256 per page, MaxPage is 4351 (0x10FF) and MinPage is 0.
        /// </summary>
        public static readonly int MaxValue = 1114111;
        /// <summary>
        /// 每页字符数
        /// </summary>
        public static readonly int PageSize = 256;
        public static readonly int MinHighSurrogate = 0xD800;
        public static readonly int MaxHighSurrogate = 0xDBFF;
        public static readonly int MinLowSurrogate = 0xDC00;
        public static readonly int MaxLowSurrogate = 0xDFFF;
        /// <summary>
        /// Pages 216 through 223 (0xD8 to 0xDF) hold only surrogate code units.
        /// </summary>
        public static readonly int MinReservedPage = MinHighSurrogate / PageSize;
        public static readonly int MaxReservedPage = MaxLowSurrogate / PageSize;
        public static readonly int MinPage = MinValue / PageSize;
        public static readonly int MaxPage = MaxValue / PageSize;

        #region Properties

        public ObservableCollection<CharViewModel> Chars { get; set; } = new ObservableCollection<CharViewModel>();

        private bool _isFocused;
        public bool IsFocused
        {
            get => _isFocused;
            set
            {
                if(_isFocused == value) { return; }

                _isFocused = value;
                // The page text switches between its decimal and hex forms with the focus.
                RaisePropertyChanged(nameof(PageText));
            }
        }

        private string _pageText;
        public string PageText
        {
            // Unfocused, page 50 reads "U+32xx" and page 4351 reads "U+10FFxx"; focused, the text
            // is the decimal number.
            get => IsFocused == false ? $"U+{PageIndex:X2}xx" : PageIndex.ToString();
            set
            {
                _pageText = value;
                // The text must be a decimal integer; otherwise int.Parse throws FormatException
                // before any range check.
                int page = int.Parse(_pageText);
                // A page past the last one or in the surrogate range is refused, and the box shows
                // the current page again.
                if (page >= MinPage && page <= MaxPage && (page < MinReservedPage || page > MaxReservedPage))
                {
                    PageIndex = page;
                }
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Starts at page 50, U+3200 to U+32FF. The initializer bypasses the setter, so the
        /// constructor fills the page itself.
        /// </summary>
        private int _pageIndex = 50;
        public int PageIndex
        {
            get => _pageIndex;
            set
            {
                if (_pageIndex == value) { return; }

                _pageIndex = value;
                RaisePropertyChanged();

                RaisePropertyChanged(nameof(PageText));

                FillByPage();
            }
        }

        private CharViewModel _selectedChar;
        public CharViewModel SelectedChar
        {
            get => _selectedChar;
            set
            {
                _selectedChar = value;
                RaisePropertyChanged();
            }
        }

        private bool _customFallback;
        public bool CustomFallback
        {
            get => _customFallback;
            set
            {
                _customFallback = value;
                RaisePropertyChanged();
                // Every set, even to the same value, refills the page.
                FillByPage();
            }
        }
        #endregion

        private Encoding Unicode = Encoding.Unicode;
        /// <summary>
        /// The UTF-16 little-endian encoding with the custom fallbacks; MyDecoderFallback turns
        /// each undecodable sequence into two U+FFFD chars.
        /// </summary>
        private Encoding MyUnicode = Encoding.GetEncoding("utf-16", new MyEncoderFallback(), new MyDecoderFallback());

        public UnicodeViewModel()
        {
            FillByPage();
        }

        /// <summary>
        /// From 4351 it wraps to 0. From 215 the next page, 216, is reserved, so it jumps to 224.
        /// </summary>
        public void NextPage()
        {
            int next = PageIndex + 1;

            if(next > MaxPage)
            {
                PageIndex = next - MaxPage - 1;
                return;
            }
            
            if(next >= MinReservedPage && next <= MaxReservedPage)
            {
                PageIndex = MaxReservedPage + 1;
                return;
            }

            PageIndex = next;
        }

        /// <summary>
        /// From 0 it wraps to 4351, and from 224 it jumps back to 215.
        /// </summary>
        public void PreviousPage()
        {
            int previous = PageIndex - 1;

            if (previous < MinPage)
            {
                PageIndex = previous + MaxPage + 1;
                return;
            }

            if (previous >= MinReservedPage && previous <= MaxReservedPage)
            {
                PageIndex = MinReservedPage - 1;
                return;
            }

            PageIndex = previous;
        }

        public void FillByPage()
        {
            // On a surrogate page, Chars keeps the previous page's contents.
            if (PageIndex >= MinReservedPage && PageIndex <= MaxReservedPage)
            {
                return;
            }

            Chars.Clear();
            for (int i = 0; i < PageSize; i++)
            {
                // Page 256 starts at 0x10000, so its entries go through the surrogate path.
                int charIndex = PageIndex * PageSize + i;
                var charItem = GetChar(charIndex);
                Chars.Add(charItem);
            }
        }

        public CharViewModel GetChar(int charIndex)
        {            
            // Below 0xD800, or from 0xDFFF through 0xFFFF, the value is built as one UTF-16 unit;
            // all other values, including 0x10000 and up, become a surrogate pair.
            if(charIndex < MinHighSurrogate || (charIndex >= MaxLowSurrogate && charIndex <= char.MaxValue))
            {
                return GetCharByVal(charIndex);
            }
            return GetCharByValWithSurrogate(charIndex);             
        }

        /// <summary>
        /// Low byte first: 0x3042 gives {0x42, 0x30}.
        /// </summary>
        public CharViewModel GetCharByVal(int charVal)
        {
            var code1 = (byte)(charVal & 0xff);
            var code2 = (byte)((charVal >> 8) & 0xff);
            var unicodeBytes = new byte[] {code1, code2};                        
            return new CharViewModel(CustomFallback ? MyUnicode.GetString(unicodeBytes) : Unicode.GetString(unicodeBytes), unicodeBytes);
        }

        /// <summary>
        /// Example: U+1F600 gives charVal2 0xF600, a high unit of 0xD83D and a low unit of 0xDE00,
        /// so the bytes are 3D D8 00 DE.
        /// </summary>
        public CharViewModel GetCharByValWithSurrogate(int charVal)
        {
            //Deduct 65536 (0x10000)
            var charVal2 = charVal - char.MaxValue - 1;
            //W1 = 1101 10yy yyyy yyyy (D800)
            var code1 = ((charVal2 >> 10) & 0x3ff) | MinHighSurrogate;
            //W2 = 1101 11xx xxxx xxxx (DC00)
            var code2 = (charVal2 & 0x3ff) | MinLowSurrogate;

            var xcode1 = (byte)(code1 & 0xff);
            var xcode2 = (byte)((code1 >> 8) & 0xff);
            var xcode3 = (byte)(code2 & 0xff);
            var xcode4 = (byte)((code2 >> 8) & 0xff);
            var unicodeBytes = new byte[] { xcode1, xcode2, xcode3, xcode4 };
            return new CharViewModel(CustomFallback ? MyUnicode.GetString(unicodeBytes) : Unicode.GetString(unicodeBytes), unicodeBytes);
        }
    }
}
