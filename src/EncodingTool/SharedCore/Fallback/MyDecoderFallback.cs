/*
 * A decoder fallback that turns each byte sequence the decoder can't map into two U+FFFD
 * characters. The decoder calls Fallback, then draws chars through GetNextChar until it returns
 * U+0000; Remaining tells it how many are left.
 */
using System.Text;

namespace EncodingTool.SharedCore.Fallback
{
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

        private int _remaining;

        public override int Remaining => _remaining;

        public override bool Fallback(byte[] bytesUnknown, int index)
        {
            // The unknown bytes and their index are ignored, so every failure gives the same two
            // chars.
            _remaining = 2;
            return true;
        }

        public override char GetNextChar()
        {
            // Each replacement char produced here is U+FFFD; U+0000 tells the decoder there are no
            // more.
            if (_remaining == 0) { return '\0'; }
            _remaining--;
            return '\uFFFD';
        }

        public override bool MovePrevious()
        {
            return true;
        }
    }
}
