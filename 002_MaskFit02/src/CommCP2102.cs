using System.Collections.Generic;

namespace MaskFit02
{
    // PLACEHOLDER: issue 4 writes the real class.
    public static class CommCP2102
    {
        public static List<string> FreeSerialPortNames = new List<string>();
        public static List<string> CP2102RegkeyPortNames = new List<string>();
        public static List<string> CP2102RegkeySerialNames = new List<string>();

        public static int GetFreeSerialPort()
        {
            return 0;
        }
    }
}
