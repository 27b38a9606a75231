using System.Collections.Generic;
using System.Text;

namespace EncodingTool.Shared.ViewModels
{
    /// <summary>
    /// One row per displayed encoding: the hex of both input texts and the hex range to highlight
    /// for each text selection.
    /// </summary>
    public class EncodingViewModel : ViewModelBase
    {
        public Encoding Encoding { get; set; }

        public string EncodingName { get; set; }

        public string HeaderName { get; set; }

        public string PropText { get; set; }

        private string _hexText;
        public string HexText
        {
            get => _hexText;
            set
            {
                _hexText = value;
                RaisePropertyChanged();
            }
        }

        private int _hexLength;
        public int HexLength
        {
            get => _hexLength;
            set
            {
                _hexLength = value;
                RaisePropertyChanged();
            }
        }

        private string _hexText2;
        public string HexText2
        {
            get => _hexText2;
            set
            {
                _hexText2 = value;
                RaisePropertyChanged();
            }
        }

        private int _hexLength2;
        public int HexLength2
        {
            get => _hexLength2;
            set
            {
                _hexLength2 = value;
                RaisePropertyChanged();
            }
        }

        private int _selection1Length;
        public int Selection1Length
        {
            get => _selection1Length;
            set
            {
                _selection1Length = value;
                RaisePropertyChanged();
            }
        }

        private int _selection1Start;
        public int Selection1Start
        {
            get => _selection1Start;
            set
            {
                _selection1Start = value;
                RaisePropertyChanged();
            }
        }

        private int _selection2Length;
        public int Selection2Length
        {
            get => _selection2Length;
            set
            {
                _selection2Length = value;
                RaisePropertyChanged();
            }
        }

        private int _selection2Start;
        public int Selection2Start
        {
            get => _selection2Start;
            set
            {
                _selection2Start = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Running end offsets in the hex text, one per char of the first text; entry i is where
        /// char i's bytes end, counted at 3 characters per byte.
        /// </summary>
        private List<int> lstText1Indexes = new List<int>();

        private List<int> lstText2Indexes = new List<int>();

        public EncodingViewModel(Encoding encoding)
        {
            Encoding = encoding;
            EncodingName = encoding.EncodingName;
            HeaderName = encoding.HeaderName;

            PropText = encoding.ToPropertyText();
        }

        /// <summary>
        /// Maps a char selection in the first text to a hex selection. Returns before any text was
        /// converted, and for an empty selection at the start.
        /// </summary>
        public void Selection1Changed(int start, int length)
        {
            if (lstText1Indexes.Count == 0)
            {
                return;
            }

            if (start == 0 && length == 0)
            {
                return;
            }

            // Example: chars encoded as 1 and 2 bytes give offsets [3, 9]; selecting the second
            // char gives start 3, end 8, length 5, dropping the trailing space.
            int newStart = start == 0
                ? 0
                : lstText1Indexes[start - 1];
            // Needs start + length within the offset list; the list must match the text the
            // selection came from.
            int newEnd = lstText1Indexes[start + length - 1] - 1;

            Selection1Start = newStart;
            Selection1Length = newEnd - newStart;
        }

        public void Selection2Changed(int start, int length)
        {
            if (lstText2Indexes.Count == 0)
            {
                return;
            }

            if (start == 0 && length == 0)
            {
                return;
            }

            int newStart = start == 0
                ? 0
                : lstText2Indexes[start - 1];
            int newEnd = lstText2Indexes[start + length - 1] - 1;

            Selection2Start = newStart;
            Selection2Length = newEnd - newStart;
        }

        /// <summary>
        /// Converts the first text to hex and rebuilds the char-to-offset map; a null text clears
        /// the hex but leaves the old offsets.
        /// </summary>
        public void ConvertText(string text)
        {
            if (text == null)
            {
                HexText = string.Empty;
                HexLength = 0;
                return;
            }

            var bytes = Encoding.GetBytes(text);
            HexText = bytes.ToHex();
            HexLength = bytes.Length;


            lstText1Indexes.Clear();
            char[] chars = text.ToCharArray();
            int temp = 0;
            for (int i = 0; i < chars.Length; i++)
            {
                // Counts each UTF-16 char on its own, so a surrogate pair is measured as two
                // separate chars.
                var count = Encoding.GetByteCount(chars, i, 1);
                // Three characters per byte: two hex digits plus a separator. The line break after
                // every 32 bytes is not counted.
                temp += count * 3;
                lstText1Indexes.Add(temp);
            }
        }

        /// <summary>
        /// Same as ConvertText, for the second text and its own offset list.
        /// </summary>
        public void ConvertText2(string text)
        {
            if (text == null)
            {
                HexText2 = string.Empty;
                HexLength2 = 0;
                return;
            }

            var bytes = Encoding.GetBytes(text);
            HexText2 = bytes.ToHex();
            HexLength2 = bytes.Length;


            lstText2Indexes.Clear();
            char[] chars = text.ToCharArray();
            int temp = 0;
            for (int i = 0; i < chars.Length; i++)
            {
                var count = Encoding.GetByteCount(chars, i, 1);
                temp += count * 3;
                lstText2Indexes.Add(temp);
            }
        }
    }
}
