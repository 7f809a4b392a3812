using System.IO;

namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// Image data of one capture, as the reader gave it.
    /// </summary>
    public abstract class FingerprintImage : IFingerprintImageData
    {
        protected FingerprintImage(byte[] imageData)
        {
            FingerprintImageData = imageData;
        }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public byte[] FingerprintImageData { get; private set; }
        /// <summary>
        /// Fake-finger result of the capture
        /// </summary>
        public IsFakeFinger FakeFingerStatus { get; internal set; }
        /// <summary>
        /// Write the image data to the file.
        /// </summary>
        public void Save(string fileName)
        {
            File.WriteAllBytes(fileName, FingerprintImageData);
        }
    }
}
