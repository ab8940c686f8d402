/*
 * Static serial layer for up to four units, each reached through one channel index into
 * SerialPorts with a matching receive byte buffer in RecvByteBuff. Init must run first, because
 * until then SerialPorts is empty and the per-channel buffers are null. ConnectTry looks for the
 * device on a channel: it opens each free port from CommCP2102 with fixed settings and keeps the
 * first one that acknowledges a REMOTE0 command. Recv and RecvDataLine then pull
 * carriage-return-terminated lines out of that channel's buffer, and Send writes
 * carriage-return-terminated commands. Exit, SerialPortClose and SerialPortCloseAll release the
 * ports.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Collections.Generic;
using System.Text;


namespace MaskFit02
{
    /// <summary> シリアルポート通信 </summary>
    public class CommSERIAL
    {
        /// <summary> 接続されているシリアルポートのリスト </summary>
        public static List<String> PortStrList = new List<string>();


        //ユニット通信ポート
        /// <summary> 送受信用シリアルポートオブジェクト </summary>
        public static SerialPort SerialPort1 = new SerialPort();
        /// <summary> 送受信用シリアルポートオブジェクト </summary>
        public static  SerialPort SerialPort2 = new SerialPort();
        /// <summary> 送受信用シリアルポートオブジェクト </summary>
        public static  SerialPort SerialPort3 = new SerialPort();
        /// <summary> 送受信用シリアルポートオブジェクト </summary>
        public static  SerialPort SerialPort4 = new SerialPort();

        /// <summary> 送受信用シリアルポートリスト </summary>
        public static List<SerialPort> SerialPorts = new List<SerialPort>();
        /// <summary> 接続を試みたポート名称の情報 </summary>
        public static List<string> TryPortName = new List<string>() { null, null, null, null };
        /// <summary> 接続を試みたシリアル名称情報 </summary>
        public static List<string> TrySerialName = new List<string>() { null, null, null, null };
        /// <summary> 受信バッファ </summary>
        public static List<string> RecvBuff = new List<string>() { null, null, null, null };
        /// <summary> 受信バッファ </summary>
        public static List<byte>[] RecvByteBuff = new List<byte>[(int)UnitEnum.ENUM_MAX];
        /// <summary> シリアル受信バッファへのロックオブジェクト </summary>
        public static Object[] RecvByteBuffLock = new Object[(int)UnitEnum.ENUM_MAX];

        /// <summary>
        /// 通信初期化
        /// </summary>
        /// <returns>成否</returns>
        public static bool Init()
        {
            //ユニット件数分接続リストを作成
            SerialPorts.Clear();

            SerialPorts.Clear();		// RemoteSV
            // List position is the channel number used by every other method, so SerialPort1
            // serves channel 0, SerialPort2 serves channel 1, and so on.
            SerialPorts.Add(SerialPort1);
            SerialPorts.Add(SerialPort2);
            SerialPorts.Add(SerialPort3);
            SerialPorts.Add(SerialPort4);

            // Each channel gets a fresh empty byte buffer, so calling Init again discards any
            // unread bytes.
            for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
            {
                //受信バッファを作成する
                RecvByteBuff[i] = new List<byte>() { };
                RecvBuff[i] = "";

                //受信バッファへのロックオブジェクト
                RecvByteBuffLock[i] = new Object();
            }

            return true;
        }

        /// <summary>
        /// 終了
        /// </summary>
        /// <returns>成否</returns>
        public static bool Exit()
        {
            bool result = true;
            // Every port is tried even after one throws, and result turns false if any Close or
            // Dispose fails.
            for (int i = 0; i < SerialPorts.Count; i++)
            {
                try
                {
                    SerialPorts[i].Close();
                    SerialPorts[i].Dispose();
                }
                catch (Exception)
                {
                    result = false;
                }
            }
            // After the list is cleared, channel-indexed calls fail until Init fills it again;
            // SerialPortOpen reports that case as false instead of throwing.
            SerialPorts.Clear();
            return result;
        }

        /// <summary>
        /// シリアルポートオープン
        /// </summary>
        /// <param name="ch">ポート番号</param>
        /// <param name="PortNameStr">ポート名称</param>
        /// <returns>成否</returns>
        public static	bool	SerialPortOpen( int		ch		//ポート番号
								, string PortNameStr	//ポート名称
								)
		{
            SerialPort Sp;
            try
            {
                // An out-of-range ch throws here and is reported as failure.
                Sp = SerialPorts[ch];
            }
            catch
            {
                return false;
            }
            // PortName cannot be changed on an open SerialPort, so an open port is closed before
            // reconfiguring. DoEvents lets pending UI messages run meanwhile.
            if(Sp.IsOpen){
                Sp.Close();
                Application.DoEvents();
            }
            //固定値設定項目
            Sp.PortName     = PortNameStr;
            // ReadTimeout and WriteTimeout of -1 mean blocking reads and writes wait without
            // limit. NewLine "\r" matches the carriage return that Send appends and the line
            // parsing looks for.
            Sp.BaudRate     = 115200;
            Sp.Parity       = Parity.None;
            Sp.StopBits     = StopBits.One;
            Sp.Encoding     = System.Text.Encoding.GetEncoding("UTF-8");
            Sp.DtrEnable    = false;                              
            Sp.RtsEnable    = false;
            Sp.ReadTimeout  = -1;
            Sp.WriteTimeout = -1;
            Sp.ReadBufferSize  = 2048;
            Sp.WriteBufferSize = 2048;
            Sp.NewLine = "\r";

            try
            {
				//接続
                Sp.Open();
            }
            catch(Exception)
            {
				// An open failure, such as a busy or missing port, leaves the port closed but
				// keeps the new settings.
				return false;
            }
			return true;
		}

        /// <summary>
        /// シリアルポートクローズ
        /// </summary>
        /// <param name="ch">ポート番号</param>
        /// <returns>成否</returns>
        public static bool SerialPortClose(int ch)
        {
            // Unlike SerialPortOpen, the index is taken outside the try, so an out-of-range ch
            // throws to the caller.
            SerialPort Sp = SerialPorts[ch];
            try
            {
                //切断
                Sp.Close();
                Sp.Dispose();
            }
            catch (System.IO.IOException)
            {
                return false;
            }
            catch(Exception)
			{
                return false;
            }
			return true;
		}

        /// <summary>
        /// すべてのポートが接続されているかを確認
        /// </summary>
        /// <param name="Vol">ポート数</param>
        /// <returns>成否</returns>
        public static bool ConnectChkAll(int Vol)
        {
            bool ret = true;
            // Channels 0 to Vol-1 are all checked, even after a failure. ConnectChkEvery as shown
            // returns true, so the result is true.
            for (int i = 0; i < Vol; i++)
            {
                if(ConnectChkEvery(i) == false)
                {
                    ret = false;     //エラーが検出されたが、全項目分確認する
                }
            }
            return ret;
        }

        /// <summary>
        /// 個別ポートの接続確認（常に成功を返す）
        /// </summary>
        /// <param name="ch">ポート番号</param>
        /// <returns>成否</returns>
        public static bool ConnectChkEvery(int ch)
        {
			return true;
		}

        /// <summary>
        /// 切断されたポートへの接続
        /// </summary>
        /// <param name="ch">ポート番号</param>
        /// <returns>成否</returns>
        public static bool ConnectTry( int ch)
        {
            //空きシリアルポート番号を探す
            int freeser = CommCP2102.GetFreeSerialPort();
            // The returned value is used as a count: the names are read from
            // FreeSerialPortNames[0] to [count-1].
            if(freeser < 1)
            {
                return false;   //空きシリアルポートなし
            }
            //空きシリアルポートに対して総当たりチェック					
	        for ( int	k = 0; k < freeser; k++)
	        {
		        string	PortName = CommCP2102.FreeSerialPortNames[k];
				// On success the channel buffer is emptied, so the handshake reply is not mixed
				// with bytes left over from an earlier port.
				bool	IsOk = SerialPortOpen( ch, PortName);
				if(IsOk){
				    RecvByteBuff[ch].Clear();
				}else{
				    // A free port that fails to open (e.g. held by another program) is skipped, and
				    // the search goes on with the next free port.
				    continue;       //つなげず
				}
			
				if(IsOk == false){
					return false;
                }

                //Remoteコマンド送信(REMOTE0)
                lock (CommServer.CmdSendAckLock) {
                    // The lock on CommServer.CmdSendAckLock keeps this command/acknowledge
                    // exchange from interleaving with other exchanges that use the same lock.
                    // Success means CmdSendAck reported the REMOTEOK reply kind.
                    IsOk = CommUnit.CmdSendAck(ch, "REMOTE0", RecvKindEnum.REMOTEOK);
                }
                if (IsOk){
			        Msr.RemoteCommOn = false;
			        TryPortName[ch] = PortName;
				    //ポート名に対応するシリアル番号を取得
                    int idx = CommCP2102.CP2102RegkeyPortNames.IndexOf(PortName);

			        // The serial name is taken from the same index in CP2102RegkeySerialNames
			        // where the port name sits in CP2102RegkeyPortNames; the two lists are used as
			        // parallel.
			        TrySerialName[ch] = CommCP2102.CP2102RegkeySerialNames[idx];
				    return true;       //正常に空きポートがあった
                }
			
				// A port that opened but did not acknowledge is closed, and the loop moves on to
				// the next free port.
				Msr.RemoteCommOn = false;
				Application.DoEvents();

				//切断
				SerialPortClose(ch);

                Application.DoEvents();
        }
		
			// No free port answered the handshake, and every port that was tried has been closed
			// again.
			return false;
		}

        /// <summary>
        /// 受信データを行単位で取出し
        /// </summary>
        /// <param name="ch">ポート番号</param>
        /// <param name="RecvStr">受信文字列</param>
        /// <returns>成否</returns>
		public static	bool	RecvDataLine(	int		ch,			//ポート番号
									ref	string	RecvStr )
		{
			// Reads every pending byte, appends the bytes to the channel buffer and returns the
			// text before the first CR. Example: the buffer receives "OK\r\nAB", LinePos is 2,
			// RecvStr becomes "OK", and 3 bytes are removed, which leaves "\nAB"; the leading LF
			// is filtered out of the next line.
			int	 	RecvCnt		= -1;

			RecvStr	= "";
				 
	        try
	        {
                RecvCnt = SerialPorts[ch].BytesToRead;
	        }
	        catch(Exception)
	        {
	            return	false;	//受信不能
	        }
				 
			if(	RecvCnt < 0		)
	        {
				return	false;		//受信バッファ負数
			}
			if(	RecvCnt == 0		)
	        {
				// Returns true with an empty RecvStr even when the buffer already holds a complete
				// line, which is why Recv checks its buffer before calling here.
				return	true;		//受信データ無し
			}

			//受信データを配列に取り込む
	        byte[] Data = new byte[RecvCnt];
	        try
	        {
            	SerialPorts[ch].Read(Data, 0, RecvCnt);
            }
	        catch(Exception)
	        {
	            return	false;	//受信不能
        	}

            //受信バッファに追加
			int		i;
	        for (i = 0; i < Data.Length; i++)
	        {
                RecvByteBuff[ch].Add(Data[i]);      
	        }

			//受信バッファの０番目から改行位置を見つける
			int		LinePos = RecvByteBuff[ch].IndexOf(0x0d);

			//１行単位でString型に追加
			string	s = "";
	        // With no CR in the buffer, IndexOf gives -1, so this loop is skipped and
	        // RemoveRange(0, 0) removes nothing. The partial data stays buffered and RecvStr is
	        // "".
	        for (i=0;i<LinePos;i++)
	        {
				byte	cdata = RecvByteBuff[ch][i];
				if((cdata != 0x0d)&&(cdata != 0x0a)){
					// Each byte is cast to a char on its own, so multi-byte UTF-8 sequences are
					// not decoded. The port's UTF-8 Encoding is used by Write, not here.
					s += Convert.ToString((char)cdata);
				}
	        }
			RecvStr	=	s;
            RecvByteBuff[ch].RemoveRange(0, LinePos + 1);

	        return	true;
		}

        /// <summary>
        /// シリアルポート一斉クローズ
        /// </summary>
        /// <returns>成否</returns>
        public static bool SerialPortCloseAll()
        {
            // Only channels whose UnitInfo has Connect, SoftConnect and Use all set are closed.
            // Errors are ignored and the result is always true. Unlike Exit, the list is kept.
            for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
            {
                if (CommServer.UnitInfo[i].Connect &&
                    CommServer.UnitInfo[i].SoftConnect &&
                    CommServer.UnitInfo[i].Use)
                {
                    try
                    {
                        SerialPorts[i].Close();
                        SerialPorts[i].Dispose();
                    }
                    catch (Exception)
                    {
                    }

                    Application.DoEvents();
                }
            }

            return true;
        }

        /// <summary>
        /// シリアルポートの存在チェック
        /// </summary>
        /// <returns>ユニット番号</returns>
        /// <remarks>0-3:存在しないポートのユニット番号、CH_NON:すべて存在</remarks>
        public static UnitEnum SerialPortExistChk()
        {
            // Compares each active channel's PortName with the names the system reports now. The
            // first active channel whose port is gone is returned as its UnitEnum value.
            string[] SerialPortNameList = SerialPort.GetPortNames();

            for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
            {
                if (CommServer.UnitInfo[i].Connect &&
                    CommServer.UnitInfo[i].SoftConnect &&
                    CommServer.UnitInfo[i].Use)
                {
                    string SerialPortName = SerialPorts[i].PortName;
                    int idx = Array.IndexOf(SerialPortNameList, SerialPortName);

                    if (idx < 0)
                    {
                        return (UnitEnum)(i);
                    }
                }
            }

            return UnitEnum.CH_NON;
        }


        /// <summary>
        /// ユニットへのコマンド送信
        /// </summary>
        /// <param name="ch">ポート番号</param>
        /// <param name="SendStr">コマンド文字列</param>
        /// <returns>成否</returns>
        /// <remarks>単独使用はしない</remarks>
        public static bool Send(int ch, string SendStr)
        {
            // An empty command writes nothing and counts as success. The CR appended below is the
            // line terminator the parsing here also uses.
            if (SendStr.Length < 1)
            {
                return true;
            }

            try
            {
                SerialPorts[ch].Write(SendStr + "\r");
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 動的確認記録用受信ルーチン
        /// </summary>
        /// <param name="ch">ポート番号</param>
        /// <param name="RecvStr">受信文字列</param>
        /// <returns>成否</returns>
        public static bool Recv(int ch,	ref string RecvStr)
        {
            // A line already in the buffer is served first; the port is read only when the buffer
            // has no CR. Example: for the buffer "\rOK\r", the first call drops the leading CR and
            // returns "", and the next call returns "OK".
            RecvStr = "";

            //受信文字列配列の中に改行文字があるかを検査する
            int found = RecvByteBuff[ch].IndexOf(0x0d);

            //改行文字「0x0d」が既に受信されているかを検査する
            if (found > 0)
            {
                for (int i = 0; i < found; i++)
                {
                    byte cdata = RecvByteBuff[ch][i];

                    if ((cdata != 0x0d) && (cdata != 0x0a))
                    {
                        RecvStr = RecvStr + Convert.ToString((char)cdata);
                    }
                }

                //受信バッファから取り出した分を削除する
                RecvByteBuff[ch].RemoveRange(0, found + 1);
                return true;
            }
            else if (found == 0)
            {
                //受信バッファから取り出した分を削除する
                RecvByteBuff[ch].RemoveRange(0, found + 1);
                return true;
            }

            //受信文字列配列の中に改行文字がない場合
            int RecvCnt = -1;
            try
            {
                RecvCnt = SerialPorts[ch].BytesToRead;
            }
            catch (Exception)
            {
                return false;
            }

            // With nothing buffered and nothing pending, the result is true with RecvStr "", so
            // callers must treat an empty string as "no line yet".
            if (RecvCnt < 1)
            {
                return true;
            }

            string LineStr = "";

            //受信バッファを経由して受信文字列を１行分転送する
            bool result = RecvDataLine(ch, ref LineStr);

            if (result == false)
            {
                return false;
            }

            if (string.IsNullOrEmpty(LineStr))
            {
                return true;
            }

            if (LineStr.Length < 1)
            {
                return true;
            }

            //取り出した文字列を受信文字列とする
            RecvStr = LineStr;

            return true;
        }

        /// <summary>
        /// 受信データをクリアする
        /// </summary>
        /// <param name="ch">ポート番号</param>
        /// <returns>成否</returns>
        public static bool RecvUntil(int ch)
        {
            // Drains the port by reading and dropping bytes until a 200 ms poll finds none
            // pending. RecvByteBuff itself is not cleared, so lines buffered earlier remain for
            // Recv.
            bool oneloop = true;

            while (oneloop)
            {
                // Waiting 200 ms between checks lets trailing bytes arrive. The loop ends when a
                // check finds nothing pending (or the port cannot be read), so a device that keeps
                // sending keeps this loop running.
                System.Threading.Thread.Sleep(200);

                //記録用のスレッド制御を開放する
                Application.DoEvents();

                //受信バイト数取得
                int RecvCnt = -1;
                try
                {
                    RecvCnt = SerialPorts[ch].BytesToRead;
                }
                catch (Exception)
                {
                    // A port that cannot be read (closed or never opened) ends the wait with
                    // failure, as RecvDataLine does.
                    return false;
                }

                //受信文字列がなくなったら抜ける
                if (RecvCnt <= 0)
                {
                    break;
                }

                //受信データを読み捨てる
                byte[] Data = new byte[RecvCnt];

                try
                {
                    // A failed read is ignored, and the loop polls again after the next sleep.
                    SerialPorts[ch].Read(Data, 0, RecvCnt);
                }
                catch (Exception)
                {
                }
            }

            // Reached only through the break, when a poll finds no pending bytes.
            return true;
        }
    }
}
