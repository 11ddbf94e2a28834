/*
 * Reward element states; VDSaveItem reads unknown keys as Closed.
 */
namespace VD2020
{
    public enum UIVDElementState
    {
        Received,
        Opened,
        Closed
    }
}
