using System.Text;

namespace EncodingTool.SharedCore.Fallback
{
    /// <summary>
    /// Decoder fallback that reports at most two chars for each invalid byte sequence.
    /// </summary>
    public class MyDecoderFallback : DecoderFallback
    {
        public override int MaxCharCount => 2;

        public override DecoderFallbackBuffer CreateFallbackBuffer()
        {
            return new MyDecoderFallbackBuffer(this);
        }
    }

    public class MyDecoderFallbackBuffer : DecoderFallbackBuffer
    {
        public MyDecoderFallbackBuffer(MyDecoderFallback fallback)
        {
            //empty
        }

        public override int Remaining => 2;

        public override bool Fallback(byte[] bytesUnknown, int index)
        {
            // Returning true tells the decoder this buffer supplies the replacement chars.
            return true;
        }

        public override char GetNextChar()
        {
            // Each replacement char produced here is U+0000.
            return '\0';
        }

        public override bool MovePrevious()
        {
            return true;
        }
    }
}
