/*
 * Popup placement values passed to IClientImpl.SetGravityForPopups; no member equals zero.
 */
namespace GooglePlayGames.BasicApi
{
    public enum Gravity
    {
        TOP = 0x30,
        LEFT = 0x03,
        BOTTOM = 0x50,
        CENTER_HORIZONTAL = 0x01,
        RIGHT = 0x05,
    }
}
