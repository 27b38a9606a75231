using System;
using System.Text;
using System.Collections.Generic;

namespace EncodingTool.Shared.ViewModels
{
    /// <summary>
    /// One displayed encoding. It holds the hex bytes of both texts and the hex range that matches
    /// the selection in each text.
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
        /// One entry per UTF-16 char of the text. Each entry is the offset in the hex text just
        /// past that char's bytes, at three hex characters per byte.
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
        /// Maps a char selection in text 1 onto the hex text. Example in UTF-8 with "aé": the
        /// entries are 3 and 9, so selecting char 1 with length 1 gives start 3, end 8 and length
        /// 5, which covers "C3 A9". An empty selection at position 0 and an empty conversion are
        /// both ignored.
        /// </summary>
        public void Selection1Changed(int start, int length)
        {
            if (lstText1Indexes.Count == 0) { return; }

            if (start == 0 && length == 0) { return; }
            int selStart = start == 0 ? 0 : lstText1Indexes[start - 1];            
            // Subtracting 1 drops the separator space after the last selected byte. An empty
            // selection ends where it starts, so it selects no hex.
            // Needs start + length within the offset list; the list must match the text the
            // selection came from.
            int selEnd = length == 0 ? selStart : lstText1Indexes[start + length - 1] - 1;

            Selection1Start = selStart;
            Selection1Length = selEnd - selStart;            
        }

        public void Selection2Changed(int start, int length)
        {
            if (lstText2Indexes.Count == 0) { return; }

            if (start == 0 && length == 0) { return; }
            int selStart = start == 0 ? 0 : lstText2Indexes[start - 1];
            int selEnd = length == 0 ? selStart : lstText2Indexes[start + length - 1] - 1;

            Selection2Start = selStart;
            Selection2Length = selEnd - selStart;
        }

        /// <summary>
        /// Encodes text 1 with this encoding, then rebuilds the char-to-hex offset table. A null
        /// text clears the hex view but leaves the old table in place.
        /// </summary>
        public void ConvertText(string text)
        {
            if (text == null)
            {
                HexText = string.Empty;
                HexLength = 0;
                return;
            }

            byte[] bytes = Encoding.GetBytes(text);
            HexText = bytes.ToHex();
            HexLength = bytes.Length;

            lstText1Indexes.Clear();
            char[] chars = text.ToCharArray();
            int byteIndex = 0;
            for (int i = 0; i < chars.Length; i++)
            {
                // Bytes are counted one UTF-16 char at a time, so each table entry matches one
                // caret position in the text box.
                // A surrogate pair is measured whole: its high surrogate adds no bytes and its low
                // surrogate adds the pair's.
                int count = Encoding.GetByteCount(chars, i, 1);
                if (char.IsSurrogatePair(text, i)) { count = 0; }
                else if (i > 0 && char.IsSurrogatePair(text, i - 1)) { count = Encoding.GetByteCount(chars, i - 1, 2); }
                // A running total in hex characters: a one-byte char adds 3 and a two-byte char
                // adds 6.
                // Three characters per byte: two hex digits plus a separator. The line break after
                // every 32 bytes is not counted.
                byteIndex += count * 3;  // each byte takes 3 chars in the hex text, ex:'7F '
                lstText1Indexes.Add(byteIndex);                            
            }
        }

        /// <summary>
        /// Does the same as ConvertText for text 2, using its own table so the two selections stay
        /// independent.
        /// </summary>
        public void ConvertText2(string text)
        {
            if (text == null)
            {
                HexText2 = string.Empty;
                HexLength2 = 0;
                return;
            }

            byte[] bytes = Encoding.GetBytes(text);
            HexText2 = bytes.ToHex();
            HexLength2 = bytes.Length;

            lstText2Indexes.Clear();
            char[] chars = text.ToCharArray();
            int byteIndex = 0;
            for (int i = 0; i < chars.Length; i++)
            {
                int count = Encoding.GetByteCount(chars, i, 1);
                if (char.IsSurrogatePair(text, i)) { count = 0; }
                else if (i > 0 && char.IsSurrogatePair(text, i - 1)) { count = Encoding.GetByteCount(chars, i - 1, 2); }
                byteIndex += count * 3;
                lstText2Indexes.Add(byteIndex);
            }
        }
    }
}
