using System;
using System.Windows.Forms;
using Ixdelor.TrustFinger;

namespace Demo
{
    public class FormatHelper
    {
        /// <summary>
        /// Returns UnKnow when the name is not an enum member name; matching is case-sensitive.
        /// </summary>
        static public FingerPosition ConvertToFingerPosition(String name)
        {
            FingerPosition position = FingerPosition.UnKnow;
            // TryParse sets the out value to default on failure, so a failed parse gives the
            // enum's zero value, not the value assigned just above.
            Enum.TryParse(name, out position);
            return position;
        }

        /// <summary>
        /// Maps a position to its display label; UnKnow and any unlisted value give an empty
        /// string.
        /// </summary>
        public static string FormatFingerprintPosition(FingerPosition position)
        {
            switch (position)
            {
                case FingerPosition.UnKnow:
                    break;
                case FingerPosition.LeftIndexFinger:
                    return "Left Index Finger";
                case FingerPosition.LeftLittleFinger:
                    return "Left Little Finger";
                case FingerPosition.LeftMiddleFinger:
                    return "Left Middle Finger";
                case FingerPosition.LeftRingFinger:
                    return "Left Ring Finger";
                case FingerPosition.LeftThumb:
                    return "Left Thumb";
                case FingerPosition.RightIndexFinger:
                    return "Right Index Finger";
                case FingerPosition.RightLittleFinger:
                    return "Right Little Finger";
                case FingerPosition.RightMiddleFinger:
                    return "Right Middle Finger";
                case FingerPosition.RightRingFinger:
                    return "Right Ring Finger";
                case FingerPosition.RightThumb:
                    return "Right Thumb";
            }
            return string.Empty;
        }
    }
}
