/*
 * Liveness verdict stored on each captured image; note TRUE is zero.
 */
namespace Ixdelor.TrustFinger
{
    public enum IsFakeFinger
    {
        TRUE = 0,
        FALSE = 1,
        UNKNOWN = 2
    }
}
