namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// Width and Height give the pixel size of the image the data came from.
    /// </summary>
    internal interface IFingerprintImageData
    {
        /// <summary>
        /// image width
        /// </summary>
        int Width { get; }
        /// <summary>
        /// image height
        /// </summary>
        int Height { get; }
        /// <summary>
        /// raw data of fingerprint
        /// </summary>
        byte[] FingerprintImageData { get; }
        /// <summary>
        /// save raw data into raw file
        /// </summary>
        void Save(string fileName);


    }
}
