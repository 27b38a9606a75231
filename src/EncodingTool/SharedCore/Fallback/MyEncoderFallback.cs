using System.Text;

namespace EncodingTool.SharedCore.Fallback
{
    /// <summary>
    /// Fallback whose buffers come from MyEncoderFallbackBuffer; this class only reports the size
    /// limit and creates buffers.
    /// </summary>
    public class MyEncoderFallback : EncoderFallback
    {
        /// <summary>
        /// <see cref="EncoderFallback.MaxCharCount"/>をオーバーライドします。
        /// </summary>
        public override int MaxCharCount
        {
            get
            {
                // Zero promises encoders that this fallback never yields replacement characters,
                // so no extra output space is reserved for it.
                return 0;
            }
        }

        /// <summary>
        /// <see cref="EncoderFallback.CreateFallbackBuffer"/>をオーバーライドします。
        /// </summary>
        /// <returns>生成した <seealso cref="MyEncoderFallbackBuffer"/> オブジェクトを返します。
        /// </returns>
        public override EncoderFallbackBuffer CreateFallbackBuffer()
        {
            return new MyEncoderFallbackBuffer(this);
        }
    }

    /// <summary>
    /// Encoder fallback buffer that supplies no replacement chars, so a char that can't be encoded
    /// is left out of the bytes.
    /// </summary>
    public class MyEncoderFallbackBuffer : EncoderFallbackBuffer
    {
        public MyEncoderFallbackBuffer(MyEncoderFallback fallback)
        {
            //empty
        }

        public override int Remaining => 0;

        public override bool Fallback(char charUnknown, int index)
        {
            // Returning false tells the encoder to ignore the char.
            return false;
        }

        public override bool Fallback(char charUnknownHigh, char charUnknownLow, int index)
        {
            return false;
        }

        public override char GetNextChar()
        {
            return '\0';
        }

        public override bool MovePrevious()
        {
            return false;
        }
    }
}
