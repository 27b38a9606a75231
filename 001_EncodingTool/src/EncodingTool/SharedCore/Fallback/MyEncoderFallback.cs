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
}
