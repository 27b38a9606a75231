using System.Text;

namespace EncodingTool.SharedCore.Fallback
{
    /// <summary>
    /// Encoder fallback that reports zero replacement chars.
    /// </summary>
    public class MyEncoderFallback : EncoderFallback
    {
        public override int MaxCharCount => 0;

        public override EncoderFallbackBuffer CreateFallbackBuffer()
        {
            return new MyEncoderFallbackBuffer(this);
        }
    }

}
