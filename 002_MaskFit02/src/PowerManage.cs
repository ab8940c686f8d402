using System.Runtime.InteropServices;

namespace MaskFit02
{
    /// <summary>
    /// Keeps the PC from going to sleep while the program runs, and allows it again.
    /// </summary>
    public static class PowerManage
    {
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_CONTINUOUS = 0x80000000;

        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        public static void DisableSuspend_OFF()
        {
            SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED);
        }

        public static void EnableSuspend()
        {
            SetThreadExecutionState(ES_CONTINUOUS);
        }
    }
}
