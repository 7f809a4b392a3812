namespace Ixdelor.TrustFinger
{
    /// <summary>
    /// Finger position defined by ISO standard 
    /// </summary>
    public enum FingerPosition
    {
        /// <summary>
        /// left undefined. researved value from ISO
        /// </summary>
        UnKnow = 0,
        /// <summary>
        /// right hand thumb
        /// </summary>
        RightThumb = 1,
        /// <summary>
        /// right hand index finger
        /// </summary>
        RightIndexFinger = 2,
        /// <summary>
        /// right hand middle finger
        /// </summary>
        RightMiddleFinger = 3,
        /// <summary>
        /// right hand ring finger
        /// </summary>
        RightRingFinger = 4,
        /// <summary>
        /// right hand little finger
        /// </summary>
        RightLittleFinger = 5,
        /// <summary>
        /// left hand thumb
        /// </summary>
        LeftThumb = 6,
        /// <summary>
        /// left hand index finger
        /// </summary>
        LeftIndexFinger = 7,
        /// <summary>
        /// left hand middle finger
        /// </summary>
        LeftMiddleFinger = 8,
        /// <summary>
        /// left hand ring finger
        /// </summary>
        LeftRingFinger = 9,
        /// <summary>
        /// left hand little finger
        /// </summary>
        LeftLittleFinger = 10,
    }
}
