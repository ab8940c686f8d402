using System;
using System.Collections.Generic;
using System.IO.Ports;
using Microsoft.Win32;

namespace MaskFit02
{
    /// <summary>
    /// The units' USB serial adapters (Silicon Labs CP210x). The driver records each adapter it
    /// has seen under its serial number with the port name it was given; a port is free when it
    /// is present now and no connected unit holds it.
    /// </summary>
    public static class CommCP2102
    {
        private const string UsbKey = @"SYSTEM\CurrentControlSet\Enum\USB\VID_10C4&PID_EA60";

        public static List<string> FreeSerialPortNames = new List<string>();
        public static List<string> CP2102RegkeyPortNames = new List<string>();
        public static List<string> CP2102RegkeySerialNames = new List<string>();

        /// <summary>
        /// Reads the driver's registry entries again and returns the number of free ports.
        /// </summary>
        public static int GetFreeSerialPort()
        {
            CP2102RegkeyPortNames.Clear();
            CP2102RegkeySerialNames.Clear();
            FreeSerialPortNames.Clear();
            using (RegistryKey usb = Registry.LocalMachine.OpenSubKey(UsbKey))
            {
                foreach (string serial in usb == null ? new string[0] : usb.GetSubKeyNames())
                {
                    using (RegistryKey param = usb.OpenSubKey(serial + @"\Device Parameters"))
                    {
                        string port = param == null ? null : param.GetValue("PortName") as string;
                        if (string.IsNullOrEmpty(port)) continue;
                        CP2102RegkeyPortNames.Add(port);
                        CP2102RegkeySerialNames.Add(serial);
                    }
                }
            }

            string[] present = SerialPort.GetPortNames();
            foreach (string port in CP2102RegkeyPortNames)
            {
                bool used = Array.IndexOf(present, port) < 0 || FreeSerialPortNames.Contains(port);
                for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
                {
                    if (CommServer.UnitInfo[ch] != null && CommServer.UnitInfo[ch].Connect && CommServer.UnitInfo[ch].PortName == port) used = true;
                }
                if (!used) FreeSerialPortNames.Add(port);
            }
            return FreeSerialPortNames.Count;
        }
    }
}
