/*
 * Manages the connection to the units over either a serial port or LAN, with the transport chosen
 * by Msr.Setting.CommunicationKind. Init resets the shared per-unit table UnitInfo and the counter
 * ConnectVol, opens the transport and starts the background DoWork thread. That thread probes for
 * new units with SearchConnectUnit and walks each found unit through TrySoftConnect's REMOTE/WSER
 * handshake. Exit must follow Init: it sends REMOTE0 to the fully connected units, stops the
 * thread and closes the transport. ConnectVol is guarded by ConnectVolLock, and command exchanges
 * are serialized by CmdSendAckLock, with CmdRecvAckLock taken inside it.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace MaskFit02
{
    class CommServer
    {
        /// <summary>
        /// Flg true builds a fresh ClientInfoClass for each channel, while false only resets
        /// existing entries, so the first call must pass true or UnitInfo still holds nulls. The
        /// worker thread is started whatever the transport init returned.
        /// </summary>
        public static bool Init(bool Flg)
        {
            bool result = false;

            DoFlag = true;

            lock (ConnectVolLock)
            {
                ConnectVol = 0;
            }
            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.SerialPort)
            {
                result = CommSERIAL.Init();
                InstructTryFlag = false;
            }
            else
            {
                result = CommTCP.Init();
                InstructTryFlag = true;
            }

            InitUnitInfo(Flg);

            // This is a background thread, so it does not keep the process alive; Exit stops it
            // through DoFlag and Join.
            Thread1 = new Thread(DoWork);
            Thread1.IsBackground = true;
            Thread1.Start();


            return result;
        }

        /// <summary>
        /// Drops every unit back to the unconnected state so that DoWork searches again. Only the
        /// serial transport has its ports reinitialized and closed and ConnectVol reset; with LAN
        /// only the per-unit flags below are cleared and ConnectVol keeps its value.
        /// </summary>
        public static void Serial_Clear()
        {
            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.SerialPort)
            {
                lock (ConnectVolLock)
                {
                    ConnectVol = 0;
                }
                CommSERIAL.Init();
                for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
                {
                    UnitInfo[ch].Connect = false;
                    if (CommSERIAL.SerialPorts[ch].IsOpen)
                        CommSERIAL.SerialPorts[ch].Close();

                }
            }

            // Clearing Connect lets SearchConnectUnit probe the channel again, and clearing
            // SoftConnect makes TrySoftConnect repeat WSER. RemoteConnect is left set, so the
            // REMOTE0/REMOTE1 step is skipped on reconnect.
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                for (RecvKindEnum i = RecvKindEnum.NONE; i < RecvKindEnum.RECV_END; i++)
                {
                    UnitInfo[ch].CommandRecvFlag[(int)i] = false;
                }
                UnitInfo[ch].Connect = false;
                UnitInfo[ch].SoftConnect = false;
            }
        }

        /// <summary>
        /// Returns true in every case; the outcome of the REMOTE0 exchange is not reported.
        /// </summary>
        public static bool Exit()
        {
            // Clearing InstructTryFlag first keeps DoWork from starting new probes or soft-connect
            // passes while the units are being released.
            InstructTryFlag = false;

            Thread.Sleep(100);

            int chFlg = 0;
            // Builds a mask with bit ch set for each unit that is both physically and soft
            // connected; for example, units 0 and 2 give 0b101 = 5.
            for (int ch = 0, mask=1; ch < (int)UnitEnum.ENUM_MAX; ch++,mask<<=1)
            {
                if (UnitInfo[ch].Connect && UnitInfo[ch].SoftConnect) chFlg |= mask;
            }

            // The send and then the receive run under CmdSendAckLock with CmdRecvAckLock nested
            // inside, which is the same order TrySoftConnect uses. Taking the locks the other way
            // round elsewhere could deadlock.
            lock (CmdSendAckLock)
            {
                CommUnit.CmdSendAck_AllAtOnce("REMOTE0", RecvKindEnum.REMOTEOK, chFlg);
                lock (CmdRecvAckLock)
                {
                    CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.REMOTEOK, chFlg);
                }

                Msr.RemoteCommOn = false;
            }

            // DoWork checks DoFlag at the top of each pass, so Join returns after the current
            // pass. The transport is closed only after that, once the thread has ended.
            DoFlag = false;
            Thread1.Join();
            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.SerialPort)
            {
                CommSERIAL.Exit();
            }
            else
            {
                CommTCP.Exit();
            }
            return true;
        }

        #region Member

        /// <summary>
        /// This is the loop condition of DoWork; Init sets it true and Exit sets it false.
        /// </summary>
        private static bool DoFlag = true;
        public static int ConnectVol = 0;                           //接続が行われたユニット数 +のそれを加算しながら使う。
        public static object ConnectVolLock = new object();                //connectVolのロック

        public static object CmdSendAckLock = new object();         //CmdSendAck_AllAtOnceで使用するロックオブジェクト。
        public static object CmdRecvAckLock = new object();         //CmdRecvAck_AllAtOnceで使用するロックオブジェクト。


        /// <summary>
        /// Gates DoWork: while it is false, the thread neither probes nor soft-connects. Init sets
        /// it according to the transport, and Exit clears it.
        /// </summary>
        public static bool InstructTryFlag = false;


        public static Thread Thread1;

        /// <summary>
        /// Holds per-unit state that is read and written both by the worker thread and by callers
        /// of this class; the fields have no lock of their own.
        /// </summary>
        public class ClientInfoClass
        {
            public bool AF_CommandFirstRecvFlag = false;
            /// <summary>
            /// Indexed by (int)RecvKindEnum, with one slot for each kind below RECV_END.
            /// </summary>
            public bool[] CommandRecvFlag = new bool[(int)RecvKindEnum.RECV_END];       //コマンド受信毎に情報を吊り上げる。
            public double RecvSampleData = 0;                                           //SQの値
            public string ErrStatus = "";                                               //エラーコード

            public bool ExitFlag = false;                                               //モードを終了する場合

            public bool Connect = false;                                                //Serialの物理的な接続フラグ
            public bool SoftConnect = false;                                            //ソフト的な接続フラグ
            public bool RemoteConnect = false;                                          //外部端末から制御したフラグ

            public bool Use = false;                                                    //属性、使われている事を示すフラグ

            public int StartUpKind = 0;
            public bool NormalCompleteFlag = false;                                     //正常完了フラグ
            public bool HalfwayStopInstruction = false;                                 //中断指示フラグ
            public bool MiddleStopOrFailFlag = false;                                   //中断、失敗存在フラグ
            public bool MeasuringFlag = false;                                          //測定開始し、浸入漏れ率を表示するまでの動作中を示すフラグ
            public bool ValidationSuccessFlag = false;                                  //機器支障が無いフラグ。これがセットされない場合：タイムアウト、システムエラー、ユーザー中断。導入時に機器支障の有無を確認する為に使用する。

            public bool PrintPermission = false;                                        //印刷許可フラグ
            public object RecvSensorLock = new object();                                //吸気量計受信処理待機入口へ多数入ってくる事を防ぐ為のロック
            /// <summary>
            /// ResetUnitInfoEvery leaves this value unchanged.
            /// </summary>
            public string MacroManagementNumberStr = "0";                               //次の測定子番号


            /// <summary>
            /// Starts at 4 in a new object; ResetUnitInfoEvery does not touch it.
            /// </summary>
            public int CurrentCnt = 4;                                                  //シーケンサーで呼ばれるどのブロックにいるか

            public DateTime SeqStartTime;                                               //タイムアウトチェック用

            public string PortName = "";                                                //使用中のポート名
            public string SerialName = "";

            public string SendStr = "";                                                 //送信文字列
            /// <summary>
            /// TrySoftConnect reads the WSER reply from here.
            /// </summary>
            public string RecvStr = "";                                                 //受信文字列

            public bool SendUnitNumberCompleteFlag = false;                             //ユニット番号送信完了フラグ

            public uint AREPORT_NonRecvCnt = 0;
        }

        /// <summary>
        /// Entries stay null until InitUnitInfo runs with Flg true.
        /// </summary>
        public static ClientInfoClass[] UnitInfo = new ClientInfoClass[(int)UnitEnum.ENUM_MAX];

        #endregion

        #region 処理ユニックス側初期設定

        public static void InitUnitInfo(bool Flg)
        {
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                if (Flg) InitUnitInfoEvery(ch);
                else ResetUnitInfoEvery(ch);
            }
        }

        /// <summary>
        /// A new object replaces the old one, so code still holding the previous instance or its
        /// RecvSensorLock keeps using the old one. The assignments below restate the field
        /// defaults, and SeqStartTime becomes DateTime.MinValue.
        /// </summary>
        public static void InitUnitInfoEvery(int ch)
        {
            UnitInfo[ch] = new ClientInfoClass();

            UnitInfo[ch].AF_CommandFirstRecvFlag = false;
            UnitInfo[ch].RecvSampleData = 0;
            UnitInfo[ch].ErrStatus = "";

            UnitInfo[ch].ExitFlag = false;

            for (RecvKindEnum i = RecvKindEnum.NONE; i < RecvKindEnum.RECV_END; i++)
            {
                UnitInfo[ch].CommandRecvFlag[(int)i] = false;
            }

            UnitInfo[ch].Connect = false;
            UnitInfo[ch].SoftConnect = false;
            UnitInfo[ch].RemoteConnect = false;

            UnitInfo[ch].Use = false;


            UnitInfo[ch].StartUpKind = 0;

            UnitInfo[ch].NormalCompleteFlag = false;
            UnitInfo[ch].HalfwayStopInstruction = false;
            UnitInfo[ch].MiddleStopOrFailFlag = false;
            UnitInfo[ch].MeasuringFlag = false;
            UnitInfo[ch].ValidationSuccessFlag = false;
            UnitInfo[ch].PrintPermission = false;
            UnitInfo[ch].SendUnitNumberCompleteFlag = false;
            UnitInfo[ch].SeqStartTime = new DateTime();

            UnitInfo[ch].PortName = "";
            UnitInfo[ch].SerialName = "";
            UnitInfo[ch].SendStr = "";
            UnitInfo[ch].RecvStr = "";

            UnitInfo[ch].AREPORT_NonRecvCnt = 0;

            return;
        }

        /// <summary>
        /// Clears the same flags as InitUnitInfoEvery but on the existing object, leaving
        /// ValidationSuccessFlag, CurrentCnt, MacroManagementNumberStr and RecvSensorLock as they
        /// are. UnitInfo[ch] must already exist.
        /// </summary>
        public static void ResetUnitInfoEvery(int ch)
        {
            UnitInfo[ch].AF_CommandFirstRecvFlag = false;
            UnitInfo[ch].RecvSampleData = 0;
            UnitInfo[ch].ErrStatus = "";

            UnitInfo[ch].ExitFlag = false;

            for (RecvKindEnum i = RecvKindEnum.NONE; i < RecvKindEnum.RECV_END; i++)
            {
                UnitInfo[ch].CommandRecvFlag[(int)i] = false;
            }

            UnitInfo[ch].Connect = false;
            UnitInfo[ch].SoftConnect = false;
            UnitInfo[ch].RemoteConnect = false;
            UnitInfo[ch].Use = false;


            UnitInfo[ch].StartUpKind = 0;

            UnitInfo[ch].NormalCompleteFlag = false;
            UnitInfo[ch].HalfwayStopInstruction = false;
            UnitInfo[ch].MiddleStopOrFailFlag = false;
            UnitInfo[ch].MeasuringFlag = false;
            UnitInfo[ch].PrintPermission = false;
            UnitInfo[ch].SendUnitNumberCompleteFlag = false;
            UnitInfo[ch].SeqStartTime = new DateTime();

            UnitInfo[ch].PortName = "";
            UnitInfo[ch].SerialName = "";
            UnitInfo[ch].SendStr = "";
            UnitInfo[ch].RecvStr = "";

            UnitInfo[ch].AREPORT_NonRecvCnt = 0;

            return;
        }

        #endregion
        /// <summary>
        /// Each pass probes at most one new channel and then runs TrySoftConnect on every channel
        /// below the count. For example, with ConnectVol at 2 it probes channel 2; on success the
        /// count becomes 3, and channels 0, 1 and 2 are handled in that same pass.
        /// </summary>
        public static void DoWork()
        {


            Msr.MultilingualSet();

            while (DoFlag)
            {
                // While DuringFlag is set, the loop goes back to the top at once without sleeping,
                // so no probe or soft-connect runs.
                if (Msr.DuringFlag) continue;


                int i;
                int prevConnectVol;
                lock (ConnectVolLock)
                {
                    // prevConnectVol decides whether a search is still possible, while i, read
                    // again after the gate, picks the channel.
                    prevConnectVol = ConnectVol;
                }

                // The count doubles as the next channel index to probe, so units fill slots 0, 1,
                // 2, 3 in order. At 4 the search stops, while the connected units below are still
                // soft-connected; with serial port InstructTryFlag stays false after Init, so this
                // loop only runs in LAN mode until a window sets it.
                if (!InstructTryFlag) continue;

                lock (ConnectVolLock)
                {
                    i = ConnectVol;
                }

                if (prevConnectVol >= (int)UnitEnum.ENUM_MAX)
                {
                    // No slot is left to search: the pause of a failed probe keeps the "N"
                    // exchanges below at the same pace.
                    Thread.Sleep(1000);
                }
                else if (SearchConnectUnit(i))
                {
                    // Only a successful probe advances the count; a channel already marked Connect
                    // returns false and does not advance it.
                    lock (ConnectVolLock)
                    {
                        ConnectVol++;
                    }
                }

                int currentConnectVol;
                lock (ConnectVolLock)
                {
                    // This snapshot is taken under the lock, and the loop below uses it even if
                    // Serial_Clear resets ConnectVol in the meantime.
                    currentConnectVol = ConnectVol;
                }
                for (i = 0; i < currentConnectVol; i++)
                {
                    TrySoftConnect(i);
                }
            }
        }


        /// <summary>
        /// Returns true only when a new link came up on this channel; a channel already marked
        /// Connect returns false without a probe. On success, SoftConnect, Use and RemoteConnect
        /// are cleared so that TrySoftConnect runs its full handshake.
        /// </summary>
        public static bool SearchConnectUnit(int ch)
        {
            if (UnitInfo[ch].Connect) return false;

            bool flg = false;
            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.SerialPort)
            {
                if (CommSERIAL.ConnectTry(ch))
                {
                    flg = true;
                    // PortName records the serial port name here and, in the LAN branch, the
                    // client IP address.
                    UnitInfo[ch].PortName = CommSERIAL.TryPortName[ch];
                }
            }
            else
            {
                if (CommTCP.ConnectWaitNetwork(ch))
                {
                    flg = true;
                    UnitInfo[ch].PortName = CommTCP.ClientIPaddress[ch];
                }
            }

            if (flg)
            {
                UnitInfo[ch].Connect = true;
                UnitInfo[ch].SoftConnect = false;
                UnitInfo[ch].Use = false;
                UnitInfo[ch].RemoteConnect = false;
            }
            else
            {
                UnitInfo[ch].Connect = false;
                UnitInfo[ch].SoftConnect = false;
                UnitInfo[ch].Use = false;
                UnitInfo[ch].RemoteConnect = false;
                UnitInfo[ch].PortName = "";
                // A one-second pause after a failed probe paces the retries.
                Thread.Sleep(1000);
            }

            return flg;
        }

        /// <summary>
        /// Steps run in order: REMOTE, where LAN sends REMOTE0 before REMOTE1, and then WSER; a
        /// step already done is skipped. Returns false at the first failed step and true once the
        /// unit has passed all of them.
        /// </summary>
        public static bool TrySoftConnect(int ch)
        {
            bool flg = false;

            if (!UnitInfo[ch].Connect) return false;

            // For a unit that is already soft connected, outside Defeat mode and with remote
            // control on, only the N/AN exchange runs. Its result never changes the true return
            // value and does not clear SoftConnect.
            if (UnitInfo[ch].SoftConnect && Msr.Kind != MsrKindEnum.Defeat && Msr.RemoteCommOn)
            {
                lock (CmdSendAckLock)
                {
                    flg = CommUnit.CmdSendAck(ch, "N", RecvKindEnum.AN);
                }
                if (flg) return true;
                else
                {
                    return Msr.DuringFlag ? true : true;
                }
            }

            // Msr.RemoteCommOn is shared by all units, so this unit's REMOTE0, or a failed
            // REMOTE1, turns it off for every unit until a REMOTE1 succeeds.
            if (!UnitInfo[ch].RemoteConnect)
            {
                // With LAN, REMOTE0 is sent first; serial goes straight to REMOTE1.
                if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
                {
                    lock (CmdSendAckLock)
                    {
                        flg = CommUnit.CmdSendAck(ch, "REMOTE0", RecvKindEnum.REMOTEOK);
                    }
                    if (flg)
                    {
                        Msr.RemoteCommOn = false;
                    }
                    else
                    {
                        Msr.RemoteCommOn = false;
                        return false;
                    }
                }


                lock (CmdSendAckLock)
                {
                    flg = CommUnit.CmdSendAck(ch, "REMOTE1", RecvKindEnum.REMOTEOK);
                }
                if (flg)
                {
                    Msr.RemoteCommOn = true;
                    UnitInfo[ch].RemoteConnect = true;
                }
                else
                {
                    Msr.RemoteCommOn = false;
                    UnitInfo[ch].RemoteConnect = false;
                    return false;
                }
            }

            if (!UnitInfo[ch].SoftConnect)
            {
                lock (CmdSendAckLock)
                {
                    flg = CommUnit.CmdSendAck(ch, "WSER", RecvKindEnum.WSER);
                }
                if (flg)
                {
                    UnitInfo[ch].SoftConnect = true;


                    // Keeps the reply text after the four-character WSER prefix; for example,
                    // WSER12345 gives 12345. A reply shorter than four characters makes Substring
                    // throw ArgumentOutOfRangeException.
                    UnitInfo[ch].SerialName = UnitInfo[ch].RecvStr.Substring("WSER".Length);

                    if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
                    {
                        string SetMessage = "STATUS," + Properties.Resources._Common_Connected_to_PC + ",";
                        // The STATUS message, carrying the localized connected text, is addressed
                        // with the mask that FitTestData.UnitBitPattern gives for this channel.
                        int Bit = FitTestData.UnitBitPattern[ch];
                        lock (CmdSendAckLock)
                        {
                            flg = CommUnit.CmdSendAck_AllAtOnce(SetMessage, RecvKindEnum.STATUSOK, Bit);
                            lock (CmdRecvAckLock)
                            {
                                CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.STATUSOK, Bit);
                            }
                        }
                        // Only the send result is checked. If the send fails, the method returns
                        // false but SoftConnect stays true, so WSER is not repeated on the next
                        // pass.
                        if (!flg)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    UnitInfo[ch].SoftConnect = false;
                    return false;
                }
            }


            return true;
        }
    }
}
