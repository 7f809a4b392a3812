using System;

namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// finger comparison machanism. use standard algorithm 
    /// </summary>
    public class TrustFingerVerify : IDisposable
    {
        /// <summary>
        /// Native finger comparison machanism Handle.
        /// </summary>
        IntPtr algorithmHandle = IntPtr.Zero;
        /// <summary>
        /// Each instance creates its own algorithm context for comparing templates without an open
        /// device. Dispose releases it.
        /// </summary>
        public TrustFingerVerify()
        {
            int returnCode = NativeMethod.ARAFPSCAN_CreateAlgorithmContext(ref this.algorithmHandle);
            if (returnCode != (int)TrustFingerErrorCode.OK)
            {
                throw new TrustFingerException(returnCode);
            }
        }

        /// <summary>
        /// 比较两个指纹特征
        /// </summary>
        /// <param name="level">匹配阈值级别</param>
        /// <param name="source">模板1</param>
        /// <param name="target">模板2</param>
        /// <returns></returns>
        public VerifyResult Verify(int level, byte[] source, byte[] target)
        {
            if (source == null || target == null)
            {
                throw new ArgumentNullException("fearture could not be null");
            }
            VerifyResult result = new VerifyResult();
            int similarity = 0;
            int isMatch = 0;
            // The same native verify used by TrustFingerDevice, but called with the algorithm
            // handle instead of a device handle.
            int returnCode = NativeMethod.ARAFPSCAN_Verify(this.algorithmHandle, level, source, target, out similarity, out isMatch);

            if (returnCode == (int)TrustFingerErrorCode.OK)
            {
                result.Similarity = similarity;
                result.IsMatch = isMatch == 1;
            }
            else if (returnCode == (int)TrustFingerErrorCode.VerifyFail)
            {
                result.Similarity = similarity;
                result.IsMatch = isMatch == 1;
            }
            else
            {
                throw new TrustFingerException(returnCode);
            }
            return result;
        }
        /// <summary>
        /// Release the native algorithm context; a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.algorithmHandle != IntPtr.Zero)
            {
                NativeMethod.ARAFPSCAN_DestroyAlgorithmContext(ref this.algorithmHandle);
                this.algorithmHandle = IntPtr.Zero;
            }
        }
    }
}
