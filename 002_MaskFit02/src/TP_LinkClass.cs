using System;
using System.Net.Sockets;
using System.Text;

namespace MaskFit02
{
    /// <summary>
    /// Client of the local network protocol of the TP-Link smart plug (or switch) that powers the
    /// particle generator: one JSON command over TCP port 9999, sent as a 4-byte big-endian length
    /// and the text enciphered with the plug's autokey XOR (first key 171, then each cipher byte).
    /// </summary>
    public class TP_LinkClass
    {
        public class TP_Link
        {
            private const int Port = 9999;
            private const int TimeoutMs = 2000;

            /// <summary>
            /// Switches the plug's relay: state 1 on, 0 off. A plug that cannot be reached or does
            /// not answer in time leaves the run going; the next call tries again.
            /// </summary>
            public void SendToSmartPlugOrSwitch(string ip, int state)
            {
                byte[] cmd = Encrypt("{\"system\":{\"set_relay_state\":{\"state\":" + state + "}}}");
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        if (!client.ConnectAsync(ip, Port).Wait(TimeoutMs))
                        {
                            return;
                        }
                        NetworkStream stream = client.GetStream();
                        stream.ReadTimeout = TimeoutMs;
                        stream.Write(cmd, 0, cmd.Length);
                        // The plug answers with its err_code in the same framing; waiting for it
                        // lets the plug act before the connection closes.
                        stream.Read(new byte[1024], 0, 1024);
                    }
                }
                catch (Exception)
                {
                }
            }

            private static byte[] Encrypt(string json)
            {
                byte[] plain = Encoding.UTF8.GetBytes(json);
                byte[] data = new byte[4 + plain.Length];
                data[0] = (byte)(plain.Length >> 24);
                data[1] = (byte)(plain.Length >> 16);
                data[2] = (byte)(plain.Length >> 8);
                data[3] = (byte)plain.Length;
                byte key = 171;
                for (int i = 0; i < plain.Length; i++)
                {
                    key = (byte)(key ^ plain[i]);
                    data[4 + i] = key;
                }
                return data;
            }
        }
    }
}
