/*
 * Runs a TCP listener on the chosen network adapter's address and configured port, and keeps
 * per-unit client connections, streams and receive buffers in static lists indexed by unit number.
 * Init starts the listener and creates each channel's byte buffer and lock. ConnectWaitNetwork
 * then polls for a pending connection and, once one is accepted, fills that unit's client,
 * endpoint and stream slots. Send writes a string ended by CR, and Recv returns at most one
 * CR-terminated line per call, taking it from bytes already buffered or else reading what the
 * socket has available through RecvDataLine. Exit closes the clients of units marked in use and
 * then stops the listener.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;

namespace MaskFit02
{
    class CommTCP
    {
        /// <summary>
        /// Set by StartUpTcpServer; stays null if adapter selection fails before the listener is
        /// built, which CloseTcpServer treats as nothing to stop.
        /// </summary>
        public static TcpListener TcpServer = null;

        /// <summary>
        /// These per-unit lists start with four entries, so any unit number used with them must be
        /// below four.
        /// </summary>
        public static List<TcpClient> Client
            = new List<TcpClient>() { null, null, null, null };
        public static List<string> ClientIPaddress
            = new List<string>() { "", "", "", "" };
        public static List<int> ClientPortNo
            = new List<int>() { -1, -1, -1, -1 };
        public static List<NetworkStream> ClientStream
            = new List<NetworkStream>() { null, null, null, null };
        public static List<Thread> ThreadServer
            = new List<Thread>() { null, null, null, null };

        public static volatile List<bool> ServerThreadFlag = new List<bool>{ false, false, false, false };
        /// <summary>
        /// Set by Send and Recv when the stream or socket throws IOException or
        /// ObjectDisposedException; cleared by Init and Exit.
        /// </summary>
        public static List<bool> TcpErrOccurrFlag
            = new List<bool>() { false, false, false, false };

        public static List<string> RecvBuff
            = new List<string>() { null, null, null, null };

        /// <summary>
        /// Holds received bytes until a CR arrives, so a line split over several reads is joined
        /// here. Entries are created in Init, so Recv and RecvDataLine need Init to have run first.
        /// </summary>
        public static List<byte>[] RecvByteBuff = new List<byte>[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// RecvDataLine takes this lock around its appends, its CR search and each byte read.
        /// </summary>
        public static object[] RecvByteBuffLock = new object[(int)UnitEnum.ENUM_MAX];

        public static bool Init()
        {
            //サーバを起動
            bool ret = false;
            // The listener is started before the buffers are created, and the buffers are created
            // even when start-up fails.
            ret = StartUpTcpServer();

            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)                
            {
                RecvByteBuff[ch] = new List<byte>();
                RecvBuff[ch] = "";
                RecvByteBuffLock[ch] = new object();

                //通信エラーフラグをOffする。
                TcpErrOccurrFlag[ch] = false;
            }
            return ret;
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <returns></returns>
        public static bool Exit()
        {
            //使用している場合は接続を解除する。
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                // Units never set up have a null UnitInfo entry and are skipped.
                if (CommServer.UnitInfo[ch] != null 
                    && CommServer.UnitInfo[ch].Use == true)
                {
                    // Cleared before the disconnect so the flag does not carry over once the unit
                    // is released.
                    TcpErrOccurrFlag[ch] = false;

                    DisConnectClient(ch);
                }
            }

            //サーバの終了
            return CloseTcpServer();
        }

        /// <summary>
        /// サーバを起動する
        /// </summary>
        /// <returns></returns>
        public static bool StartUpTcpServer()
        {
            //NICを選択してください。
            int ret = CommNic.SearchCurrentNetworkAdapter();

            // A negative result means no adapter was selected, so there is no local address to
            // bind.
            if (ret < 0)
            {
                return false;
            }

            //サーバーを起動してクライアントからの接続を待ちます。  
            System.Net.IPAddress localIP = CommNic.CurrentNicAdapter.IPaddress;
            int port = Msr.Setting.CurrentIP_PortNo;
            try
            {
                TcpServer = new TcpListener(localIP, port);
                // Binding fails, for example, if the port is already in use; the exception is
                // caught and reported as false.
                TcpServer.Start();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// サーバを終了する
        /// </summary>
        /// <returns></returns>
        public static bool CloseTcpServer()
        {
            // Nothing was started, so there is nothing to stop and the call counts as success.
            if (TcpServer == null)
            {
                return true;
            }
            try
            {
                TcpServer.Stop();
            }
            catch (SocketException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ソケット通信切断
        /// </summary>
        /// <returns></returns>
        public static bool DisConnectClient(int UnitNo)
        {
            try
            {
                //サーバーからクライアントへの通信を終了する
                Client[UnitNo].Close();
            }
            catch (SocketException)
            {
                return false;
            }
            //使用中フラグをOff
            CommServer.UnitInfo[UnitNo].Use = false;
            return true;
        }

        /// <summary>
        /// クライアントからの接続を待つ
        /// </summary>
        /// <returns></returns>
        public static bool ConnectWaitNetwork(int UnitNo)
        {
            bool ret = false;
            try
            {
                // Pending does not block, so the caller polls this method until it returns true.
                // If the listener is not started, Pending throws and this returns false.
                ret = TcpServer.Pending();
            }
            catch (Exception)
            {
                return false;
            }
            if (ret == false)
            {
                return false;
            }
            //接続要求が有ったので完了する
            try
            {
                // Pending has already reported a queued request, so this accept returns without
                // waiting for a new connection.
                Client[UnitNo] = TcpServer.AcceptTcpClient();
            }
            catch(Exception)
            {
                return false;
            }

            //クライアント情報を取得
            ClientIPaddress[UnitNo] = (((IPEndPoint)Client[UnitNo].Client.RemoteEndPoint).Address.ToString());
            ClientPortNo[UnitNo] = (((IPEndPoint)Client[UnitNo].Client.RemoteEndPoint).Port);
            ClientStream[UnitNo] = Client[UnitNo].GetStream();

            // Both timeouts are 10000 ms (10 s), limiting how long a blocking Read or Write on
            // this stream can wait.
            ClientStream[UnitNo].ReadTimeout = 10000;
            ClientStream[UnitNo].WriteTimeout = 10000;
            return true;
        }

        /// <summary>
        /// 改行単位でデータを読み込む
        /// </summary>
        /// <returns></returns>
        public static bool RecvDataLine(int ch, ref string RecvStr)
        {
            //受信したデータを取得
            int RecvDataSize = -1;

            try
            {
                if (Client[ch].Connected == false)
                {
                }
                if (ClientStream[ch].CanRead == false)
                {
                }
                // Available gives the bytes readable without blocking; zero means nothing to do
                // and returns true with RecvStr unchanged.
                RecvDataSize = Client[ch].Available;
            }
            catch (Exception)
            {
                return false;
            }
            if (RecvDataSize < 0)
            {
                return false;
            }
            if (RecvDataSize == 0)
            {
                return true;
            }

            byte[] RecvArray = new byte[RecvDataSize];

            int DataLen = 0;
            try
            {
                // Reads at most the available count, and may return fewer bytes than requested.
                DataLen = ClientStream[ch].Read(RecvArray, 0, RecvDataSize);
            }
            catch (Exception)
            {
                return false;
            }

            if (DataLen < 1)
            {
                return false;
            }

            //受信データをバッファに取得する。
            for(int i=0; i<DataLen; i++)
            {
                lock(RecvByteBuffLock[ch])
                {
                    RecvByteBuff[ch].Add(RecvArray[i]);
                }
            }

            //改行までの文字数を検索する
            int ByteCntPositionCR = -1;
            lock (RecvByteBuffLock[ch])
            {
                ByteCntPositionCR = RecvByteBuff[ch].IndexOf(0x0d);
            }
            // Returns false when no CR is buffered yet, and also when the CR is the first byte. In
            // that case the CR stays in the buffer, and Recv's buffered path will take it as an
            // empty line on its next call.
            if (ByteCntPositionCR < 1)
            {
                return false;
            }

            //CR(0x0d)を除去
            string RecvStr_work = "";
            // Example: buffered bytes 'O','K',0x0D,'X' give a CR index of 2, the string "OK", and
            // RemoveRange(0, 3) leaves 'X' for the next line.
            for (int j = 0; j < ByteCntPositionCR; j++)
            {
                byte RecvByte = 0;
                lock (RecvByteBuffLock[ch])
                {
                    RecvByte = RecvByteBuff[ch][j];
                }
                if (RecvByte != 0x0d
                 && RecvByte != 0x0a)
                {
                    // Each byte becomes one char by its numeric value, so a multi-byte UTF-8
                    // character becomes several separate chars.
                    RecvStr_work += Convert.ToString((char)RecvByte);
                }
            }
            RecvStr = RecvStr_work;

            //返却する文字列を受信データから削除。
            RecvByteBuff[ch].RemoveRange(0, ByteCntPositionCR + 1);
            return true;
        }

        /// <summary>
        /// データを送信する
        /// </summary>
        /// <returns></returns>
        public static bool Send(int ch, string SendStr)
        {
            //送信するデータが無い場合は処理終了
            if (SendStr.Length < 1)
            {
                return true;
            }

            //改行(CR) \r を末尾に付加する
            byte[] QuerySendArray = Encoding.UTF8.GetBytes(SendStr + "\r");

            //PCからユニットに要求を送る
            try
            {
                ClientStream[ch].Write(QuerySendArray, 0, QuerySendArray.Length);
            }
            catch (System.IO.IOException)
            {
                // Only I/O and disposed-stream failures set the error flag; other exceptions just
                // return false.
                TcpErrOccurrFlag[ch] = true;    //通信エラーフラグを立てる。
                return false;
            }
            catch (System.ObjectDisposedException)
            {
                TcpErrOccurrFlag[ch] = true;    //通信エラーフラグを立てる。
                return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 受信要求
        /// </summary>
        /// <param name="RecvStr"></param>
        /// <returns></returns>
        public static bool Recv(int ch, ref string RecvStr)
        {
            RecvStr = "";
            //改行までの文字数を検索する
            int ByteCntPositionCR = RecvByteBuff[ch].IndexOf(0x0d);
            // A complete line already in the buffer is returned without touching the socket, so
            // bytes left from an earlier read are handled first.
            if (ByteCntPositionCR >= 0)
            {
                //CR(0x0d)を除去
                string RecvStr_Work = "";
                for (int i = 0; i < ByteCntPositionCR; i++)
                {
                    byte RecvByte = RecvByteBuff[ch][i];
                    if (RecvByte != 0x0d
                     && RecvByte != 0x0a)
                    {
                        RecvStr_Work += Convert.ToString((char)RecvByte);
                    }
                }
                //暫定対応
                RecvStr_Work = RecvStr_Work.Replace("AT+SN=0", "");

                RecvStr = RecvStr_Work;

                //返却する文字列を受信データから削除。
                RecvByteBuff[ch].RemoveRange(0, ByteCntPositionCR + 1);
                return true;
            }

            //受信バッファをサーババッファにコピーする
            int DataLen = -1;
            try
            {
                DataLen = Client[ch].Available;
            }
            catch (System.IO.IOException)
            {
                TcpErrOccurrFlag[ch] = true;    //通信エラーフラグを立てる。
                return false;
            }
            catch (System.ObjectDisposedException)
            {
                TcpErrOccurrFlag[ch] = true;    //通信エラーフラグを立てる。
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            // No bytes waiting is normal: the method returns true with RecvStr empty, so callers
            // must check for an empty string.
            if(DataLen < 1)
            {
                return true;    //正常。データ無し。
            }
            string StrBuff = "";
            bool ret = RecvDataLine(ch, ref StrBuff);
            // The same text is stripped from lines read from the socket, matching the buffered
            // path above.
            StrBuff = StrBuff.Replace("AT+SN=0", "");
            if (ret == false)
            {
                return false;
            }
            // An empty line after stripping also returns true with RecvStr left empty.
            if (String.IsNullOrEmpty(StrBuff) 
                || StrBuff.Length < 1)
            {
                return true;
            }

            RecvStr = StrBuff;
            return true;
        }

    }
}
