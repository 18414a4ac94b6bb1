/*
 * Sequential cx and cy fields give a 32-bit width and height pair.
 */
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
    //SIZE構造体	-jet2用
    [StructLayout(LayoutKind.Sequential)]
    public struct SIZE
    {
        public int cx;
        public int cy;
    }
}
