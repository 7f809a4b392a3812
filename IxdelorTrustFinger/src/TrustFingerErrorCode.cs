/*
 * Native return codes as named values; the wrappers cast them to int and compare them with each
 * native result. OK is zero, and LiveCaptureNotOpen is the only positive value. TrustFingerDevice
 * returns results for FakeFinger, UnknownFinger, NoFinger and VerifyFail instead of throwing.
 */
namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// 错误码.
    /// </summary>
    public enum TrustFingerErrorCode
    {
        OK = 0,
        LiveCaptureNotOpen = 11,
        /// <summary>
        /// 设备不存在
        /// </summary>
        DeviceNotExit = -100,
        /// <summary>
        /// 全局变量未初始化
        /// </summary>
        GloalInitNotCall = -102,
        SDKAlreadyInited = -115,
        FakeFinger = -130,
        UnknownFinger = -131,
        NoFinger = -132,
        /// <summary>
        /// 设备枚举失败
        /// </summary>
        DeviceEnumerateFail = -116,
        /// <summary>
        /// 设备没有打开
        /// </summary>
        DeviceNotOpen = -103,

        /// <summary>
        /// 设置假指纹检测模式失败
        /// </summary>
        EnableLFDFail = -129,
        ExtractFeatureFail = -221,
        CaptureFail = -112,
        Timeout = -113,
        GeneralizeTemplateFail = -222,
        VerifyFail = -230,
        NotSupported = -902,
        ArgumentError = -900,
        WSQNotSupport = -201,
        UnKonw = -999
    }
}
