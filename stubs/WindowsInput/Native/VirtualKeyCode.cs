// Stand-in for InputSimulator's WindowsInput.Native.VirtualKeyCode: the one key Rendanex sends, by its Windows virtual-key code.
namespace WindowsInput.Native
{
    public enum VirtualKeyCode
    {
        NUMPAD5 = 0x65,
    }
}
