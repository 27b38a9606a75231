using System.Text;

namespace EncodingTool.SharedCore.Fallback
{
    /// <summary>
    /// Decoder fallback that offers up to two replacement chars for bytes that cannot be decoded.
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
        }

        public override int Remaining => 2;

        public override bool Fallback(byte[] bytesUnknown, int index)
        {
            return true;
        }

        public override char GetNextChar()
        {
            return '\0';
        }

        public override bool MovePrevious()
        {
            return true;
        }
    }
}
