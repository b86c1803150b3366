/*
 * Enumeration of the pointer kinds an input can come from: touch, pen or mouse.
 */
namespace GALVENO.WSANative.Input
{
    public enum WSAInputType
    {
        Touch,
        Pen,
        Mouse,
    }
}
