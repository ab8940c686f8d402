/*
 * Exchanges text commands and replies with the units over serial or LAN, choosing the transport on
 * every call from Msr.Setting.CommunicationKind, and records what each unit answered in
 * CommServer.UnitInfo. Init must run first: it builds the RecvKind reply-prefix table that every
 * matcher compares lines against, and it creates the per-unit ReportAckStr lists. CmdSendAck talks
 * to one channel and polls for a single expected reply. The _AllAtOnce pair sends one command to
 * every unit selected in a bit pattern and then collects replies in up to two rounds, setting
 * per-unit CommandRecvFlag entries that callers read afterwards. An AF reply switches a channel
 * into reading its next line as a ';'-separated sample, and AMACRO or AREALTIME replies leave a
 * one-character macro number that later REPORT and MSTOP commands carry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Net.Sockets;
using MaskFit02.Properties;

namespace MaskFit02
{
    public class CommUnit
    {
        /// <summary>
        /// Per channel, true right after an AF reply line, so RecvAckLineChk reads the channel's
        /// next line as a sample instead of a reply.
        /// </summary>
        private static bool[] AF_CmdStorageFlag = new bool[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// Set to true whenever RecvAckLineChk accepts a sample or a reply for the channel.
        /// </summary>
        private static bool[] CmdStorageFlag = new bool[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// Indexed by RecvKindEnum; Str is filled only by Init, and RecvFlag is shared by all
        /// channels rather than kept per unit.
        /// </summary>
        public static RecvKindStruct[] RecvKind = new RecvKindStruct[(int)RecvKindEnum.RECV_END];
        /// <summary>
        /// One list per unit, created by Init and refilled by ReportAckStrLineDiv from the unit's
        /// last received line.
        /// </summary>
        public static List<string>[] ReportAckStr = new List<string>[(int)UnitEnum.ENUM_MAX];
        public static List<string> REPORT_Current = new List<string> { "AP", "AS", "MP", "MS" };

        /// <summary>
        /// Drains every line already queued for channel ch and feeds each one to RecvAckLineChk, so
        /// pending replies and samples still update the unit's flags, AF state and macro number. It
        /// stops with true at the first empty read and with false at a failed receive; when
        /// CommunicationKind is neither RS232C nor Lan, no receive is tried, rc stays false, and it
        /// returns false at once.
        /// </summary>
        public static bool ReadReceiveFIFO(int ch)
        {
            string data = string.Empty;
            bool rc = false;

            while (true)
            {
                if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.RS232C)
                {
                    rc = CommSERIAL.Recv(ch, ref data);
                }
                if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
                {
                    rc = CommTCP.Recv(ch, ref data);
                }
                if (rc == false)
                {
                    return false;
                }
                // An empty read means the queue is empty; this is the only way out of the loop
                // with true.
                if (string.IsNullOrEmpty(data)) { break; }

                RecvAckLineChk(ch, data);
            }
            return true;
        }

        /// <summary>
        /// Classifies one line for channel ch with a two-state rule: right after an AF reply the
        /// line is read as a sample, otherwise it is matched against the RecvKind prefixes. Returns
        /// true when the line is accepted as either, and false for an empty line, a short sample or
        /// an unknown line.
        /// </summary>
        public static bool RecvAckLineChk(int ch, string LineStr)
        {
            if (string.IsNullOrEmpty(LineStr)) { return false; }
            if (AF_CmdStorageFlag[ch])
            {
                string[] dataList = LineStr.Split(';');
                // A sample needs at least three ';' fields; a shorter line is dropped and the
                // channel goes back to reply matching, so that sample is lost rather than retried.
                if (dataList.Length < 3) { AF_CmdStorageFlag[ch] = false; return false; }
                double data = 0;
                try
                {
                    // Parsed with the invariant culture, so '.' is the decimal point whatever the
                    // PC locale; a value that does not parse is stored as -1.
                    data = double.Parse(dataList[0], System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    data = -1;
                }
                CommServer.UnitInfo[ch].RecvSampleData = data;
                // Field 2 becomes the error status and field 1 is ignored; for example,
                // "12.5;x;00" gives sample 12.5 and ErrStatus "00".
                CommServer.UnitInfo[ch].ErrStatus = dataList[2];
                CommServer.UnitInfo[ch].CommandRecvFlag[(int)RecvKindEnum.AF_DATA] = true;
                CmdStorageFlag[ch] = true;
                // The sample is taken; the next line is a reply again.
                AF_CmdStorageFlag[ch] = false;
                return true;
            }
            else
            {
                // Matching uses the reply prefixes Init built (the enum names, "ER:..." for the
                // errors) in ascending order and stops at the first hit, so a name that is a
                // prefix of a later one (as "AF" is of "AF_DATA") wins; reordering the enum
                // changes which kind a line is taken as.
                for (int i = 0; i < (int)RecvKindEnum.RECV_END; i++)
                {
                    string RecvStr = RecvKind[i].Str;
                    if (LineStr.StartsWith(RecvStr))
                    {
                        CommServer.UnitInfo[ch].CommandRecvFlag[i] = true;
                        // An AF reply only arms the sample state and does not go through
                        // AckMacroNoMgt; the following line completes it.
                        if (i == (int)RecvKindEnum.AF)
                        {
                            AF_CmdStorageFlag[ch] = true;
                        }
                        else
                        {
                            AF_CmdStorageFlag[ch] = false;
                            CmdStorageFlag[ch] = true;
                            AckMacroNoMgt(ch, LineStr, (RecvKindEnum)i);
                        }
                        return true;
                    }
                }
            }
            return false;
        }



        /// <summary>
        /// Reads one line from channel ch, strips carriage returns, clears all of the channel's
        /// flags and then classifies the line, so afterwards the flags describe only this line.
        /// Returns true only when a line was read, accepted and recognised as an AC reply; an
        /// accepted line of another kind is still stored in RecvStr but gives false.
        /// </summary>
        public static bool RecvAckLineCmdChk(int ch)
        {
            bool rc = false;
            string data = string.Empty;
            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.RS232C)
            {
                rc = CommSERIAL.Recv(ch, ref data);
            }
            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
            {
                rc = CommTCP.Recv(ch, ref data);
            }
            if (rc == false) { return false; }
            if (string.IsNullOrEmpty(data)) { return false; }

            string tmpStr = data.Replace("\r", "");
            RecvAckFlagClr(ch);
            if (RecvAckLineChk(ch, tmpStr) == false) { return false; }
            CommServer.UnitInfo[ch].RecvStr = tmpStr;
            if (CommServer.UnitInfo[ch].CommandRecvFlag[(int)RecvKindEnum.AC] == false) { return false; }
            return true;
        }

        /// <summary>
        /// Must run before any matching, because RecvKind[i].Str is set only here and every matcher
        /// calls StartsWith on it.
        /// </summary>
        public static void Init()
        {
            for (int i = 0; i < (int)RecvKindEnum.RECV_END; i++)
            {
                RecvKind[i].No = (RecvKindEnum)i;
                string s = "";
                // The two error kinds' wire text holds a colon, which an
                // enum name cannot, so the prefix is set by hand instead of taken from the name.
                if (i == (int)RecvKindEnum.ER_COMMAND)
                    s = "ER:COMMAND";
                else if (i == (int)RecvKindEnum.ER_PARAMETER)
                    s = "ER:PARAMETER";
                else
                    s = Enum.GetName(typeof(RecvKindEnum), i);
                RecvKind[i].Str = s;
                RecvKind[i].RecvFlag = false;
            }
            // ReportAckStrLineDiv clears and fills these lists without creating them, so they must
            // exist before it is called.
            for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
            {
                ReportAckStr[i] = new List<string>();
                ReportAckStr[i].Clear();
            }
        }

        /// <summary>
        /// Besides the channel's own CommandRecvFlag entries, this clears the RecvFlag entries of
        /// the shared RecvKind table, so clearing for one channel resets those flags for every
        /// channel.
        /// </summary>
        public static void RecvAckFlagClr(int ch)
        {
            for (int i = 0; i < (int)RecvKindEnum.RECV_END; i++)
            {
                RecvKind[i].RecvFlag = false;
                CommServer.UnitInfo[ch].CommandRecvFlag[i] = false;
            }
        }

        /// <summary>
        /// Sends one command to channel ch and polls for the reply whose prefix is
        /// RecvKind[AckEnumNo].Str. In most cases the first non-empty line decides the outcome: the
        /// expected reply returns the AckMacroNoMgt result, an AN reply returns true at once, and
        /// error, AMACRO or unrelated lines return false. With AF_DATA, the matching reply only
        /// arms a wait, and the next line with three ';' fields returns true.
        /// </summary>
        public static bool CmdSendAck(int ch, string SendStr, RecvKindEnum AckEnumNo)
        {
            ClearCommandRecvFlag(ch);

            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.RS232C)
            {
                // Raw bytes still buffered from earlier traffic are discarded under the
                // transport's per-channel lock, so an old reply cannot be taken as the answer to
                // this command.
                lock (CommSERIAL.RecvByteBuffLock[ch])
                {
                    CommSERIAL.RecvByteBuff[ch].Clear();
                }
            }
            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
            {
                lock (CommTCP.RecvByteBuffLock[ch])
                {
                    CommTCP.RecvByteBuff[ch].Clear();
                }
            }

            // Only the exact bare words get the unit's macro number appended; for example,
            // "REPORT" with MacroManagementNumberStr "3" is sent as "REPORT3".
            if (SendStr.Equals("REPORT") || SendStr.Equals("MSTOP"))
            {
                SendStr += CommServer.UnitInfo[ch].MacroManagementNumberStr;
            }

            //1，REPORT使用回数を調整
            CommServer.UnitInfo[ch].SendStr = SendStr;

            RecvAckFlagClr(ch);
            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.RS232C)
            {
                CommSERIAL.Send(ch, SendStr);
            }
            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
            {
                CommTCP.Send(ch, SendStr);
            }
            // The command "N" gets a 500 ms pause before polling starts; any other command gets 10
            // ms.
            if (SendStr == "N")
            {
                Thread.Sleep(500);
            }
            else
            {
                Thread.Sleep(10);
            }
            // DoEvents pumps the Windows Forms message queue, so UI event handlers can run during
            // this wait and during each poll below.
            Application.DoEvents();
            bool AF_RecvWait = false;
            string AckStr = RecvKind[(int)AckEnumNo].Str;
            // Polls eleven times (i from 0 to 10) at 50 ms each, so the reply is awaited for
            // roughly 550 ms after the first pause; with no usable line the method falls through
            // to false.
            for (int i = 0; i <= 10; i++)
            {
                //1，ちょっと待ち -> 受信処理割り込みへ
                Thread.Sleep(50);
                Application.DoEvents();

                string data = string.Empty;
                if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.RS232C)
                {
                    CommSERIAL.Recv(ch, ref data);
                }
                if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
                {
                    CommTCP.Recv(ch, ref data);
                }

                //2，受信データ有無チェック
                if (string.IsNullOrEmpty(data) == false)
                {
                    string tmpStr = data.Replace("\r", "");

                    //3，受信データのコード最小文字列のため受信待ち
                    if (tmpStr.Length >= 1)
                    {

                        CommServer.UnitInfo[ch].RecvStr = tmpStr;

                        //4，AF（サンプルデータ） でAF_DATAを待ち
                        if (AF_RecvWait == true)
                        {
                            CommServer.UnitInfo[ch].CommandRecvFlag[(int)RecvKindEnum.AF_DATA] = true;
                            CommServer.UnitInfo[ch].CommandRecvFlag[(int)RecvKindEnum.AF] = true;
                            string[] dataList = tmpStr.Split(';');
                            if (dataList.Length >= 3)
                            {
                                double d = 0;
                                try
                                {
                                    d = double.Parse(dataList[0], System.Globalization.CultureInfo.InvariantCulture);
                                }
                                catch (Exception)
                                {
                                    d = -1;
                                }

                                CommServer.UnitInfo[ch].RecvSampleData = d;
                                CommServer.UnitInfo[ch].ErrStatus = dataList[2];
                                return true;
                            }
                        }
                        else if (tmpStr.StartsWith(AckStr))
                        {
                            // When waiting for AF_DATA, the matching reply only arms the sample
                            // state, and the actual answer is the next line.
                            if (AckEnumNo == RecvKindEnum.AF_DATA &&
                                AF_RecvWait == false)
                            {
                                AF_RecvWait = true;
                            }
                            else
                            {
                                // An AN reply ends the wait with true without raising any flag or
                                // touching the macro number.
                                if (AckEnumNo == RecvKindEnum.AN &&
                                    AF_RecvWait == false)
                                {
                                    return true;
                                }
                                //5，期待するレスポンスがあったフラグON
                                RecvKind[(int)AckEnumNo].RecvFlag = true;
                                CommServer.UnitInfo[ch].CommandRecvFlag[(int)AckEnumNo] = true;

                                //장치로부터 받은 응답 문자열.macro番号があるコマンドの管理を行う。
                                bool rc = AckMacroNoMgt(ch, tmpStr, AckEnumNo);

                                //期待するレスポンスあったため、タイムアウト待ち終了
                                return rc;
                            }
                        }
                        else
                        {
                            // エラー受信時にエラーフラグをＯＮにした
                            if (tmpStr.StartsWith(RecvKind[(int)RecvKindEnum.ER_COMMAND].Str))
                            {
                                //エラーコマンドの受信
                                CommServer.UnitInfo[ch].CommandRecvFlag[(int)RecvKindEnum.ER_COMMAND] = true;
                                return false;
                            }

                            if (tmpStr.StartsWith(RecvKind[(int)RecvKindEnum.ER_PARAMETER].Str))
                            {
                                //エラーパラメータの受信
                                CommServer.UnitInfo[ch].CommandRecvFlag[(int)RecvKindEnum.ER_PARAMETER] = true;
                                return false;
                            }

                            // An AMACRO line that arrives while another reply is expected still
                            // records its macro number and flags, but the command counts as
                            // failed.
                            if (tmpStr.StartsWith(RecvKind[(int)RecvKindEnum.AMACRO].Str))
                            {
                                AckMacroNoMgt(ch, tmpStr, RecvKindEnum.AMACRO);
                                RecvKind[(int)RecvKindEnum.AMACRO].RecvFlag = true;
                                CommServer.UnitInfo[ch].CommandRecvFlag[(int)RecvKindEnum.AMACRO] = true;
                                return false;
                            }
                            // Any other non-empty line also ends the wait with false instead of
                            // letting polling continue.
                            return false;
                        }
                    }
                }
            }
            //受信バッファにデータ無し
            //受信データコードが期待するレスポンスと違う
            return false;
        }
        /// <summary>
        /// Clears only the channel's CommandRecvFlag entries from NONE up to RECV_END; unlike
        /// RecvAckFlagClr, it leaves the shared RecvKind flags alone.
        /// </summary>
        public static void ClearCommandRecvFlag(int ch)
        {
            for (RecvKindEnum r = RecvKindEnum.NONE; r < RecvKindEnum.RECV_END; r++)
            {
                CommServer.UnitInfo[ch].CommandRecvFlag[(int)r] = false;
            }
        }
        //---------------------------------------コマンド送信 -----------------------------------
        /// <summary>
        /// Sends one command to the units in SendBitPattern and reads their replies, under the send
        /// and receive locks; nothing is sent to an empty pattern. N95Mode is read only for AMACRO
        /// and AREALTIME.
        /// </summary>
        public static void CmdSendRecvAck_AllAtOnce(string SendStr, RecvKindEnum AckEnumNo, int SendBitPattern, int[] N95Mode)
        {
            if (SendBitPattern == 0)
            {
                return;
            }
            // The send lock is taken first and the receive lock inside it, the same order
            // SendUnitNumber uses. Holding the send lock across the receive pass keeps another
            // command from being sent before these replies are collected.
            lock (CommServer.CmdSendAckLock)
            {
                CmdSendAck_AllAtOnce(SendStr, AckEnumNo, SendBitPattern, N95Mode);
                lock (CommServer.CmdRecvAckLock)
                {
                    CmdRecvAck_AllAtOnce(AckEnumNo, SendBitPattern);
                }
            }
        }

        /// <summary>
        /// The bits of the units that are connected and soft-connected.
        /// </summary>
        public static int ConnectedBits()
        {
            int bits = 0;
            for (int ch = 0; ch < (int)UnitEnum.ENUM_MAX; ch++)
            {
                if (CommServer.UnitInfo[ch].Connect && CommServer.UnitInfo[ch].SoftConnect)
                {
                    // The send and receive loops test bit 1 << ch for channel ch, so this result
                    // selects the right units only where UnitBitPattern[ch] holds that bit.
                    bits |= FitTestData.UnitBitPattern[ch];
                }
            }
            return bits;
        }

        /// <summary>
        /// First drains and clears every selected unit, then sends the command to each one; bit 1
        /// &lt;&lt; ch of SendBitPattern selects channel ch, so 0x05 picks channels 0 and 2. It
        /// does not wait for replies, which CmdRecvAck_AllAtOnce collects, and it always returns
        /// true.
        /// </summary>
        public static bool CmdSendAck_AllAtOnce(string SendStr, RecvKindEnum AckEnumNo, int SendBitPattern, int[] N95Mode)
        {
            if (SendBitPattern == 0)
            {
                return true;
            }
            // CH数分バッファクリア ->バッファクリアはフィットテスターごとに実行
            int ch = 0;
            int sbp = 0x01;
            while (ch < (int)UnitEnum.ENUM_MAX)
            {
                if ((sbp & SendBitPattern) != 0)
                {
                    // Draining first lets stale replies update the unit's AF state and macro
                    // number before its flags are cleared, so afterwards only replies to this
                    // command are flagged.
                    ReadReceiveFIFO(ch);
                    ClearCommandRecvFlag(ch);
                }
                ch++;
                sbp <<= 1;
            }
            System.Threading.Thread.Sleep(10);

            // CH数分コマンド送信
            ch = 0;
            sbp = 0x01;
            while (ch < (int)UnitEnum.ENUM_MAX)
            {
                if ((sbp & SendBitPattern) != 0)
                {

                    //1，REPORT使用回数を調整 
                    if (SendStr.IndexOf("REPORT") != -1 || SendStr.IndexOf("MSTOP") != -1)
                    {
                        if (SendStr.IndexOf("REPORT") != -1)
                        {
                            SendStr = "REPORT";
                        }
                        else
                        if (SendStr.IndexOf("MSTOP") != -1)
                        {
                            SendStr = "MSTOP";
                        }
                        SendStr += CommServer.UnitInfo[ch].MacroManagementNumberStr;
                    }

                    // The copy is taken after the macro suffix is added and is restored after
                    // sending, so the ",1" suffix added below goes only to this unit.
                    string backupSendstr = SendStr;
                    if (AckEnumNo == RecvKindEnum.AMACRO ||
                        AckEnumNo == RecvKindEnum.AREALTIME)
                    {
                        // Only mode 1 adds a suffix, so a command X becomes "X,1". For these two
                        // acks, N95Mode must hold an entry for every selected channel; for other
                        // acks it is not read.
                        if (N95Mode[ch] == 1)
                        {
                            SendStr += ",";
                            SendStr += N95Mode[ch];
                        }
                    }

                    //2，引数に送信コマンドを加除したものを送信バッファに保存 
                    CommServer.UnitInfo[ch].SendStr = SendStr;

                    if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.RS232C)
                    {
                        CommSERIAL.Send(ch, SendStr);
                    }
                    if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
                    {
                        CommTCP.Send(ch, SendStr);
                    }
                    SendStr = backupSendstr;
                }
                ch++;
                sbp <<= 1;
            }
            return true;
        }

        /// <summary>
        /// Runs the same drain-then-send passes as the overload above, without the N95Mode suffix.
        /// </summary>
        public static bool CmdSendAck_AllAtOnce(string SendStr, RecvKindEnum AckEnumNo, int SendBitPattern)
        {
            if (SendBitPattern == 0)
            {
                return true;
            }
            // CH数分バッファクリア ->バッファクリアはフィットテスターごとに実行
            int ch = 0;
            int sbp = 0x01;
            while (ch < (int)UnitEnum.ENUM_MAX)
            {
                if ((sbp & SendBitPattern) != 0)
                {
                    ReadReceiveFIFO(ch);
                    ClearCommandRecvFlag(ch);
                }
                ch++;
                sbp <<= 1;
            }
            System.Threading.Thread.Sleep(10);

            // CH数分コマンド送信
            ch = 0;
            sbp = 0x01;
            while (ch < (int)UnitEnum.ENUM_MAX)
            {
                if ((sbp & SendBitPattern) != 0)
                {

                    //1，REPORT使用回数を調整 
                    if (SendStr.IndexOf("REPORT") != -1 || SendStr.IndexOf("MSTOP") != -1)
                    {
                        if (SendStr.IndexOf("REPORT") != -1)
                        {
                            SendStr = "REPORT";
                        }
                        else
                        if (SendStr.IndexOf("MSTOP") != -1)
                        {
                            SendStr = "MSTOP";
                        }
                        SendStr += CommServer.UnitInfo[ch].MacroManagementNumberStr;
                    }

                    //2，引数に送信コマンドを加除したものを送信バッファに保存
                    CommServer.UnitInfo[ch].SendStr = SendStr;

                    if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.RS232C)
                    {
                        CommSERIAL.Send(ch, SendStr);
                    }
                    if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
                    {
                        CommTCP.Send(ch, SendStr);
                    }
                }
                ch++;
                sbp <<= 1;
            }
            return true;
        }

        /// <summary>
        /// Collects replies to a command already sent to the units in SendBitPattern, in at most
        /// two rounds of one read per unit after a 50 ms pause each. The outcome is left in each
        /// unit's CommandRecvFlag and RecvStr; the method always returns true, so callers must read
        /// those flags.
        /// </summary>
        public static bool CmdRecvAck_AllAtOnce(RecvKindEnum AckEnumNo, int SendBitPattern)
        {
            System.Threading.Thread.Sleep(10);

            // ChNotRecvWaitFlag marks a unit as done; AF_RecvWait marks a unit whose AF reply has
            // arrived and whose next line is a sample. Both live only for this call, unlike
            // AF_CmdStorageFlag.
            bool[] ChNotRecvWaitFlag = new bool[(int)UnitEnum.ENUM_MAX]; bool[] AF_RecvWait = new bool[(int)UnitEnum.ENUM_MAX];
            string AckStr = RecvKind[(int)AckEnumNo].Str;
            bool RecvFlag = false;
            for (int rcki = 0; rcki < 2; rcki++)
            {

                //1，ちょっと待ち -> 受信処理割り込みへ
                System.Threading.Thread.Sleep(50);

                // CH数分受信
                int chi = 0;
                int sbp = 0x01;
                for (; chi < (int)UnitEnum.ENUM_MAX; chi++, sbp <<= 1)
                {
                    if ((sbp & SendBitPattern) != 0)
                    {

                        string data = string.Empty;
                        if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.RS232C)
                        {
                            RecvFlag = CommSERIAL.Recv(chi, ref data);
                        }
                        if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
                        {
                            RecvFlag = CommTCP.Recv(chi, ref data);

                            // On LAN, every occurrence of this text is removed before the line is
                            // examined.
                            data = data.Replace("AT+SN=0", "");

                        }
                        // A unit whose read fails or returns nothing is simply tried again in the
                        // next round.
                        if (RecvFlag)
                        {

                            //2，受信データ有無チェック
                            if (string.IsNullOrEmpty(data))
                            {
                                continue;
                            }

                            string tmpStr = "";
                            try
                            {
                                //3，受信データのコード最小文字列のため受信待ち
                                tmpStr = data.Replace("\r", "");
                                if (string.IsNullOrEmpty(tmpStr))
                                {
                                    continue;
                                }
                            }
                            catch
                            {
                                continue;
                            }
                            // AREPORT replies are first cut down by AReportStr to one record with
                            // at least seven fields.
                            if (AckStr == "AREPORT")
                            {
                                tmpStr = AReportStr(tmpStr);
                            }
                            CommServer.UnitInfo[chi].RecvStr = tmpStr;

                            //4，AF（サンプルデータ） でAF_DATAを待ち
                            if (AF_RecvWait[chi])
                            {
                                CommServer.UnitInfo[chi].CommandRecvFlag[(int)RecvKindEnum.AF_DATA] = true;
                                CommServer.UnitInfo[chi].CommandRecvFlag[(int)RecvKindEnum.AF] = true;
                                string[] dataList = tmpStr.Split(';');
                                if (dataList.Length >= 3)
                                {
                                    double d = 0;
                                    try
                                    {
                                        d = double.Parse(dataList[0], System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    catch (Exception)
                                    {
                                        d = -1;
                                    }

                                    CommServer.UnitInfo[chi].RecvSampleData = d;
                                    CommServer.UnitInfo[chi].ErrStatus = dataList[2];

                                }
                            }
                            else if (tmpStr.StartsWith(AckStr))
                            {
                                // For AF, the matching reply only arms the sample state for this
                                // unit.
                                if (AckEnumNo == RecvKindEnum.AF &&
                                AF_RecvWait[chi] == false)
                                {
                                    //(請求コマンドの応答'F' を受信した場合はサンプルデータ受信待ちに変更するのみ)
                                    AF_RecvWait[chi] = true;
                                }
                                else
                                {
                                    //5，期待するレスポンスがあったフラグON
                                    ChNotRecvWaitFlag[chi] = true;
                                    RecvKind[(int)AckEnumNo].RecvFlag = true;
                                    CommServer.UnitInfo[chi].CommandRecvFlag[(int)AckEnumNo] = true;

                                    //장치로부터 받은 응답 문자열.macro番号があるコマンドの管理を行う。
                                    RecvFlag = AckMacroNoMgt(chi, tmpStr, AckEnumNo);
                                }
                            }
                            else
                            {
                                if (tmpStr.StartsWith(RecvKind[(int)RecvKindEnum.ER_COMMAND].Str))
                                {
                                    //エラーコマンドの受信
                                    RecvKind[(int)RecvKindEnum.ER_COMMAND].RecvFlag = true;
                                    CommServer.UnitInfo[chi].CommandRecvFlag[(int)RecvKindEnum.ER_COMMAND] = true;
                                }
                                else if (tmpStr.StartsWith(RecvKind[(int)RecvKindEnum.ER_PARAMETER].Str))
                                {
                                    //エラーパラメータの受信
                                    RecvKind[(int)RecvKindEnum.ER_PARAMETER].RecvFlag = true;
                                    CommServer.UnitInfo[chi].CommandRecvFlag[(int)RecvKindEnum.ER_PARAMETER] = true;
                                    ChNotRecvWaitFlag[chi] = true;
                                }
                                else if (tmpStr.StartsWith(RecvKind[(int)RecvKindEnum.AMACRO].Str))
                                {
                                    AckMacroNoMgt(chi, tmpStr, RecvKindEnum.AMACRO);
                                    //Macro払い出しの受信
                                    RecvKind[(int)RecvKindEnum.AMACRO].RecvFlag = true;
                                    CommServer.UnitInfo[chi].CommandRecvFlag[(int)RecvKindEnum.AMACRO] = true;
                                    ChNotRecvWaitFlag[chi] = true;
                                }
                                else
                                {
                                    //(それ以外日題読み捨てとする)
                                    RecvKind[(int)RecvKindEnum.DATAOTHER].RecvFlag = true;
                                    // A line that matches no known reply is flagged DATAOTHER and
                                    // the unit counts as done, so one stray line ends the wait for
                                    // that unit.
                                    CommServer.UnitInfo[chi].CommandRecvFlag[(int)RecvKindEnum.DATAOTHER] = true;
                                    ChNotRecvWaitFlag[chi] = true;
                                }
                            }
                        }
                    }
                }

                // Stops after the first round once every selected unit is done; the pauses total
                // at most 10 + 2 × 50 ms, plus read time.
                bool allSleep = true;
                for (int ch = 0, bit = 0x01; ch < (int)UnitEnum.ENUM_MAX; ch++, bit <<= 1)
                {
                    if ((bit & SendBitPattern) != 0)
                    {
                        if (ChNotRecvWaitFlag[ch] == false)
                        {
                            allSleep = false; break;
                        }
                    }
                }

                if (allSleep) { break; }
            }

            return true;
        }

        /// <summary>
        /// Picks one AREPORT record out of a line that holds several: it cuts the line at each
        /// "AREPORT" and returns the first piece with at least seven ',' fields. With fewer than
        /// two occurrences, or with no piece that qualifies, the line comes back unchanged.
        /// </summary>
        private static string AReportStr(string Str)
        {
            int SearchIndex = 0;
            List<int> HitIndexList = new List<int>();

            while (Str.IndexOf("AREPORT", SearchIndex) != -1)
            {
                SearchIndex = Str.IndexOf("AREPORT", SearchIndex);
                if (SearchIndex != -1)
                {
                    HitIndexList.Add(SearchIndex);
                    // Skips past the whole word; a match ending at the last character advances by
                    // one only, which keeps the next search start inside the string and lets the
                    // loop end.
                    if ((SearchIndex + 7) < Str.Length)
                    {
                        SearchIndex += 7;
                    }
                    else
                    {
                        SearchIndex += 1;//「AREPORT」最後を探さない
                    }
                }
            }
            string rcs = "";
            if (HitIndexList.Count > 1)
            {
                for (int lstCnt = 0; lstCnt < HitIndexList.Count; lstCnt++)
                {
                    if ((lstCnt + 1) < HitIndexList.Count)
                    {
                        rcs = Str.Substring(HitIndexList[lstCnt], HitIndexList[lstCnt + 1] - HitIndexList[lstCnt]);
                    }
                    else
                    {
                        // The last piece leaves out the line's final character. Example:
                        // "AREPORTx,AREPORT1,2,3,4,5,6,7" has hits at 0 and 9; the first piece,
                        // "AREPORTx,", has 2 fields, and the last, "AREPORT1,2,3,4,5,6,", has 7
                        // fields and is returned.
                        rcs = Str.Substring(HitIndexList[lstCnt], Str.Length - HitIndexList[lstCnt] - 1);
                    }
                    string[] StrList = new string[] { };
                    StrList = rcs.Split(',');
                    if (StrList.Length >= 7)
                    {
                        break;
                    }
                    rcs = "";
                }
            }
            if (string.IsNullOrEmpty(rcs))
            {
                rcs = Str;
            }
            return rcs;
        }

        /// <summary>
        /// For AMACRO and AREALTIME replies, stores the single character right after the reply
        /// prefix as the unit's macro number, which later REPORT and MSTOP commands carry; for
        /// example, "AMACRO3" stores "3". The line must have a character after the prefix, or
        /// Substring throws. Other kinds change nothing, and the result is always true.
        /// </summary>
        public static bool AckMacroNoMgt(int ch, string RecvStr, RecvKindEnum AckEnumNo)
        {
            string AckStr = RecvKind[(int)AckEnumNo].Str;
            if (AckEnumNo == RecvKindEnum.AMACRO ||
                AckEnumNo == RecvKindEnum.AREALTIME)
            {
                int lenCmd = AckStr.Length;//コマンドの長さ
                CommServer.UnitInfo[ch].MacroManagementNumberStr = RecvStr.Substring(lenCmd, 1);
            }

            return true;
        }

        /// <summary>
        /// Splits the unit's last RecvStr at ',' into ReportAckStr[ch]; for example, "AREPORT1,2,3"
        /// gives three entries. Returns false when RecvStr is null, leaving the list empty.
        /// </summary>
        public static bool ReportAckStrLineDiv(int ch)
        {
            ReportAckStr[ch].Clear();
            string Str = CommServer.UnitInfo[ch].RecvStr;
            string[] spStr;
            try
            {
                spStr = Str.Split(',');
            }
            catch (Exception)
            {
                return false;
            }

            //1，','分離・リスト化
            for (int i = 0; i < spStr.Length; i++)
            {
                ReportAckStr[ch].Add(spStr[i]);
            }

            return true;
        }


        /// <summary>
        /// Sends a STATUS command with the unit's title to one connected unit and sets its
        /// completion flag; unconnected units and channels outside 0–3 give false. The line is
        /// "STATUS &lt;title&gt;,s2,s3", so an empty s3 leaves a trailing comma.
        /// </summary>
        public static bool SendUnitNumber(int ch, string s2, string s3 = "")
        {
            if (!CommServer.UnitInfo[ch].Connect) { return false; }

            string unitTitle = "";
            switch (ch)
            {
                case 0:
                    unitTitle = Resources._Common_UnitNo1;
                    break;
                case 1:
                    unitTitle = Resources._Common_UnitNo2;
                    break;
                case 2:
                    unitTitle = Resources._Common_UnitNo3;
                    break;
                case 3:
                    unitTitle = Resources._Common_UnitNo4;
                    break;
                default:
                    return false;
            }

            string statusCmd = "STATUS " + unitTitle + "," + s2 + "," + s3;//それぞれのフィットテスターのタイトル
            int ch_bit_pattern = FitTestData.UnitBitPattern[ch];


            // ok comes from the send pass only, and that overload returns true in every case; the
            // receive pass sets the unit's STATUSOK flag, but its result is not used here.
            bool ok = true;
            lock (CommServer.CmdSendAckLock)
            {
                ok = CommUnit.CmdSendAck_AllAtOnce(statusCmd, RecvKindEnum.STATUSOK, ch_bit_pattern);
                lock (CommServer.CmdRecvAckLock)
                {
                    CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.STATUSOK, ch_bit_pattern);
                }
            }
            if (ok)
            {
                CommServer.UnitInfo[ch].SendUnitNumberCompleteFlag = true;
            }
            else
            {
                if (Msr.DuringFlag)
                {
                    //測定中には強制通信通りして測定継続
                    return true;
                }
                return false;//測定前PCが内部変更した場合は通信終了
            }
            return true;
        }
    }
}
