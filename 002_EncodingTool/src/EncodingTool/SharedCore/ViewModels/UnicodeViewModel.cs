using EncodingTool.Shared.ViewModels;
using EncodingTool.SharedCore.Fallback;

using System.Collections.ObjectModel;
using System.Text;

namespace EncodingTool.SharedCore.ViewModels
{
    /// <summary>
    /// Browses Unicode in 256-code-point pages, 0x000 to 0x10FF; surrogate pages D8 to DF are
    /// skipped.
    /// </summary>
    public class UnicodeViewModel : ViewModelBase
    {
        public ObservableCollection<CharViewModel> Chars { get; set; } = new ObservableCollection<CharViewModel>();

        private Encoding Unicode = Encoding.Unicode;
        /// <summary>
        /// The UTF-16 variant with custom fallbacks, used only when CustomFallback is set.
        /// </summary>
        private Encoding MyUnicode = Encoding.GetEncoding("utf-16", new MyEncoderFallback(), new MyDecoderFallback());


        public static readonly int MinValue = 0;
        public static readonly int MaxValue = 0X10FFFF;
        /// <summary>
        /// 每页字符数
        /// </summary>
        public static readonly int PageSize = 0X100;
        public static readonly int MinHighSurrogate = 0XD800;
        public static readonly int MaxHighSurrogate = 0XDBFF;
        public static readonly int MinLowSurrogate = 0XDC00;
        public static readonly int MaxLowSurrogate = 0XDFFF;
        public static readonly int MinReservedPage = 0XD8;
        public static readonly int MaxReservedPage = 0XDF;
        public static readonly int MinPage = 0;
        public static readonly int MaxPage = 0x10FF;

        public UnicodeViewModel()
        {
            FillByPage();
        }

        /// <summary>
        /// When focused the page box shows a plain decimal number for editing; otherwise it shows a
        /// hex label.
        /// </summary>
        private bool _isFocused;
        public bool IsFocused
        {
            get => _isFocused;
            set
            {
                if (_isFocused == value)
                {
                    return;
                }
                _isFocused = value;
                if (value)
                {
                    RaisePropertyChanged("PageText");
                }
            }
        }

        private string _pageText;
        public string PageText
        {
            get
            {
                if (IsFocused)
                {
                    return PageIndex.ToString();
                }

                // Example: page 0x32 shows "U+32xx".
                return $"U+{PageIndex:X2}xx";
            }
            set
            {
                _pageText = value;
                // Parsed as decimal, so the value shown while focused must round-trip; text that
                // is not a number throws.
                PageIndex = int.Parse(_pageText);
                RaisePropertyChanged();
            }
        }

        private int _pageIndex = 50;
        public int PageIndex
        {
            get => _pageIndex;
            set
            {
                if (_pageIndex == value)
                {
                    return;
                }

                _pageIndex = value;
                RaisePropertyChanged();
                RaisePropertyChanged("PageText");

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
                FillByPage();
            }
        }

        /// <summary>
        /// Wraps from the last page to 0 and jumps over the reserved surrogate pages to E0.
        /// </summary>
        public void NextPage()
        {
            int page = PageIndex + 1;


            if (page > MaxPage)
            {
                PageIndex = page - MaxPage - 1;
                return;
            }

            if (page >= MinReservedPage && page <= MaxReservedPage)
            {
                PageIndex = MaxReservedPage + 1;
                return;
            }

            PageIndex = page;
        }

        /// <summary>
        /// Wraps from page 0 to 0x10FF and jumps back over the reserved pages to D7.
        /// </summary>
        public void PreviousPage()
        {
            int page = PageIndex - 1;

            if (page < MinPage)
            {
                PageIndex = page + MaxPage + 1;
                return;
            }

            if (page >= MinReservedPage && page <= MaxReservedPage)
            {
                PageIndex = MinReservedPage - 1;
                return;
            }

            PageIndex = page;
        }

        public void FillByPage()
        {
            // Reserved pages keep the previous page's chars on display.
            if (PageIndex >= MinReservedPage && PageIndex <= MaxReservedPage)
            {
                return;
            }

            Chars.Clear();
            for (int charIndex = 0; charIndex < 0x100; charIndex++)
            {
                // Example: page 0x32 and index 5 give code point 0x3205.
                int charVal = (PageIndex * 0x100) + charIndex;
                CharViewModel charVM = GetChar(charVal);
                Chars.Add(charVM);
            }
        }

        /// <summary>
        /// Code points above 0xFFFF are built from a surrogate pair; the others use one UTF-16
        /// unit.
        /// </summary>
        public CharViewModel GetChar(int charIndex)
        {
            if (charIndex >= MinHighSurrogate &&
                (charIndex < MaxLowSurrogate ||
                charIndex > ushort.MaxValue))
            {
                return GetCharByValWithSurrogate(charIndex);
            }
            else
            {
                return GetCharByVal(charIndex);
            }
        }

        public CharViewModel GetCharByVal(int charVal)
        {
            // Little-endian UTF-16 unit: low byte first, as Encoding.Unicode expects.
            byte lo = (byte)(charVal & 0xFF);
            byte high = (byte)((charVal >> 8) & 0xFF);
            byte[] data = new byte[] { lo, high };

            var charBytes = CustomFallback
                ? MyUnicode.GetString(data)
                : Unicode.GetString(data);

            return new CharViewModel(charBytes, data);
        }

        public CharViewModel GetCharByValWithSurrogate(int charVal)
        {
            // Standard UTF-16 split: example 0x1F600 gives high 0xD83D and low 0xDE00, stored as
            // bytes 3D D8 00 DE.
            int surrogate = charVal - 0x10000;
            int high = (((surrogate >> 10) & 0x3FF) | 0xD800);
            int low = ((surrogate & 0x3FF) | 0xDC00);

            byte lo1 = (byte)(high & 0xFF);
            byte lo2 = (byte)((high >> 8) & 0xFF);
            byte high1 = (byte)(low & 0xFF);
            byte high2 = (byte)((low >> 8) & 0xFF);

            byte[] data = new byte[] { lo1, lo2, high1, high2 };

            var charBytes = CustomFallback
                ? MyUnicode.GetString(data)
                : Unicode.GetString(data);

            return new CharViewModel(charBytes, data);
        }
    }
}
