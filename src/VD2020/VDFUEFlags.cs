/*
 * Bit flags for VD FUE steps; All sets every non-sign bit.
 */
namespace VD2020
{
    public enum VDFUEFlags
    {
        None,
        VD2020_FueLevel = 1 << 0,
            
        All = int.MaxValue
    }
}
