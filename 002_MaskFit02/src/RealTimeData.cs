/*
 * Drives a form that shows live fit factors or ambient concentrations for four measuring units. A
 * BackgroundWorker loop sleeps and posts progress reports, and each report runs ScreenDispRealTime
 * on the UI thread. While idle, that call polls unit connections; while Msr.DuringFlag is set, it
 * runs CheckSeqMgt. Start and stop send unit commands under CmdSendAckLock, with CmdRecvAckLock
 * nested inside it for the receive step. In fit mode a time-driven phase sequence leads to REPORT
 * polling, where a 20-sample ambient average is divided by the mask count; concentration mode
 * polls F samples and can switch a generator plug. FormLoadCompleted gates the handlers, and
 * CommServer.UnitInfo flags carry per-unit run state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Newtonsoft.Json;

namespace MaskFit02
{
    /// <summary>
    /// Per-unit state lives in arrays indexed by unit 0 to 3 and in the shared CommServer.UnitInfo
    /// entries; nothing does real work until Shown has completed.
    /// </summary>
    public class RealTimeData : Form
    {
        /// <summary>
        /// Points per chart series and per time-label list. ChartDataClear pre-fills each list with
        /// 110 entries, and every append is followed by RemoveAt(0) once Count reaches 110, so a
        /// list stays at 110: after an append Count is 111, one entry is removed, and it is back to
        /// 110. The X axis runs 0 to 109 to match.
        /// </summary>
        private const int MAX_HISTORY = 110;
        /// <summary>
        /// Delay timer for the generator plug. ChkRecvDataA starts it when it sends plug state 0,
        /// and after 60 seconds OnOffTimer_Elapsed sets OnOffFlg so that state 1 may be sent.
        /// Interval and handler are set in RealTimeData_Shown.
        /// </summary>
        private System.Timers.Timer OnOffTimer = new System.Timers.Timer();
        /// <summary>
        /// True only between the timer's elapse and the next state-1 send; a stop click and
        /// CheckSeqInit also clear it. It is written from the timer thread and read on the UI
        /// thread.
        /// </summary>
        private bool OnOffFlg = false;



        #region マウス等スタートストップイベント計測用

        //マイクロ秒計測用
        [DllImport("kernel32.dll")]
        private static extern bool QueryPerformanceCounter(ref long lpPerformanceCount);
        [DllImport("kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(ref long lpFrequency);

        private long startCounter; //スタートストップ計測用
        private long stopCounter;//スタートストップ計測用
        /// <summary>
        /// Filled by QueryPerformanceFrequency each time ScreenDisp1_DoWork starts.
        /// </summary>
        private long frequency;//スタートストップ計測用

        #endregion

        /// <summary>
        /// Zero before Shown has run and again once FormClosing accepts a close. Handlers return
        /// early below 2, and FormClosing refuses below 2, so the form cannot close halfway through
        /// initialization.
        /// </summary>
        private int FormLoadCompleted = 0; // 1:画面表示ループ開始後、2:初期判定完了後

        /// <summary>
        /// Sent as the last REALTIME parameter and also sets the worker's sleep on serial links:
        /// "500" gives a 300 ms sleep, and any other value v gives v minus 200 ms, so the value
        /// must parse as an integer.
        /// </summary>
        private string RealMSTime = "500";
        /// <summary>
        /// Indexed by unit number, giving each of the four series and its markers its own color.
        /// </summary>
        private Color[] SeriesLineColor = { Color.Blue, Color.Red, Color.Gold, Color.Green };
        private System.Windows.Forms.DataVisualization.Charting.Series series1;
        private System.Windows.Forms.DataVisualization.Charting.Series series2;
        private System.Windows.Forms.DataVisualization.Charting.Series series3;
        private System.Windows.Forms.DataVisualization.Charting.Series series4;

        /// <summary>
        /// Filled by InitChart in unit order, so series[i] and chart.Series[i] both belong to unit
        /// i.
        /// </summary>
        private List<Series> series = new List<Series>();
        /// <summary>
        /// Reference point for RealtimeSeq_ChkUpDate, where whole seconds elapsed since this time
        /// choose the phase. It is restamped at the end of StartOperation so the setup exchanges do
        /// not eat into the ambient purge.
        /// </summary>
        private DateTime SeqStartTime = new DateTime();
        private int Timer1Cnt = 0;

        /// <summary>
        /// Latest F sample per unit in concentration mode; a negative value is treated as no
        /// sample.
        /// </summary>
        private double[] RecvSensorData = new double[(int)UnitEnum.ENUM_MAX];
        private int[] AverageDataAmbient = new int[(int)UnitEnum.ENUM_MAX];
        private int[] DataFF = new int[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// Per-unit Y values bound to the chart. NaN entries draw as gaps, which is how the
        /// pre-filled history and ticks without a sample appear.
        /// </summary>
        private List<double>[] ChartDataList = new List<double>[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// Shared X labels in HH:mm:ss. Only the first active series is bound with them; the others
        /// reuse the same index positions.
        /// </summary>
        private List<string> ChartTimeStrList = new List<string>();
        /// <summary>
        /// Index 0 is dataGridView1, the fit factor grid, and index 1 is dataGridView2, the
        /// communication grid, in GridEnum order. DispInit fills this list before anything indexes
        /// into it.
        /// </summary>
        private List<DataGridView> Grid = new List<DataGridView>();
        private List<double>[] MaCaList = new List<double>[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// Per-unit window of the last 20 F samples, each clamped to at least 1, in concentration
        /// mode. Its average is what gets plotted and compared against the generator thresholds.
        /// </summary>
        private List<double>[] MaAmbientList = new List<double>[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// Current SeqStatusEnum phase, held as one value for all units, so every active unit shows
        /// the same status text.
        /// </summary>
        private int CheckSeqCnt = 0;
        /// <summary>
        /// Indexes into the Grid list.
        /// </summary>
        private enum GridEnum
        {
            FitFactor = 0,
            Communication,
            ENUM_MAX
        }
        /// <summary>
        /// Row indexes of the fit factor grid; grid cells are addressed as [unit column, row].
        /// </summary>
        private enum GridFitFactorEnum
        {
            Ambient = 0,
            Mask,
            FitFactor,
            ErrStatus,
            ENUM_MAX
        }

        /// <summary>
        /// Periodic driver: its DoWork loop posts progress, and the progress handler runs
        /// ScreenDispRealTime on the UI thread.
        /// </summary>
        private BackgroundWorker ScreenDisp1 = new BackgroundWorker();
        /// <summary>
        /// Worker wired in Shown to show a message box on the UI thread from a string argument; the
        /// chosen button lands in MsgBoxDisp1Result.
        /// </summary>
        private BackgroundWorker MsgBoxDisp1 = new BackgroundWorker();
        /// <summary>
        /// Latched true the first time RealtimeSeq_ChkUpDate reaches the mask sample phase, and it
        /// stays set for the rest of the run. Until it is set, RealtimeSeq_CALC ignores reports.
        /// </summary>
        private bool MaskSamplingFlag = false;
        /// <summary>
        /// 1 when the unit's N95 box was checked at start and its BV reply did not report 0 at
        /// character index 2. It decides whether H0 or H1 go to the unit and is passed along with
        /// the REALTIME send.
        /// </summary>
        private int[] N95Mode = new int[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// Mask purge seconds per unit, taken from the PGT reply by RealTimeCmdMake: 5 when the
        /// reply gives 0, 7 when it cannot be parsed. This value lengthens the mask purge phase.
        /// </summary>
        private int[] MaskPurgeTimeN95 = new int[(int)UnitEnum.ENUM_MAX];
        /// <summary>
        /// Execute-selection boxes checkBox1 to checkBox4, with list index equal to unit number;
        /// filled by InitCheckExecuteChk.
        /// </summary>
        private List<CheckBox> ListCheckExecuteChk = new List<CheckBox>();
        /// <summary>
        /// Set by a stop click while a run is active; the next DuringStopChk sees it and runs
        /// StopOperation.
        /// </summary>
        private bool HalfwayStopInstruction = false;
        /// <summary>
        /// Reset to None in Shown and overwritten by MsgBoxDisp1_ProgressChanged.
        /// </summary>
        private DialogResult MsgBoxDisp1Result = System.Windows.Forms.DialogResult.None;

        /// <summary>
        /// True while the DoWork loop runs. FormClosed pumps messages until the loop clears it, and
        /// only then disposes the form.
        /// </summary>
        public static bool ScreenDisp_DoFlag = false;
        /// <summary>
        /// Blocks a second ScreenDispRealTime while one is still running, for instance when a
        /// nested message loop dispatches the next progress report. That report is dropped, not
        /// queued.
        /// </summary>
        private bool PreventReEntryFlag = false;
        /// <summary>
        /// Captured in Shown. RealTimeData_FontSizeChange then scales the two button fonts by the
        /// ratio of current to original height.
        /// </summary>
        private Size OrgWnSize = new Size();
        private float BtnStartStop_OrgFontSize;
        private float BtnExit_OrgFontSize;

        public RealTimeData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 動作中からの停止動作
        /// </summary>
        private void StopOperation()
        {
            //スタートボタンを可視状態にする
            BtnStartStop.Text = global::MaskFit02.Properties.Resources.RealTimeData_BtnStartStop1;
            // Returns the form to idle. Buttons and the mode toggle come back, and units still
            // measuring get their stop commands. Every connected unit then loses MeasuringFlag and
            // Msr.DuringFlag is cleared. SendUnitNumberCompleteFlag is reset so the
            // UnitConnectInfoDisp call at the end resends unit numbers and re-reads BV.
            BtnExit.Enabled = true;
            BtnStartStop.Enabled = true;
            BtnStartStop.Focus();

            // Cleared so the next start runs through the purge and sample phases again instead of
            // jumping straight to mask sample.
            MaskSamplingFlag = false;
            ConcentrationModeCheck.Enabled = true;

            //2019/06/24
            for (int DtUnit = 0; DtUnit < (int)UnitEnum.ENUM_MAX; DtUnit++)
            {
                // Only units still measuring get stop commands. A unit already dropped by the
                // 20-miss timeout or a TCP error has MeasuringFlag false and is skipped.
                if (!CommServer.UnitInfo[DtUnit].Connect || !CommServer.UnitInfo[DtUnit].SoftConnect || !CommServer.UnitInfo[DtUnit].Use || !CommServer.UnitInfo[DtUnit].MeasuringFlag)
                {
                    continue;
                }

                StopOperationEach(DtUnit);
            }



            //コネクトしているもの全ての計測中フラグを"false"にする
            for (int DtUnit = 0; DtUnit < (int)UnitEnum.ENUM_MAX; DtUnit++)
            {
                // Runs for every connected unit, selected or not; with MeasuringFlag false,
                // ShowChart clears the unit's series on the next draw.
                if (!CommServer.UnitInfo[DtUnit].Connect || !CommServer.UnitInfo[DtUnit].SoftConnect)
                {
                    continue;
                }

                ListCheckExecuteChk[DtUnit].Enabled = true;
                CommServer.UnitInfo[DtUnit].MeasuringFlag = false;
            }

            Msr.DuringFlag = false;  //2018/12/20 計測中フラグを管理する

            checkBox5.Enabled = true;
            checkBox6.Enabled = true;
            checkBox7.Enabled = true;
            checkBox8.Enabled = true;

            // Unit indexes 0 to 3 are written out directly here rather than looped.
            CommServer.UnitInfo[0].SendUnitNumberCompleteFlag = false;
            CommServer.UnitInfo[1].SendUnitNumberCompleteFlag = false;
            CommServer.UnitInfo[2].SendUnitNumberCompleteFlag = false;
            CommServer.UnitInfo[3].SendUnitNumberCompleteFlag = false;

            // FormLoadCompleted is 2 at this point, so this call does run. With the flags just
            // reset, it sends unit numbers and BV to each soft-connected unit.
            UnitConnectInfoDisp();
        }

        /// <summary>
        /// Sends the stop exchange to one unit, addressed by its bit pattern. In fit mode MSTOP is
        /// tried up to 20 times until the send reports success, and an N95 unit also gets H0 on
        /// each pass. In concentration mode H0 (N95 units only) and VALVE0 are sent once each. Each
        /// send takes CmdSendAckLock, and the receive step nests CmdRecvAckLock inside it, the
        /// order used throughout this form.
        /// </summary>
        private void StopOperationEach(int ch)
        {
            bool ret = true;
            int bit = FitTestData.UnitBitPattern[ch];

            if (!ConcentrationModeCheck.Checked)
            {
                for (int cnt = 0; cnt < 20; cnt++)
                {
                    lock (CommServer.CmdSendAckLock)
                    {
                        // Only the MSTOP send result decides the retry; the H0 exchange below does
                        // not change ret.
                        ret = CommUnit.CmdSendAck_AllAtOnce("MSTOP", RecvKindEnum.MSTOPOK, bit);
                        lock (CommServer.CmdRecvAckLock)
                        {
                            CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.MSTOPOK, bit);
                        }
                    }
                    lock (CommServer.CmdSendAckLock)
                    {
                        if (N95Mode[ch] == 1)
                        {
                            CommUnit.CmdSendAck_AllAtOnce("H0", RecvKindEnum.H, bit);

                            lock (CommServer.CmdRecvAckLock)
                            {
                                CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.H, bit);
                            }
                        }
                    }
                    // A failed send goes around again. After 20 failed passes the loop simply
                    // ends, and StopOperation carries on with the next unit.
                    if (ret == false)
                    {
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            else
            {
                lock (CommServer.CmdSendAckLock)
                {
                    if (N95Mode[ch] == 1)
                    {
                        CommUnit.CmdSendAck_AllAtOnce("H0", RecvKindEnum.H, bit);

                        lock (CommServer.CmdRecvAckLock)
                        {
                            CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.H, bit);
                        }
                    }
                }

                lock (CommServer.CmdSendAckLock)
                {
                    ret = CommUnit.CmdSendAck_AllAtOnce("VALVE0", RecvKindEnum.VALVEOK, bit);
                }
            }
        }

        /// <summary>
        /// スタートへの動作開始
        /// </summary>
        private void StartOperation()
        {
            //ストップボタンを可視状態にする
            BtnStartStop.Text = global::MaskFit02.Properties.Resources.RealTimeData_BtnStartStop2;
            // Puts the selected units into measuring. It clears grids and chart history, marks
            // units measuring and pauses 500 ms. It then resets the phase, reads the N95 boxes and
            // BV replies, and sends REALTIME (fit mode) or H1 and VALVE1 (concentration mode). In
            // fit mode the start/stop button stays disabled until RealtimeSeq_ChkUpDate reaches
            // mask sample; concentration mode enables it at the end of setup.
            BtnExit.Enabled = false;
            BtnStartStop.Enabled = false;

            //グリッド類クリア
            DispClear();
            ChartDataClear(chart1);
            ConcentrationModeCheck.Enabled = false;

            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                // Every execute box is frozen, connected or not. StopOperation re-enables only
                // connected units, and DuringStopChkTCP re-enables a unit that had a TCP error.
                ListCheckExecuteChk[cntUnit].Enabled = false;

                if (!CommServer.UnitInfo[cntUnit].Connect || !CommServer.UnitInfo[cntUnit].SoftConnect || !CommServer.UnitInfo[cntUnit].Use)
                {
                    continue;
                }

                DataGridView _grid = Grid[(int)GridEnum.Communication];
                // Row 0 of the communication grid holds the status text that SeqStatusStrDispInit
                // rewrites later.
                _grid[cntUnit, 0].Value = global::MaskFit02.Properties.Resources.RealTimeData_Status_Initialize;
                CommServer.UnitInfo[cntUnit].MeasuringFlag = true;

                CommServer.UnitInfo[cntUnit].NormalCompleteFlag = false;
                CommServer.UnitInfo[cntUnit].MiddleStopOrFailFlag = false;
                // Zeroed so the 20-miss timeout in ChkRecvDataA and RealtimeSeq_EachCh counts from
                // the start of this run.
                CommServer.UnitInfo[cntUnit].AREPORT_NonRecvCnt = 0;
            }

            CommServer.InstructTryFlag = false;
            System.Threading.Thread.Sleep(500);

            //計測準備ステータスへ
            CheckSeqInit();

            // The N95 boxes stay locked for the whole run because N95Mode is fixed from them just
            // below.
            checkBox5.Enabled = false;
            checkBox6.Enabled = false;
            checkBox7.Enabled = false;
            checkBox8.Enabled = false;


            // Single-unit mask for the BV send. Unit 0 sets it to 1 and each later case shifts it
            // left, giving 1, 2, 4 and 8 for units 0 to 3. The shift happens whether or not the
            // unit is connected, so the mask stays aligned with the index.
            int SendN95Mode = 0;
            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                switch (cntUnit)
                {
                    // Starts from the box; the BV reply below can still turn N95 mode off.
                    case 0:
                        if (checkBox5.Checked == true)
                            N95Mode[cntUnit] = 1;
                        else
                            N95Mode[cntUnit] = 0;

                        SendN95Mode = 1;
                        break;
                    case 1:
                        if (checkBox6.Checked == true)
                            N95Mode[cntUnit] = 1;
                        else
                            N95Mode[cntUnit] = 0;

                        SendN95Mode = SendN95Mode << 1;
                        break;
                    case 2:
                        if (checkBox7.Checked == true)
                            N95Mode[cntUnit] = 1;
                        else
                            N95Mode[cntUnit] = 0;

                        SendN95Mode = SendN95Mode << 1;
                        break;
                    case 3:
                        if (checkBox8.Checked == true)
                            N95Mode[cntUnit] = 1;
                        else
                            N95Mode[cntUnit] = 0;

                        SendN95Mode = SendN95Mode << 1;
                        break;
                }

                if (CommServer.UnitInfo[cntUnit].Connect == true && CommServer.UnitInfo[cntUnit].SoftConnect == true && CommServer.UnitInfo[cntUnit].Use == true)
                {
                    lock (CommServer.CmdSendAckLock)
                    {
                        CommUnit.CmdSendAck_AllAtOnce("BV", RecvKindEnum.BV, SendN95Mode);
                        lock (CommServer.CmdRecvAckLock)
                        {
                            CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.BV, SendN95Mode);
                            try
                            {
                                // A reply whose third character is "0" turns N95 mode off. A reply
                                // shorter than three characters makes Substring throw, and the
                                // catch treats that as off too.
                                if (CommServer.UnitInfo[cntUnit].RecvStr.Substring(2, 1) == "0")
                                {
                                    N95Mode[cntUnit] = 0;
                                }
                            }
                            catch
                            {
                                N95Mode[cntUnit] = 0;
                            }
                        }
                    }
                }
            }

            // Fit mode builds all command strings first, with each RealTimeCmdMake doing its own
            // PGT exchange; the REALTIME sends follow in a second pass.
            if (!ConcentrationModeCheck.Checked)
            {
                //2019/06/24 param追加
                string[] cmd = new string[(int)UnitEnum.ENUM_MAX];
                for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
                {
                    // Built for every index. For a unit that is not connected and used, the purge
                    // field is left empty, but that string is never sent because the send loop
                    // checks the same condition.
                    cmd[cntUnit] = RealTimeCmdMake(cntUnit);
                }

                //リアルタイムCMD送信
                int sendData2 = 0;
                for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
                {
                    if (CommServer.UnitInfo[cntUnit].Connect == true && CommServer.UnitInfo[cntUnit].SoftConnect == true && CommServer.UnitInfo[cntUnit].Use == true)
                    {
                        sendData2 |= 1 << cntUnit;
                    }
                }

                //2019/06/24 param追加
                lock (CommServer.CmdSendAckLock)
                {
                    sendData2 = 0x01;
                    for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
                    {
                        if (CommServer.UnitInfo[cntUnit].Connect == true && CommServer.UnitInfo[cntUnit].SoftConnect == true && CommServer.UnitInfo[cntUnit].Use == true)
                        {
                            // Each REALTIME goes to one unit only, addressed by its bit pattern,
                            // with the N95Mode array passed along.
                            sendData2 = FitTestData.UnitBitPattern[cntUnit];

                            //2019/06/24 param追加
                            CommUnit.CmdSendAck_AllAtOnce(cmd[cntUnit], RecvKindEnum.AREALTIME, sendData2, N95Mode);
                            lock (CommServer.CmdRecvAckLock)
                            {
                                CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.AREALTIME, sendData2);
                            }
                        }
                    }
                }

            }
            else
            {
                //濃度測定確認
                int sendData = 0;
                // Concentration mode builds a mask of all connected, used units. For example,
                // units 0 and 2 give 1 | 4 = 5, and VALVE1 goes to that mask in one exchange.
                for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
                {
                    if (CommServer.UnitInfo[cntUnit].Connect == true && CommServer.UnitInfo[cntUnit].SoftConnect == true && CommServer.UnitInfo[cntUnit].Use == true)
                    {
                        sendData |= 1 << cntUnit;
                    }
                }

                //Force取り込みを"N95マスク"mode時のみに刈り込む
                lock (CommServer.CmdSendAckLock)
                {
                    for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
                    {
                        // H1 goes only to N95 units, each in its own exchange addressed with 1 <<
                        // unit.
                        if (CommServer.UnitInfo[cntUnit].Connect == true && CommServer.UnitInfo[cntUnit].SoftConnect == true && CommServer.UnitInfo[cntUnit].Use == true &&
                            N95Mode[cntUnit] == 1)
                        {
                            CommUnit.CmdSendAck_AllAtOnce("H1", RecvKindEnum.H, 1 << cntUnit);

                            lock (CommServer.CmdRecvAckLock)
                            {
                                CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.H, 1 << cntUnit);
                            }
                        }
                    }
                }

                lock (CommServer.CmdSendAckLock)
                {
                    CommUnit.CmdSendAck_AllAtOnce("VALVE1", RecvKindEnum.VALVEOK, sendData);
                    lock (CommServer.CmdRecvAckLock)
                    {
                        CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.VALVEOK, sendData);
                    }

                }
                // Concentration mode has no phase sequence, so stop is available right away.
                BtnStartStop.Enabled = true;
            }

            BtnExit.Enabled = false;

            BtnStartStop.Focus();

            // Draws the freshly cleared history, so active series start as empty NaN lines.
            timer1_Tick_Chart();

            HalfwayStopInstruction = false;

            // Restamped after setup so the phase clock starts now, not at the click.
            SeqStartTime = DateTime.Now;

            // Set last, so until here every ScreenDispRealTime call takes the idle branch.
            Msr.DuringFlag = true;  //2018/12/20 計測中フラグを管理する

        }

        /// <summary>
        /// スタートストップボタンクリック時の挙動
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnStartStop_Click(object sender, EventArgs e)
        {
            // Clicks are ignored until Shown has finished and FormLoadCompleted is 2.
            if (FormLoadCompleted < 2)
            {
                return;
            }

            if (Msr.DuringFlag == true)
            {
                //動作中停止
                HalfwayStopInstruction = true;

                // While a run is active, the click only requests a stop, which the next
                // DuringStopChk carries out through StopOperation. In concentration mode with a
                // generator configured, plug state 1 is sent at once.
                if (ConcentrationModeCheck.Checked && Msr.Setting.GeneratorUse == true)
                {
                    TP_LinkClass.TP_Link tpLink = new TP_LinkClass.TP_Link();
                    tpLink.SendToSmartPlugOrSwitch(Msr.Setting.Generator_IPAddr, 1);
                }
                // Cleared so a later run's plug logic again starts by waiting for the
                // first-threshold condition.
                OnOffFlg = false;
            }
            else
            {
                //停止から開始
                CopyGridChechkBoxToUseFlag();

                // Use flags were refreshed from the execute boxes just before this count, so
                // StartChk sees what is ticked now. A zero count shows a message and leaves the
                // form idle.
                bool ChkRet = StartChk();
                if (ChkRet == false)
                {
                    return;
                }

                StartOperation();

            }

        }

        private void ExitBtn_Click(object sender, EventArgs e)
        {
            // Ignored until initialization is complete.
            if (FormLoadCompleted < 2)
            {
                return;
            }

            // Mask of every connected unit; with units 0 and 1 connected it is 3.
            int Sendbit = 0;
            for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
            {
                if (CommServer.UnitInfo[i].Connect == true && CommServer.UnitInfo[i].SoftConnect == true)
                {
                    Sendbit |= 1 << i;
                }
            }

            // H0 goes to the whole mask once per connected N95 unit, so two N95 units mean two
            // identical exchanges.
            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                if (CommServer.UnitInfo[cntUnit].Connect == true && CommServer.UnitInfo[cntUnit].SoftConnect == true && N95Mode[cntUnit] == 1)
                {
                    lock (CommServer.CmdSendAckLock)
                    {
                        CommUnit.CmdSendAck_AllAtOnce("H0", RecvKindEnum.H, Sendbit);
                        lock (CommServer.CmdRecvAckLock)
                        {
                            CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.H, Sendbit);
                        }
                    }
                }
            }

            // Close raises FormClosing, which refuses while a run is active.
            Close();
        }

        private void RealTimeData_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Refuses to close before initialization has finished or while a run is active.
            // Otherwise FormLoadCompleted drops to 0, so every handler ignores input during
            // teardown.
            if (FormLoadCompleted < 2)
            {
                e.Cancel = true;  //フォームを閉じない
                return;
            }

            if (Msr.DuringFlag == true)
            {
                e.Cancel = true;  //フォームを閉じない
                return;
            }

            FormLoadCompleted = 0;
        }
        /// <summary>
        /// Teardown in order: dispose the chart, send REMOTE0 to connected units on serial links,
        /// and reset the shared flags. It then cancels the worker and waits for its loop to end
        /// before disposing the timer and the form.
        /// </summary>
        private void RealTimeData_FormClosed(object sender, FormClosedEventArgs e)
        {
            //描画リソースを解放する
            if (chart1 != null)
                chart1.Dispose();

            // Undoes the REMOTE1 that Shown sent on serial links, using the same connected-unit
            // mask.
            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Serial_USB)
            {
                CommServer.InstructTryFlag = false;
                int sendData = 0;
                for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
                {
                    if (CommServer.UnitInfo[i].Connect == true && CommServer.UnitInfo[i].SoftConnect == true)
                    {
                        sendData |= 1 << i;
                    }
                }
                lock (CommServer.CmdSendAckLock)
                {
                    CommUnit.CmdSendAck_AllAtOnce("REMOTE0", RecvKindEnum.REMOTEOK, sendData);
                    lock (CommServer.CmdRecvAckLock)
                    {
                        CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.REMOTEOK, sendData);
                    }

                    Msr.RemoteCommOn = false;
                }
            }
            CommServer.InstructTryFlag = true;
            Msr.Kind = MsrKindEnum.CHECK_NON;

            //2018/12/20 計測中フラグを管理する
            Msr.DuringFlag = false;
            ScreenDisp1.CancelAsync();

            // Waits on the UI thread while still pumping messages so pending progress reports can
            // drain. Any that arrive reach ScreenDispRealTime, which goes to UnitConnectInfoDisp
            // because DuringFlag is false. That method returns at once since FormLoadCompleted is
            // 0, so the disposed chart is not touched.
            while (ScreenDisp_DoFlag == true)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }

            OnOffTimer.Dispose();

            Dispose();
        }

        private void RealTimeData_Shown(object sender, EventArgs e)
        {
            // Runs once, because a second Shown finds FormLoadCompleted above 0. Order matters:
            // localized text first, then DispInit builds Grid and the chart before DispClear
            // indexes into them. Worker handlers are wired next and REMOTE1 is sent on serial
            // links. Only after FormLoadCompleted becomes 2 is the worker started, so the first
            // progress report finds a ready form.
            if (FormLoadCompleted > 0)
            {
                return;
            }
            FormLoadCompleted = 1;

            this.checkBox5.Visible = true;
            this.checkBox6.Visible = true;
            this.checkBox7.Visible = true;
            this.checkBox8.Visible = true;

            // Padded by six spaces, matching label25's padding in MultilingualMgt.
            this.label_N95RT.Text = new string(' ', 6) + global::MaskFit02.Properties.Resources.AdvancedDatabaseTools_ListExportValidationCheckLabel07;//2019/07/09メッセージ変更

            //中国語選択時のフォント修正
            Msr.ChineseLangFontChkForm(this);
            Msr.ChineseLangFontChkGroupBox(this.groupBox1);
            Msr.ChineseLangFontChkGroupBox(this.groupBox2);
            Msr.ChineseLangFontChkGroupBox(this.groupBox3);
            Msr.ChineseLangFontChkGroupBox(this.groupBox12);

            //2018/12/26 ターミナル切り替え修正　ここから
            BtnExit.Enabled = false;
            BtnStartStop.Enabled = false;

            //2017/10/21 選択言語で表示文字列取得
            MultilingualMgt();

            //ICON切り替え
            this.Icon = Properties.Resources.AcuuFit9000;
            //画面上部タイトル表示
            this.Text = Properties.Resources.MenuMain_Realtime;
            //アプリケーションタイトル表示
            Msr.SoftwareTitleDisp(this);


            Msr.Kind = MsrKindEnum.REALTIME_CHECK;
            HalfwayStopInstruction = false;
            Msr.DuringFlag = false;  //2018/12/20 計測中フラグを管理する
            // If this changes the box, CheckedChanged fires but returns at once because
            // FormLoadCompleted is still 1.
            ConcentrationModeCheck.Checked = false;

            ChartTitleStrSet(Properties.Resources.RealTimeData_FIT_FACTOR);

            BtnStartStop.Text = global::MaskFit02.Properties.Resources.RealTimeData_BtnStartStop1;
            BtnExit.Enabled = true;
            BtnStartStop.Enabled = true;

            BtnStartStop.Focus();
            //2018/12/26 ターミナル切り替え修正　ここまで

            //コントロール持ち回り用（リソース解放順にも利用）
            DispInit();

            //画面クリア処理
            DispClear();
            // Binds the NaN-filled history so the chart shows empty axes before any run.
            ShowChartDummy(chart1);

            //計測開始
            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                // All per-unit run flags start cleared, including SendUnitNumberCompleteFlag, so
                // the first idle tick sends unit numbers and BV.
                CommServer.UnitInfo[cntUnit].NormalCompleteFlag = false;
                CommServer.UnitInfo[cntUnit].MiddleStopOrFailFlag = false;
                CommServer.UnitInfo[cntUnit].MeasuringFlag = false;
                CommServer.UnitInfo[cntUnit].SendUnitNumberCompleteFlag = false;//2019/08/19
            }

            // Handlers are attached here, and the once-only guard at the top keeps them from being
            // added twice.
            ScreenDisp1.DoWork += new DoWorkEventHandler(ScreenDisp1_DoWork);
            ScreenDisp1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ScreenDisp1_RunWorkerCompleted);
            ScreenDisp1.ProgressChanged += new ProgressChangedEventHandler(ScreenDisp1_ProgressChanged);
            ScreenDisp1.WorkerSupportsCancellation = true;
            ScreenDisp1.WorkerReportsProgress = true;

            MsgBoxDisp1.DoWork += new DoWorkEventHandler(MsgBoxDisp1_DoWork);
            MsgBoxDisp1.ProgressChanged += new ProgressChangedEventHandler(MsgBoxDisp1_ProgressChanged);
            MsgBoxDisp1.WorkerSupportsCancellation = false;
            MsgBoxDisp1.WorkerReportsProgress = true;
            MsgBoxDisp1Result = System.Windows.Forms.DialogResult.None;

            // Serial links only: REMOTE1 goes to the mask of connected units (5 for units 0 and
            // 2), and Msr.RemoteCommOn records it. FormClosed later sends REMOTE0.
            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Serial_USB)
            {
                CommServer.InstructTryFlag = false;
                int sendData = 0;
                for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
                {
                    if (CommServer.UnitInfo[i].Connect == true && CommServer.UnitInfo[i].SoftConnect == true)
                    {
                        sendData |= 1 << i;
                    }
                }
                lock (CommServer.CmdSendAckLock)
                {
                    CommUnit.CmdSendAck_AllAtOnce("REMOTE1", RecvKindEnum.REMOTEOK, sendData);
                    lock (CommServer.CmdRecvAckLock)
                    {
                        CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.REMOTEOK, sendData);
                    }

                    Msr.RemoteCommOn = true;
                }
            }

            // Captured after layout as the 1:1 reference for RealTimeData_FontSizeChange.
            OrgWnSize = this.Size;
            BtnStartStop_OrgFontSize = BtnStartStop.Font.Size;
            BtnExit_OrgFontSize = BtnExit.Font.Size;

            CommServer.InstructTryFlag = true;
            SeqStartTime = DateTime.Now;
            FormLoadCompleted = 2;

            // The worker starts only after FormLoadCompleted is 2.
            ScreenDisp1.RunWorkerAsync();

            // Configured but not started; ChkRecvDataA starts it. AutoReset is true, but the
            // handler stops the timer on its first elapse, so each start yields one elapse.
            OnOffTimer.Elapsed += OnOffTimer_Elapsed;
            OnOffTimer.Interval = 60000;
            OnOffTimer.AutoReset = true;

        }

        //2020/07/20 追加 | 生成開始から1分経過毎に開始可否判断
        private void OnOffTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread, since the System.Timers.Timer has no synchronizing
            // object. It stops the timer and sets OnOffFlg, which lets ChkRecvDataA send plug
            // state 1 on a later tick. Removing and re-adding the handler leaves the subscription
            // as it was.
            OnOffTimer.Stop();
            OnOffTimer.Elapsed -= OnOffTimer_Elapsed;
            OnOffFlg = true;
            OnOffTimer.Elapsed += OnOffTimer_Elapsed;
        }

        /// <summary>
        /// 計測開始時の正常性チェック
        /// </summary>
        /// <returns></returns>
        private bool StartChk()
        {
            //「矯正動作選択」画面の中から実行中のユニット数を確認
            int CheckCnt = 0;
            // Counts units that are connected, used and ticked. Because Use was just copied from
            // the same boxes, this equals connected units with a ticked box. Zero shows a message
            // and returns false, leaving the form idle.
            for (int DtUnit = 0; DtUnit < (int)UnitEnum.ENUM_MAX; DtUnit++)
            {
                //用途
                // 画面から実行中のユニット数のチェックは、「動作中」ではなく「矯正動作選択の実行可能の対象となっているか」を見る
                //
                //補足
                // 動作試験に於ける接続数・実行数の関係の場合は、「選択できる事」はありえる
                if (CommServer.UnitInfo[DtUnit].Connect == true && CommServer.UnitInfo[DtUnit].SoftConnect == true && CommServer.UnitInfo[DtUnit].Use == true && ListCheckExecuteChk[DtUnit].Checked == true)
                {
                    CheckCnt++;
                }
            }

            if (CheckCnt == 0)
            {
                MessageBox.Show(Properties.Resources.FitTestData_No_connection_unit, Properties.Resources.ExitStr2, MessageBoxButtons.OK, MessageBoxIcon.None);
                return false;
            }

            return true;
        }

        /// <summary>
        /// リストユニット・テストソリューション用フォント・リソースタスト等
        /// </summary>
        private void MultilingualMgt()
        {
            // Applies localized texts to buttons, group boxes, the mode toggle and unit labels;
            // only Shown calls it.
            BtnExit.Text = Properties.Resources.RealTimeData_EXIT;

            this.groupBox1.Text = global::MaskFit02.Properties.Resources.RealTimeData_groupBox1;
            this.groupBox2.Text = global::MaskFit02.Properties.Resources.RealTimeData_groupBox2;
            this.groupBox3.Text = global::MaskFit02.Properties.Resources.RealTimeData_groupBox3;
            this.groupBox12.Text = global::MaskFit02.Properties.Resources.RealTimeData_groupBox12;
            this.ConcentrationModeCheck.Text = global::MaskFit02.Properties.Resources.RealTimeData_ConcentrationModeCheck;

            this.label25.Text = new string(' ', 6) + global::MaskFit02.Properties.Resources.RealTimeData_ListItemClm_PortaCount1;
            this.label21.Text = global::MaskFit02.Properties.Resources.RealTimeData_ListItemLaw1;
            this.label22.Text = global::MaskFit02.Properties.Resources.RealTimeData_ListItemLaw2;
            this.label23.Text = global::MaskFit02.Properties.Resources.RealTimeData_ListItemLaw3;
            this.label24.Text = global::MaskFit02.Properties.Resources.RealTimeData_ListItemLaw4;
        }

        private void ShowChartDummy(Chart chart)
        {
            // Binds Y values only, with no X labels, so each series shows its current history,
            // which is all NaN right after ChartDataClear.
            for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
            {
                chart.Series[i].Points.DataBindY(ChartDataList[i]);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void DispInit()
        {
            // Builds the controls everything else indexes: fresh report-line lists per unit, the
            // Grid list, both grids' columns and rows, the execute-box list and the chart. Grid
            // must be filled before the init methods below and before DispClear, since they index
            // into it.
            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                CommUnit.ReportAckStr[cntUnit] = new List<string>();
            }

            //フレームグリッド初期表示
            Grid.Clear();
            Grid.Add(dataGridView1);
            Grid.Add(dataGridView2);

            DataGridInitFitFactor(Grid[(int)GridEnum.FitFactor]);
            DataGridInitCommunication(Grid[(int)GridEnum.Communication]);

            LawDispInitFitFactor(Grid[(int)GridEnum.FitFactor]);
            ClmDispInitCommunication(Grid[(int)GridEnum.Communication]);

            //デバッグに於けるチャック位置用
            InitCheckExecuteChk();

            InitChart(chart1);
        }

        /// <summary>
        /// 初期化①
        /// </summary>
        private void DispClear()
        {
            // Blanks every unit's four fit factor cells and its status cell. The error row text
            // turns white until ChkRecvWarning or an error sets it to black or red.
            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                DataGridView _grid = Grid[(int)GridEnum.FitFactor];
                _grid[cntUnit, (int)GridFitFactorEnum.Ambient].Value = "";
                _grid[cntUnit, (int)GridFitFactorEnum.Mask].Value = "";
                _grid[cntUnit, (int)GridFitFactorEnum.FitFactor].Value = "";
                _grid[cntUnit, (int)GridFitFactorEnum.ErrStatus].Value = "";
                _grid[cntUnit, (int)GridFitFactorEnum.ErrStatus].Style.ForeColor = Color.White;

                _grid = Grid[(int)GridEnum.Communication];
                _grid[cntUnit, 0].Value = "";
            }
        }

        /// <summary>
        /// 初期化②
        /// </summary>
        private void ChartDataClear(Chart chart)
        {
            // Replaces each unit's history with 110 NaN points and empties both moving-average
            // windows. The first fit factor or concentration of a run therefore averages a single
            // sample. The time labels become 110 blanks.
            for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
            {
                ChartDataList[i] = new List<double>();
                ChartDataList[i].Clear();

                for (int j = 0; j < MAX_HISTORY; j++)
                {
                    ChartDataList[i].Add(Double.NaN);
                }

                MaCaList[i] = new List<double>();
                MaAmbientList[i] = new List<double>();

                MaCaList[i].Clear();
                MaAmbientList[i].Clear();
            }
            ChartTimeStrList.Clear();
            for (int i = 0; i < MAX_HISTORY; i++)
            {
                ChartTimeStrList.Add(" ");   //ダミー表示
            }
        }

        /// <summary>
        /// チャート初期化
        /// </summary>
        /// <param name="chart">チャートコントロール</param>
        private void InitChart(Chart chart)
        {
            //各Seriesの設定
            chart.SuppressExceptions = true;

            // [series[？] ??? ]にした理由は、複数案件に於ける数量変更の考慮のため
            // 基本的にジェネレート時に記載されている「決まった部分」のみ変更していく事で
            // 4→8案件が発生した場合でも追加で記載していかなければならない個所を限定する事が可能となる
            series1 = new Series();
            // Builds four series that replace the designer's single series, so chart.Series index
            // i is unit i. It then sets axes and titles and fills the history lists through
            // ChartDataClear.
            series2 = new Series();
            series3 = new Series();
            series4 = new Series();

            series.Add(series1);
            series.Add(series2);
            series.Add(series3);
            series.Add(series4);

            // セリーズ線の色
            for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
            {
                // Legend text is the localized unit name followed by the unit number 1 to 4.
                series[i].LegendText = global::MaskFit02.Properties.Resources.RealTimeData_PortaCount + " " + global::MaskFit02.Properties.Resources._Common_No_Str + (i + 1);
                series[i].Color = SeriesLineColor[i];
                series[i].MarkerColor = SeriesLineColor[i];
                series[i].MarkerSize = 5;
                series[i].MarkerStyle = MarkerStyle.Diamond;
                series[i].ChartType = SeriesChartType.Spline;
            }

            // Removes the designer series before adding the four new ones, so nothing else
            // occupies those index positions.
            chart.Series.Clear();
            for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
            {
                chart.Series.Add(series[i]);
            }

            chart.ChartAreas[0].BackColor = Color.White;
            chart.ChartAreas[0].AxisX.Title = global::MaskFit02.Properties.Resources.RealTimeData_Time;
            chart.ChartAreas[0].AxisX.Minimum = 0;
            // X runs 0 to 109, one position per history entry; with Interval 10, grid lines fall
            // at 0, 10 and on up to 100.
            chart.ChartAreas[0].AxisX.Maximum = (MAX_HISTORY - 1);
            chart.ChartAreas[0].AxisX.Interval = 10;

            // Fit-mode axis: logarithmic Y from 1 to 1,000,000. ChartY_MaxSettingLogType later
            // lowers the maximum to fit the data.
            ChartModeChange(true);


            chart.ChartAreas[0].AxisX.MajorGrid.Enabled = true;
            chart.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.LightGray;
            chart.ChartAreas[0].AxisX.LabelAutoFitMaxFontSize = 7;

            chart.ChartAreas[0].AxisY.MajorGrid.Enabled = true;
            chart.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.LightGray;
            chart.ChartAreas[0].AxisY.LabelAutoFitMaxFontSize = 8;

            ChartTitleDisp(chart);

            ChartDataClear(chart);
        }

        private void ChartTitleDisp(Chart chart)
        {
            // Chooses the concentration or fit factor title from the mode box, and rewrites the
            // titles only when the axis title differs.
            string ST;
            if (ConcentrationModeCheck.Checked == true)
            {
                ST = global::MaskFit02.Properties.Resources.RealTimeData_Ambient_Concentration;
            }
            else
            {
                ST = global::MaskFit02.Properties.Resources.RealTimeData_FIT_FACTOR;
            }

            if (chart.ChartAreas[0].AxisY.Title != ST)
            {
                chart.Titles.Clear();
                chart.Titles.Add(ST);
                chart.ChartAreas[0].AxisY.Title = ST;
            }
        }

        /// <summary>
        /// チャート描画
        /// </summary>
        private void timer1_Tick_Chart()
        {
            // Redraws chart1 from the current history lists.
            ShowChart(chart1);
        }

        /// <summary>
        /// データのバインド
        /// </summary>
        /// <param name="chart"></param>
        private void ShowChart(Chart chart)
        {
            // Inactive units have their points cleared. The first active unit binds both the time
            // labels and its values; later active units bind values only, lining up by index with
            // the same 110 positions.
            bool first = false;
            for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
            {
                if (!CommServer.UnitInfo[i].Connect || !CommServer.UnitInfo[i].SoftConnect || !CommServer.UnitInfo[i].Use || !CommServer.UnitInfo[i].MeasuringFlag)
                {
                    chart.Series[i].Points.Clear();
                }
                else
                {
                    if (!first)
                    {
                        chart.Series[i].Points.DataBindXY(ChartTimeStrList, ChartDataList[i]);
                        first = true;
                    }
                    else
                    {
                        chart.Series[i].Points.DataBindY(ChartDataList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// グリッド 初期化
        /// 
        /// ・データ　ロー部分
        /// ・コネクトユニット 行ヘッダ部分(横１行目)
        /// </summary>
        private void DataGridInitFitFactor(DataGridView _grid)
        {
            // Adds four read-only, non-sortable columns, one per unit, each 176 px wide. With the
            // 217 px row header set in LawDispInitFitFactor, the total is 217 + 4 × 176 = 921 px
            // inside the 922 px grid.
            List<string> columnHeaderText = new List<string>();

            columnHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemLaw1);
            columnHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemLaw2);
            columnHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemLaw3);
            columnHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemLaw4);

            _grid.RowHeadersVisible = true;
            _grid.MultiSelect = false;
            _grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            _grid.AllowUserToResizeColumns = false;
            _grid.AllowUserToResizeRows = false;
            _grid.ScrollBars = ScrollBars.None;

            //2018.0704 画像配置の為（サイズ比率計算は、全体が４等分で配置されるものとして　縦２をLAW行４列）
            _grid.Width = 922;
            _grid.Height = 110;

            _grid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            _grid.DefaultCellStyle.Font = new Font(Msr.SetteingFont, 10, FontStyle.Bold);
            _grid.DefaultCellStyle.ForeColor = Color.Black;

            //TableLayoutPanelに配置し、AutoSizeを指定しなかった時、
            //DockStyle.None（デフォルト）だとControlSizeに関わらず20px*10pxになるらしい
            //DockStyle.FillならControlSize一杯まで広がる
            //今回は、計算によって位置を決めているのでNoneデフォルト値で問題ない
            _grid.Dock = DockStyle.None;

            // Both operands are EditOnEnter, so the mode is EditOnEnter; the columns are read-only
            // regardless.
            _grid.EditMode = (DataGridViewEditMode.EditOnEnter | DataGridViewEditMode.EditOnEnter);

            _grid.AllowUserToAddRows = false;
            //データ　ローの名前付けとレイアウトデータの挿入をforEachで行っている

            foreach (var s in columnHeaderText)
            {
                //表示データの元を作成
                DataGridViewTextBoxColumn tx = new DataGridViewTextBoxColumn();
                tx.HeaderText = s;

                tx.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                tx.Width = 176;

                //読み取り専用で行を作る
                tx.ReadOnly = true;

                tx.SortMode = DataGridViewColumnSortMode.NotSortable;

                _grid.Columns.AddRange(new DataGridViewColumn[] { tx });
            }
        }

        /// <summary>
        /// グリッド②
        /// ・コネクトユニット  縦行部分(縦一行目)
        /// </summary>
        /// <param name="_grid"></param>
        private void LawDispInitFitFactor(DataGridView _grid)
        {
            // Sets the row headers, indexed by GridFitFactorEnum, each 22 px high.
            List<string> rowHeaderText = new List<string>();

            rowHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemClm_FitFactor1);
            rowHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemClm_FitFactor2);
            rowHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemClm_FitFactor3);
            rowHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemClm_FitFactor4);

            _grid.Rows.Clear();
            _grid.RowCount = rowHeaderText.Count;

            _grid.RowHeadersWidth = 217;
            _grid.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            // The row loop runs to GridFitFactorEnum.ENUM_MAX, which matches the four row texts above.
            for (int i = 0; i < (int)GridFitFactorEnum.ENUM_MAX; i++)
            {
                _grid.Rows[i].HeaderCell.Value = rowHeaderText[i];
                _grid.Rows[i].Height = 22;
            }

            // Clearing CurrentCell removes the default selection highlight.
            _grid.CurrentCell = null;
        }

        /// <summary>
        /// グリッド
        /// ・コネクトユニット 表部分（横４行目）
        /// </summary>
        /// <param name="_grid"></param>
        private void DataGridInitCommunication(DataGridView _grid)
        {
            // Communication grid: the same four 176 px unit columns, with column headers hidden;
            // its rows come from ClmDispInitCommunication.
            List<string> columnHeaderText = new List<string>();

            columnHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemLaw1);
            columnHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemLaw2);
            columnHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemLaw3);
            columnHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemLaw4);

            _grid.RowHeadersVisible = true;
            _grid.MultiSelect = false;
            _grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            _grid.AllowUserToResizeColumns = false;
            _grid.AllowUserToResizeRows = false;
            _grid.ScrollBars = ScrollBars.None;

            //2018.0704 画像配置の為（サイズ比率計算は、全体が４等分で配置されるものとして　縦２をLAW行４列）
            _grid.Width = 922;

            _grid.ColumnHeadersVisible = false;
            _grid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            _grid.DefaultCellStyle.Font = new Font(Msr.SetteingFont, 10, FontStyle.Bold);
            _grid.DefaultCellStyle.ForeColor = Color.Black;
            // Each column sets MiddleLeft below, and a column style overrides this grid-wide
            // MiddleRight for its cells.
            _grid.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            //TableLayoutPanelに配置し、AutoSizeを指定しなかった時、
            //DockStyle.None（デフォルト）だとControlSizeに関わらず20px*10pxになるらしい
            //DockStyle.FillならControlSize一杯まで広がる
            //今回は、計算によって位置を決めているのでNoneデフォルト値で問題ない
            _grid.Dock = DockStyle.None;

            _grid.EditMode = (DataGridViewEditMode.EditOnEnter | DataGridViewEditMode.EditOnEnter);

            _grid.AllowUserToAddRows = false;
            //データ　ローの名前付けとレイアウトデータの挿入をforEachで行っている
            foreach (var s in columnHeaderText)
            {
                //表示データの元を作成
                DataGridViewTextBoxColumn tx = new DataGridViewTextBoxColumn();
                tx.HeaderText = s;

                //ロー内データは左寄せ
                tx.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                tx.Width = 176;

                //読み取り専用で行を作る
                tx.ReadOnly = true;

                tx.SortMode = DataGridViewColumnSortMode.NotSortable;

                _grid.Columns.AddRange(new DataGridViewColumn[] { tx });
            }
        }

        /// <summary>
        /// グリッド④
        /// ・コネクトユニット 縦列部分(縦３行目)
        /// </summary>
        /// <param name="_grid"></param>
        private void ClmDispInitCommunication(DataGridView _grid)
        {
            // Three rows. Row 0 is the run status written by StartOperation and
            // SeqStatusStrDispInit; rows 1 and 2 are the port and serial names written by
            // UnitConnectInfoDisp.
            List<string> rowHeaderText = new List<string>();

            rowHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemClm_Communication1);
            rowHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemClm_Communication2);
            rowHeaderText.Add(global::MaskFit02.Properties.Resources.RealTimeData_ListItemClm_Communication3);

            _grid.Rows.Clear();
            _grid.RowCount = rowHeaderText.Count;

            _grid.RowHeadersWidth = 217;
            _grid.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            for (int i = 0; i < rowHeaderText.Count; i++)
            {
                _grid.Rows[i].HeaderCell.Value = rowHeaderText[i];
            }

            _grid.CurrentCell = null;
        }

        //左列チェック：チェックしていない項目はレポートに出力しない
        /// <summary>
        /// デバック時に"どこをチェックしたか"を保持するメソッド
        /// </summary>
        private void InitCheckExecuteChk()
        {
            // checkBox1 to checkBox4 map to units 0 to 3, matching the designer columns under the
            // No.1 to No.4 labels.
            ListCheckExecuteChk.Clear();
            ListCheckExecuteChk.Add(checkBox1);
            ListCheckExecuteChk.Add(checkBox2);
            ListCheckExecuteChk.Add(checkBox3);
            ListCheckExecuteChk.Add(checkBox4);
        }

        /// <summary>
        /// 「計測準備ステータス」へ入る為の挿入メソッド
        /// </summary>
        private void CheckSeqInit()
        {
            // Reset before the phase sequence: Use is copied from the execute boxes, the phase
            // becomes Init, and both the mask-sample latch and the generator flag are cleared.
            CopyGridChechkBoxToUseFlag();
            CheckSeqCnt = (int)SeqStatusEnum.Init;
            MaskSamplingFlag = false;
            OnOffFlg = false;
        }

        /// <summary>
        /// 計測命令プロトコルを矯正機ごとに発行
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        private string RealTimeCmdMake(int ch)
        {
            // Builds "REALTIME 5,5,<purge>,<RealMSTime>", reading the purge time from a PGT
            // exchange with the unit. If the reply text after its first three characters is 1550,
            // integer division by 100 gives 15 and the result is "REALTIME 5,5,15,500". A value
            // that gives 0 becomes 5, and a reply that fails to parse becomes 7. MaskPurgeTimeN95
            // keeps the same number for phase timing.
            int pgt = 0;
            string strCmd = "REALTIME ";

            //purgeTime
            strCmd += 5;

            strCmd += ",";
            //sampleTime
            strCmd += 5;
            strCmd += ",";

            //ペースサンプル時（1byte loop shift)
            int bit = 1 << ch;

            // 【判定】
            // コネクトの "OFF or ON" -> "実行対象選択" -> "接続選択中 or 接続なし"
            if (CommServer.UnitInfo[ch].Connect == true && CommServer.UnitInfo[ch].SoftConnect == true && CommServer.UnitInfo[ch].Use == true)
            {
                lock (CommServer.CmdSendAckLock)
                {
                    CommUnit.CmdSendAck_AllAtOnce("PGT", RecvKindEnum.PGT, bit);
                    lock (CommServer.CmdRecvAckLock)
                    {
                        CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.PGT, bit);

                        try
                        {
                            pgt = (int.Parse(CommServer.UnitInfo[ch].RecvStr.Substring(3, CommServer.UnitInfo[ch].RecvStr.Length - 3))) / 100;

                            //点検モード
                            if (pgt == 0)
                            {
                                strCmd += 5;
                                MaskPurgeTimeN95[ch] = 5;
                            }
                            else
                            {
                                strCmd += pgt;
                                MaskPurgeTimeN95[ch] = pgt;
                            }

                        }
                        catch
                        {
                            strCmd += 7;
                            MaskPurgeTimeN95[ch] = 7;
                        }
                    }
                }
            }

            strCmd += ",";
            strCmd += RealMSTime;

            return strCmd;
        }

        /// <summary>
        /// 計測ステータス文字列の表示
        /// </summary>
        /// <param name="ch"></param>
        private void SeqStatusStrDispInit(int ch)
        {
            // Maps the shared phase to its localized text, empty for any other value. It writes
            // row 0 only when the text differs, so CheckSeqMgtA's per-tick call does not rewrite
            // an unchanged cell.
            string status = "";

            switch (CheckSeqCnt)
            {
                case (int)SeqStatusEnum.Init: status = Properties.Resources.RealTimeData_Status_Initialize; break;
                case (int)SeqStatusEnum.AmbientPurge: status = Properties.Resources.RealTimeData_Status_Ambient_Purge; break;
                case (int)SeqStatusEnum.AmbientSample: status = Properties.Resources.RealTimeData_Status_Ambient_Sample; break;
                case (int)SeqStatusEnum.MaskPurge: status = Properties.Resources.RealTimeData_Status_Mask_Purge; break;
                case (int)SeqStatusEnum.MaskSample: status = Properties.Resources.RealTimeData_Status_Mask_Sample; break;
            }

            DataGridView _grid = Grid[(int)GridEnum.Communication];
            string str = (string)_grid[ch, 0].Value;
            if (str != status)
            {
                _grid[ch, 0].Value = status;
            }
        }

        private void SeqStatusStrDispPlus(int ch)
        {
            // Appends one dot to the unit's status text per call while the phase stays the same.
            DataGridView _grid = Grid[(int)GridEnum.Communication];
            string str = (string)_grid[ch, 0].Value;
            _grid[ch, 0].Value = str + ".";
        }

        private void ChartTitleStrSet(string s)
        {
            // Replaces the chart title and the Y axis title with s. LangKind values 4 and 7 get
            // their own title font sizes of 7 and 10 points.
            chart1.Titles.Clear();
            chart1.Titles.Add(s);

            if (Msr.Setting.LangKind == 4) chart1.Titles[0].Font = new Font("Microsoft Sans Serif", 7.0f, System.Drawing.FontStyle.Regular);
            if (Msr.Setting.LangKind == 7) chart1.Titles[0].Font = new Font("Microsoft Sans Serif", 10.0f, System.Drawing.FontStyle.Regular);

            if (Msr.Setting.LangKind == 4) chart1.ChartAreas[0].AxisY.TitleFont = new Font("Microsoft Sans Serif", 7.0f, System.Drawing.FontStyle.Regular);
            if (Msr.Setting.LangKind == 7) chart1.ChartAreas[0].AxisY.TitleFont = new Font("Microsoft Sans Serif", 10.0f, System.Drawing.FontStyle.Regular);

            chart1.ChartAreas[0].AxisY.Title = s;
        }

        private void ChartModeChange(bool Flag)
        {
            // true gives a logarithmic axis from 1 to 1,000,000 for fit factors; false gives a
            // linear axis from 0 to 10,000. Only InitChart calls it, with true.
            if (Flag == true)
            {
                chart1.ChartAreas[0].AxisY.Minimum = 1;
                chart1.ChartAreas[0].AxisY.Maximum = 1000000;
                chart1.ChartAreas[0].AxisY.IsLogarithmic = true;
            }
            else
            {
                chart1.ChartAreas[0].AxisY.Minimum = 0;
                chart1.ChartAreas[0].AxisY.Maximum = 10000;
                chart1.ChartAreas[0].AxisY.IsLogarithmic = false;
            }
        }

        private void ChartY_MaxSettingLogType(double MaxValue)
        {
            // Sets the log-axis maximum to the next power of ten above the data, from 100 up to
            // 1,000,000. A max of 4,500 passes 1000 < 4500 and gives 10,000. Exactly 100 fails 100
            // < 100 and gives 100. An all-NaN history yields 0 and gives 100.
            double MaxY = 1000000d;

            if (100000d < MaxValue)
            {
                MaxY = 1000000d;
            }
            else if (10000d < MaxValue)
            {
                MaxY = 100000d;
            }
            else if (1000d < MaxValue)
            {
                MaxY = 10000d;
            }
            else if (100 < MaxValue)
            {
                MaxY = 1000d;
            }
            else
            {
                MaxY = 100d;
            }

            chart1.ChartAreas[0].AxisY.Maximum = MaxY;
        }

        private double MaxValueChartDataList()
        {
            //隣と大きさを比べて、大きかったら「大きい方の値」を採用する
            double ret = 0;
            // Finds the highest value in the history of every active unit, starting from 0. NaN
            // entries never win because ret < NaN is false, so an all-NaN history returns 0.
            for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
            {
                if (CommServer.UnitInfo[i].Connect == true && CommServer.UnitInfo[i].SoftConnect == true && CommServer.UnitInfo[i].Use == true && CommServer.UnitInfo[i].MeasuringFlag == true)
                {
                    foreach (double d in ChartDataList[i])
                    {
                        if (d != Double.NaN)
                        {
                            if (ret < d)
                            {
                                ret = d;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        private void ConcentrationModeCheck_CheckedChanged(object sender, EventArgs e)
        {
            // Switching modes clears the history, swaps the titles and redraws the empty lists.
            // StartOperation disables this box during a run, so a switch can only happen while
            // idle.
            if (FormLoadCompleted < 2)
            {
                return;
            }

            CheckBox cb = (CheckBox)sender;

            ChartDataClear(chart1);

            if (cb.Checked == false)
            {
                ChartTitleStrSet(Properties.Resources.RealTimeData_FIT_FACTOR);
            }
            else
            {
                ChartTitleStrSet(Properties.Resources.RealTimeData_Ambient_Concentration);
            }

            ShowChartDummy(chart1);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }

            // Opens CommunicationChk modeless and centered on screen; this form keeps running its
            // worker meanwhile.
            Form f = new CommunicationChk();
            f.StartPosition = FormStartPosition.CenterScreen;
            f.Show();
        }

        /// <summary>
        /// フィットテストチェック
        /// </summary>
        private void CheckSeqMgtA()
        {
            // Concentration mode has no timed phases, so each tick pins the phase to AmbientSample
            // and refreshes each active unit's status. SeqStatusStrDispInit writes that status
            // only if it changed.
            CheckSeqCnt = (int)SeqStatusEnum.AmbientSample;
            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                if (CommServer.UnitInfo[cntUnit].Connect == true && CommServer.UnitInfo[cntUnit].SoftConnect == true && CommServer.UnitInfo[cntUnit].Use == true && CommServer.UnitInfo[cntUnit].MeasuringFlag == true)
                {
                    SeqStatusStrDispInit(cntUnit);
                }
            }
        }

        /// <summary>
        /// Reads a warning string of at least eight characters, where '1' at index 0, 1, 3, 4, 5 or
        /// 6 adds that warning; indexes 2 and 7 are not examined. No warnings gives a blank black
        /// cell and returns true. Otherwise the texts are joined with "; " into the error row, in
        /// red unless the alcohol warning is among them. "01000100" gives the CountOver and Pump
        /// texts in red. A shorter string returns false and leaves the cell alone.
        /// </summary>
        private bool ChkRecvWarning(int ch, string es)
        {
            if (es.Length < 8)
            {
                return false;
            }

            char[] ca = es.ToCharArray();
            List<string> cl = new List<string>();
            if (ca[0] == '1') cl.Add(global::MaskFit02.Properties.Resources.WARN_PowerSupplyVoltage);
            if (ca[1] == '1') cl.Add(global::MaskFit02.Properties.Resources.WARN_CountOver);
            if (ca[3] == '1') cl.Add(global::MaskFit02.Properties.Resources.WARN_Alcohol);
            if (ca[4] == '1') cl.Add(global::MaskFit02.Properties.Resources.WARN_Peltier);
            if (ca[5] == '1') cl.Add(global::MaskFit02.Properties.Resources.WARN_Pump);
            if (ca[6] == '1') cl.Add(global::MaskFit02.Properties.Resources.WARN_PdLd);

            bool ret = false;
            if (cl.Count() < 1)
            {
                ret = true;
                DataGridView _grid = Grid[(int)GridEnum.FitFactor];
                _grid[ch, (int)GridFitFactorEnum.ErrStatus].Value = "";
                _grid[ch, (int)GridFitFactorEnum.ErrStatus].Style.ForeColor = Color.Black;
            }
            else
            {
                ret = false;
                string s = "";
                foreach (string str in cl)
                {
                    if (!string.IsNullOrEmpty(s))
                    {
                        s += "; ";
                    }
                    s += str;
                }
                {
                    DataGridView _grid = Grid[(int)GridEnum.FitFactor];
                    _grid[ch, (int)GridFitFactorEnum.ErrStatus].Value = s;

                    //2019/07/11（アルコール警告を含む場合は赤表示しない）
                    if (s.IndexOf(global::MaskFit02.Properties.Resources.WARN_Alcohol) == -1)
                    {
                        _grid[ch, (int)GridFitFactorEnum.ErrStatus].Style.ForeColor = Color.Red;
                    }
                    else
                    {
                        _grid[ch, (int)GridFitFactorEnum.ErrStatus].Style.ForeColor = Color.Black;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// One concentration-mode tick. F goes to all measuring units in one exchange, and each
        /// unit with both AF flags set contributes its sample. A unit missing them counts a miss
        /// and is stopped with an error after 20 in a row. Valid samples feed a 20-sample moving
        /// average, which is plotted, shown in the ambient cell and, with a generator configured,
        /// compared against the plug thresholds. Returns false when no unit produced a sample,
        /// leaving chart and time labels untouched.
        /// </summary>
        private bool ChkRecvDataA()
        {
            double[] data = new double[(int)UnitEnum.ENUM_MAX] { Double.NaN, Double.NaN, Double.NaN, Double.NaN };
            double[] ambient = new double[(int)UnitEnum.ENUM_MAX] { Double.NaN, Double.NaN, Double.NaN, Double.NaN };

            int sendData = 0;
            for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
            {
                if (CommServer.UnitInfo[i].Connect == true && CommServer.UnitInfo[i].SoftConnect == true && CommServer.UnitInfo[i].Use == true && CommServer.UnitInfo[i].MeasuringFlag == true)
                {
                    // Units 0, 1 and 3 measuring give 1 | 2 | 8 = 11.
                    sendData |= 1 << i;
                }
            }

            lock (CommServer.CmdSendAckLock)
            {
                CommUnit.CmdSendAck_AllAtOnce("F", RecvKindEnum.AF, sendData);
                lock (CommServer.CmdRecvAckLock)
                {
                    CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.AF, sendData);
                }
            }

            bool RecvFlag = false;
            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                if (CommServer.UnitInfo[cntUnit].Connect == true && CommServer.UnitInfo[cntUnit].SoftConnect == true && CommServer.UnitInfo[cntUnit].Use == true && CommServer.UnitInfo[cntUnit].MeasuringFlag == true)
                {
                    if (CommServer.UnitInfo[cntUnit].CommandRecvFlag[(int)RecvKindEnum.AF] == true && CommServer.UnitInfo[cntUnit].CommandRecvFlag[(int)RecvKindEnum.AF_DATA] == true)
                    {
                        CommServer.UnitInfo[cntUnit].AREPORT_NonRecvCnt = 0;
                    }
                    else
                    {
                        CommServer.UnitInfo[cntUnit].AREPORT_NonRecvCnt++;
                        // Below 20 consecutive misses, the unit just skips this tick; the count
                        // resets on the next reply.
                        if (CommServer.UnitInfo[cntUnit].AREPORT_NonRecvCnt < 20)
                        {
                            continue;
                        }

                        CommServer.UnitInfo[cntUnit].MeasuringFlag = false;
                        CommServer.UnitInfo[cntUnit].NormalCompleteFlag = false;
                        CommServer.UnitInfo[cntUnit].MiddleStopOrFailFlag = true;

                        string strErr = MaskFit02.Properties.Resources._Common_Error_Stop1;
                        DataGridView _grid = Grid[(int)GridEnum.FitFactor];
                        _grid[cntUnit, (int)GridFitFactorEnum.ErrStatus].Value = strErr;
                        _grid[cntUnit, (int)GridFitFactorEnum.ErrStatus].Style.ForeColor = Color.Red;

                        continue;
                    }

                    //"実際のデータ設定値"
                    RecvSensorData[cntUnit] = CommServer.UnitInfo[cntUnit].RecvSampleData;
                    // A negative sample counts as none: data stays NaN, so no new average is
                    // formed. The append further down still adds that NaN, leaving a gap in the
                    // unit's line.
                    if (!(RecvSensorData[cntUnit] < 0))
                    {
                        string es = CommServer.UnitInfo[cntUnit].ErrStatus;
                        ChkRecvWarning(cntUnit, es);

                        RecvFlag = true;
                        data[cntUnit] = RecvSensorData[cntUnit];
                    }
                }
            }

            if (RecvFlag == false)
            {
                return false;
            }

            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                double d = data[cntUnit];
                if (!double.IsNaN(d))
                {
                    // Clamped to 1, the bottom of the log Y axis, before entering the window.
                    if (d < 1) d = 1;

                    //リスト化（20個まで）、20以下は気にしない
                    MaAmbientList[cntUnit].Add(d);
                    if (MaAmbientList[cntUnit].Count > 20)
                    {
                        MaAmbientList[cntUnit].RemoveAt(0);
                    }

                    //取れたリストのMAX値から合計を出し、合計から平均値を算出し、その値をchartに渡す
                    double TotalMCa = 0;
                    for (int i = 0; i < MaAmbientList[cntUnit].Count(); i++)
                    {
                        TotalMCa += MaAmbientList[cntUnit][i];
                    }
                    // A window holding 100, 200 and 300 gives an average of 200.
                    ambient[cntUnit] = TotalMCa / MaAmbientList[cntUnit].Count();

                    // Generator control starts from the 11th sample in the window. The unit's N95
                    // box selects the N95 threshold pair instead of the normal pair.
                    if (Msr.Setting.GeneratorUse == true && MaAmbientList[cntUnit].Count > 10)
                    {
                        TP_LinkClass.TP_Link tpLink = new TP_LinkClass.TP_Link();
                        int n95on = Msr.Setting.GenaratorON;
                        int n95fre = Msr.Setting.GenaratorOFF;

                        switch (cntUnit)
                        {
                            case 0:
                                if (checkBox5.Checked == true)
                                {
                                    n95on = Msr.Setting.GenaratorONN95;
                                    n95fre = Msr.Setting.GenaratorOFFN95;
                                }
                                break;
                            case 1:
                                if (checkBox6.Checked == true)
                                {
                                    n95on = Msr.Setting.GenaratorONN95;
                                    n95fre = Msr.Setting.GenaratorOFFN95;
                                }
                                break;
                            case 2:
                                if (checkBox7.Checked == true)
                                {
                                    n95on = Msr.Setting.GenaratorONN95;
                                    n95fre = Msr.Setting.GenaratorOFFN95;
                                }
                                break;
                            case 3:
                                if (checkBox8.Checked == true)
                                {
                                    n95on = Msr.Setting.GenaratorONN95;
                                    n95fre = Msr.Setting.GenaratorOFFN95;
                                }
                                break;
                        }

                        // Two-state control that all units share through OnOffFlg. Take thresholds
                        // of 1000 and 3000: an average of 900 with the flag false sends state 0
                        // and starts the timer, and this repeats each tick while that holds. After
                        // 60 s the flag is true, and an average of 3,100 then sends state 1 and
                        // clears the flag.
                        if (OnOffFlg == false && ambient[cntUnit] <= n95on)
                        {
                            tpLink.SendToSmartPlugOrSwitch(Msr.Setting.Generator_IPAddr, 0);
                            OnOffTimer.Start();
                        }
                        else if (OnOffFlg == true && ambient[cntUnit] >= n95fre)
                        {
                            tpLink.SendToSmartPlugOrSwitch(Msr.Setting.Generator_IPAddr, 1);
                            OnOffFlg = false;
                        }
                    }
                }
            }

            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                if (CommServer.UnitInfo[cntUnit].Connect == true && CommServer.UnitInfo[cntUnit].SoftConnect == true && CommServer.UnitInfo[cntUnit].Use == true && CommServer.UnitInfo[cntUnit].MeasuringFlag == true)
                {
                    // Only measuring units get a point, and it is NaN for a unit without a sample
                    // this tick.
                    ChartDataList[cntUnit].Add(ambient[cntUnit]);
                    if (ChartDataList[cntUnit].Count >= MAX_HISTORY)
                    {
                        ChartDataList[cntUnit].RemoveAt(0);
                    }

                    DataGridView _grid = dataGridView1;
                    // Rounded up and then formatted with no decimals, so 123.2 shows as 124.
                    _grid[cntUnit, (int)GridFitFactorEnum.Ambient].Value = Math.Ceiling(ambient[cntUnit]).ToString("F0");
                }

            }

            // One time label per successful tick, shared by all units and trimmed by the same
            // 110-entry rule as the values.
            string now_time = DateTime.Now.ToString("HH:mm:ss");

            ChartTimeStrList.Add(now_time);
            if (ChartTimeStrList.Count >= MAX_HISTORY)
            {
                ChartTimeStrList.RemoveAt(0);
            }

            //折れ線グラフ二回目以降はchart1.Series[i].Points.AddY(Y);を使い
            //一個ずつプロットしていく方法もあるが、時々重くなるので、シンプルに書いた
            //合計を出す前に最大値設定を行う

            double MaxData = MaxValueChartDataList();

            // The axis maximum follows the largest plotted value before the redraw.
            ChartY_MaxSettingLogType(MaxData);

            timer1_Tick_Chart();
            return true;
        }

        private bool RealtimeSeq_CALC(int ch)
        {
            if (CommUnit.ReportAckStr[ch].Count < 1)
            {
                return true;
            }

            if (MaskSamplingFlag == false)
            {
                return true;
            }

            string CfStr = CommUnit.ReportAckStr[ch][4].ToString();
            string MaStr = CommUnit.ReportAckStr[ch][3].ToString(); //送信：未検出=0、受信：未検出=-999999

            double cf = 0;
            double ansDouble = 0;

            double Ca = 0;
            double MCa = 0;

            try
            {
                Ca = double.Parse(CfStr, System.Globalization.CultureInfo.InvariantCulture);
                MCa = double.Parse(MaStr, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return true;
            }

            if (Ca < 0)
            {
                return false;
            }
            if (MCa < 0)
            {
                return false;
            }

            // Only reports that pass the checks above enter the window, so a rejected report
            // leaves the average unchanged.
            MaCaList[ch].Add(Ca);

            //20個以上いったら消して20を最大に
            if (MaCaList[ch].Count > 20)
            {
                MaCaList[ch].RemoveAt(0);
            }

            double TotalMCa = 0;
            for (int i = 0; i < MaCaList[ch].Count(); i++)
            {
                TotalMCa += MaCaList[ch][i];
            }
            try
            {
                cf = TotalMCa / MaCaList[ch].Count();
            }
            catch (Exception)
            {
                return false;
            }
            if (MCa > 0)
            {
                try
                {
                    ansDouble = cf / MCa;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                // A zero mask count with an average of 50 gives 5,000 + FitFactors.Infinity.
                ansDouble = (cf / 0.01) + FitFactors.Infinity;
            }

            DataGridView _grid = dataGridView1;
            // The grid shows the averaged ambient and the raw mask count, both rounded up.
            _grid[ch, (int)GridFitFactorEnum.Ambient].Value = Math.Ceiling(cf).ToString("F0");
            double chartCalc = 0;

            _grid[ch, (int)GridFitFactorEnum.Mask].Value = Math.Ceiling(MCa).ToString("F0");

            // The cases differ only in which N95 box they read. The grid gets NormalFormat, and
            // the chart value is parsed back from DetailedFormat. Its first two characters are
            // stripped when the ratio exceeds FitFactors.Infinity, or when the unit is in N95 mode
            // and the ratio exceeds 200.
            switch (ch)
            {
                case 0:
                    if (ansDouble < 1)
                    {
                        _grid[ch, (int)GridFitFactorEnum.FitFactor].Value = FitFactors.NormalFormat(ansDouble, checkBox5.Checked);
                    }
                    else
                    {
                        _grid[ch, (int)GridFitFactorEnum.FitFactor].Value = FitFactors.NormalFormat(ansDouble, checkBox5.Checked);
                    }

                    if (ansDouble > FitFactors.Infinity)
                    {
                        chartCalc = Double.Parse(FitFactors.DetailedFormat(ansDouble, checkBox5.Checked).Remove(0, 2));
                    }
                    else
                    {
                        if (checkBox5.Checked == true && ansDouble > 200)
                        {
                            chartCalc = Double.Parse(FitFactors.DetailedFormat(ansDouble, checkBox5.Checked).Remove(0, 2));
                        }
                        else
                        {
                            chartCalc = Double.Parse(FitFactors.DetailedFormat(ansDouble, checkBox5.Checked));
                        }
                    }

                    break;
                case 1:
                    if (ansDouble < 1)
                    {
                        _grid[ch, (int)GridFitFactorEnum.FitFactor].Value = FitFactors.NormalFormat(ansDouble, checkBox6.Checked);
                    }
                    else
                    {
                        _grid[ch, (int)GridFitFactorEnum.FitFactor].Value = FitFactors.NormalFormat(ansDouble, checkBox6.Checked);
                    }
                    if (ansDouble > FitFactors.Infinity)
                    {
                        chartCalc = Double.Parse(FitFactors.DetailedFormat(ansDouble, checkBox6.Checked).Remove(0, 2));
                    }
                    else
                    {
                        if (checkBox6.Checked == true && ansDouble > 200)
                        {
                            chartCalc = Double.Parse(FitFactors.DetailedFormat(ansDouble, checkBox6.Checked).Remove(0, 2));
                        }
                        else
                        {
                            chartCalc = Double.Parse(FitFactors.DetailedFormat(ansDouble, checkBox6.Checked));
                        }
                    }
                    break;
                case 2:
                    if (ansDouble < 1)
                    {
                        _grid[ch, (int)GridFitFactorEnum.FitFactor].Value = FitFactors.NormalFormat(ansDouble, checkBox7.Checked);
                    }
                    else
                    {
                        _grid[ch, (int)GridFitFactorEnum.FitFactor].Value = FitFactors.NormalFormat(ansDouble, checkBox7.Checked);
                    }
                    if (ansDouble > FitFactors.Infinity)
                    {
                        chartCalc = Double.Parse(FitFactors.DetailedFormat(ansDouble, checkBox7.Checked).Remove(0, 2));
                    }
                    else
                    {
                        if (checkBox7.Checked == true && ansDouble > 200)
                        {
                            chartCalc = Double.Parse(FitFactors.DetailedFormat(ansDouble, checkBox7.Checked).Remove(0, 2));
                        }
                        else
                        {
                            chartCalc = Double.Parse(FitFactors.DetailedFormat(ansDouble, checkBox7.Checked));
                        }
                    }
                    break;
                case 3:
                    if (ansDouble < 1)
                    {
                        _grid[ch, (int)GridFitFactorEnum.FitFactor].Value = FitFactors.NormalFormat(ansDouble, checkBox8.Checked);
                    }
                    else
                    {
                        _grid[ch, (int)GridFitFactorEnum.FitFactor].Value = FitFactors.NormalFormat(ansDouble, checkBox8.Checked);
                    }
                    if (ansDouble > FitFactors.Infinity)
                    {
                        chartCalc = Double.Parse(FitFactors.DetailedFormat(ansDouble, checkBox8.Checked).Remove(0, 2));
                    }
                    else
                    {
                        if (checkBox8.Checked == true && ansDouble > 200)
                        {
                            chartCalc = Double.Parse(FitFactors.DetailedFormat(ansDouble, checkBox8.Checked).Remove(0, 2));
                        }
                        else
                        {
                            chartCalc = Double.Parse(FitFactors.DetailedFormat(ansDouble, checkBox8.Checked));
                        }
                    }
                    break;
            }
            // Clamped to the chart's log range of 1 to 1,000,000, so 0.4 plots as 1.
            if (chartCalc < 1)
            {
                chartCalc = 1;
            }
            else if (chartCalc > 1000000)
            {
                chartCalc = 1000000;
            }

            // The time label for this point is added once per tick by RealtimeSeq_ChartDisp, not
            // here.
            ChartDataList[ch].Add(chartCalc);
            if (ChartDataList[ch].Count >= MAX_HISTORY)
            {
                ChartDataList[ch].RemoveAt(0);
            }
            return true;
        }

        /// <summary>
        /// Consumes the per-unit TCP error flags for every unit, measuring or not. Each set flag is
        /// cleared, the unit shows the TCP error in red, its execute box is re-enabled and it stops
        /// measuring. Returns false if any flag was set.
        /// </summary>
        private bool DuringStopChkTCP()
        {
            bool ret = true;
            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                //TCPの捕捉は、エラー則停止（計測中の設定に関わらず）
                if (CommTCP.TcpErrOccurrFlag[cntUnit] == true)
                {
                    CommTCP.TcpErrOccurrFlag[cntUnit] = false;
                    string strErr = MaskFit02.Properties.Resources._Common_TCP_Error;
                    DataGridView _grid = Grid[(int)GridEnum.FitFactor];
                    _grid[cntUnit, (int)GridFitFactorEnum.ErrStatus].Value = strErr;
                    _grid[cntUnit, (int)GridFitFactorEnum.ErrStatus].Style.ForeColor = Color.Red;

                    ListCheckExecuteChk[cntUnit].Enabled = true;
                    CommServer.UnitInfo[cntUnit].MeasuringFlag = false;
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// 「計測終了処理」前の、正常性チェック
        /// </summary>
        /// <returns></returns>
        private bool DuringStopChk()
        {
            //TCPの捕捉は、エラー則停止（計測中の設定に関わらず）
            bool ret = DuringStopChkTCP();
            // A TCP error only skips the rest of this tick. The flag is already consumed, so the
            // other units carry on from the next tick.
            if (ret == false)
            {
                return false;
            }

            //全ての計測中のユニットが通信異常終了等で各フラグが"計測中ではない"へ変更された場合は、停止動作
            int MeaCnt = 0;
            // Counts units still measuring whose execute box is ticked. If none are left, for
            // example because timeouts stopped them all, the run ends through StopOperation.
            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                if (CommServer.UnitInfo[cntUnit].Connect == true && CommServer.UnitInfo[cntUnit].SoftConnect == true && CommServer.UnitInfo[cntUnit].Use == true && ListCheckExecuteChk[cntUnit].Checked == true && CommServer.UnitInfo[cntUnit].MeasuringFlag == true)
                {
                    MeaCnt++;
                }
            }
            if (MeaCnt < 1)
            {
                //すでに異常に陥って落ちてる
                StopOperation();
                return false;
            }

            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Serial_USB)
            {
                //RS232Cを利用しているユニットが存在するかを判断する
                UnitEnum ErrUnit = CommSERIAL.SerialPortExistChk();
                // On serial links, any result from SerialPortExistChk other than CH_NON ends the
                // whole run.
                if (ErrUnit != UnitEnum.CH_NON)
                {
                    StopOperation();
                    return false;
                }
            }

            //計測動作を中断するかどうか
            //ユーザーによって操作された場合は、ここに侵入する

            if (HalfwayStopInstruction == true)
            {
                //ユーザーにより終了指定が諮られたためインターバル処理をスキップ
                StopOperation();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 毎秒の挙動
        /// </summary>
        private bool CheckSeqMgt()
        {
            //計測時に強制停止された場合など
            bool ret = DuringStopChk();
            // Each measuring tick runs the stop checks first. If the run goes on, fit mode runs
            // the phase sequence and concentration mode runs the F poll.
            if (ret == false)
            {
                return false;
            }

            //濃度測定モードではないケース
            if (!ConcentrationModeCheck.Checked)
            {
                RealtimeSeq();
            }
            else
            {
                CheckSeqMgtA();
                ChkRecvDataA();
            }
            return true;
        }

        /// <summary>
        /// Advances the shared phase from elapsed time. ChangeSecond is whole seconds since
        /// SeqStartTime plus one, and the thresholds are 5, 10 and 10 plus the unit's purge time.
        /// With purge 15: 0.3 s gives 1 (AmbientPurge), 4.2 s gives 5 (AmbientSample), 9.0 s gives
        /// 10 (MaskPurge), and 24.0 s gives 25 (MaskSample, with the latch). It is called per
        /// active unit, so the last unit in the loop sets the phase until one unit latches mask
        /// sample for all.
        /// </summary>
        private void RealtimeSeq_ChkUpDate(int CH)
        {
            //現在時刻から計測開始時刻を引いた値を秒で求める
            TimeSpan ts = DateTime.Now - SeqStartTime;
            long ChangeSecond = (long)ts.TotalSeconds;
            ChangeSecond++; //モードの繰り上がりのロスを解消

            int SetCheckCnt = (int)SeqStatusEnum.ENUM_MAX;

            if (!MaskSamplingFlag)
            {
                // ambient purgetime = 5
                if (ChangeSecond < 5)
                {
                    SetCheckCnt = (int)SeqStatusEnum.AmbientPurge;
                }
                // ambient sample time = 5
                else if (ChangeSecond < 10)
                {
                    SetCheckCnt = (int)SeqStatusEnum.AmbientSample;
                }
                else if (ChangeSecond < (10 + MaskPurgeTimeN95[CH]))
                {
                    SetCheckCnt = (int)SeqStatusEnum.MaskPurge;
                }
                //MAIN : Mask sample
                else
                {
                    SetCheckCnt = (int)SeqStatusEnum.MaskSample;
                    MaskSamplingFlag = true;
                    // In fit mode, stop becomes available only now; StartOperation had disabled
                    // it.
                    BtnStartStop.Enabled = true;
                }
            }
            else
            {
                SetCheckCnt = (int)SeqStatusEnum.MaskSample;
            }

            //継続フラグがセットされていなければステータスモード処理へ
            if (CheckSeqCnt != SetCheckCnt)
            {
                CheckSeqCnt = SetCheckCnt;
                for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
                {
                    if (CommServer.UnitInfo[cntUnit].Connect == true && CommServer.UnitInfo[cntUnit].SoftConnect == true && CommServer.UnitInfo[cntUnit].Use == true && CommServer.UnitInfo[cntUnit].MeasuringFlag == true)
                    {
                        SeqStatusStrDispInit(cntUnit);
                    }
                }

                if (SetCheckCnt == (int)SeqStatusEnum.MaskSample)
                {
                    for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
                    {
                        CommServer.UnitInfo[i].CommandRecvFlag[(int)RecvKindEnum.AREPORT] = false;
                    }
                }
            }
            else
            {
                // In an unchanged phase other than mask sample, each call appends a dot for every
                // active unit. It is called once per active unit per tick, so with two active
                // units each status gains two dots per tick.
                for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
                {
                    if (CommServer.UnitInfo[cntUnit].Connect == true && CommServer.UnitInfo[cntUnit].SoftConnect == true && CommServer.UnitInfo[cntUnit].Use == true && CommServer.UnitInfo[cntUnit].MeasuringFlag == true)
                    {
                        if (SetCheckCnt != (int)SeqStatusEnum.MaskSample)
                        {
                            SeqStatusStrDispPlus(cntUnit);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits the unit's reply into lines and accepts it only if all of these hold: the unit is
        /// still measuring, the split succeeds and there is at least one line. The reply must also
        /// have exactly 31 lines or start with "AREPORT P".
        /// </summary>
        private bool CheckSeqEachUnit(int ch)
        {
            //abortした場合はすでに計測は終了されている場合がある。
            if (CommServer.UnitInfo[ch].MeasuringFlag == false)
            {
                return false;
            }

            //分解（行へ分解）
            bool ret = CommUnit.ReportAckStrLineDiv(ch);
            if (ret == false)
            {
                return false;
            }

            if (CommUnit.ReportAckStr[ch] == null || CommUnit.ReportAckStr[ch].Count < 1)
            {
                return false;
            }

            int count = CommUnit.ReportAckStr[ch].Count();
            if (count != 31 && CommUnit.ReportAckStr[ch][0] != "AREPORT P")
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// One unit's fit-mode tick, run only in the mask sample phase. REPORT goes to that unit
        /// alone; a missing reply counts a miss, and the 20th in a row stops the unit with an
        /// error. A valid report goes to RealtimeSeq_CALC, and a false result from it ends the
        /// whole run. Otherwise the report's warning string updates the error row. Returns true
        /// when RealtimeSeq_CALC returned true and the warning line could be read, which lets
        /// RealtimeSeq redraw.
        /// </summary>
        private bool RealtimeSeq_EachCh(int ch)
        {
            bool ret = true;

            if (CheckSeqCnt != (int)SeqStatusEnum.MaskSample)
            {
                return false;
            }

            if (CommServer.UnitInfo[ch].Connect == false || CommServer.UnitInfo[ch].SoftConnect == false || CommServer.UnitInfo[ch].Use == false || CommServer.UnitInfo[ch].MeasuringFlag == false)
            {
                return false;
            }

            int bit = FitTestData.UnitBitPattern[ch];

            //計測計測確認
            lock (CommServer.CmdSendAckLock)
            {
                ret = CommUnit.CmdSendAck(ch, "REPORT", RecvKindEnum.AREPORT);
                lock (CommServer.CmdRecvAckLock)
                {
                    // The receive step uses the unit's bit pattern, matching the single-unit send
                    // above.
                    CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.AREPORT, bit);
                }
            }


            if (CommServer.UnitInfo[ch].CommandRecvFlag[(int)RecvKindEnum.AREPORT] == true)
            {
                CommServer.UnitInfo[ch].AREPORT_NonRecvCnt = 0;
            }
            else
            {
                CommServer.UnitInfo[ch].AREPORT_NonRecvCnt++;
                // Misses are counted consecutively, since any reply resets the count above.
                if (CommServer.UnitInfo[ch].AREPORT_NonRecvCnt >= 20)
                {
                    CommServer.UnitInfo[ch].MeasuringFlag = false;
                    CommServer.UnitInfo[ch].NormalCompleteFlag = false;
                    CommServer.UnitInfo[ch].MiddleStopOrFailFlag = true;
                    string strErr = MaskFit02.Properties.Resources._Common_Error_Stop1;
                    DataGridView _grid = Grid[(int)GridEnum.FitFactor];
                    _grid[ch, (int)GridFitFactorEnum.ErrStatus].Value = strErr;
                    _grid[ch, (int)GridFitFactorEnum.ErrStatus].Style.ForeColor = Color.Red;
                }

                return false;
            }

            bool reportValid = CheckSeqEachUnit(ch);
            if (reportValid == false)
            {
                return false;
            }

            ret = RealtimeSeq_CALC(ch);
            if (ret == false)
            {
                //なにかおかしい仕様に沿わないデータが返却されてきた場合などはその試験は強制終了へ
                StopOperation();
                CommServer.UnitInfo[ch].MeasuringFlag = false;
                CommServer.UnitInfo[ch].NormalCompleteFlag = false;
                CommServer.UnitInfo[ch].MiddleStopOrFailFlag = true;
                return false;
            }

            //エラー表示はすでに作成された文字列を分解して行う
            try
            {
                string es = "";
                // Given CheckSeqEachUnit's filter, both branches pick the last line: index 30 of a
                // 31-line report, or the final line of an "AREPORT P" report of another length.
                if (CommUnit.ReportAckStr[ch].Count != 31 && CommUnit.ReportAckStr[ch][0] == "AREPORT P")
                {
                    es = CommUnit.ReportAckStr[ch][CommUnit.ReportAckStr[ch].Count - 1];
                }
                else
                {
                    es = CommUnit.ReportAckStr[ch][30];
                }


                ChkRecvWarning(ch, es);
            }
            catch (Exception)
            {
                // A missing line only drops this tick's result for the unit; the run continues.
                return false;
            }

            return ret;
        }

        /// <summary>
        /// グラフ描画
        /// </summary>
        private void RealtimeSeq_ChartDisp()
        {
            // Called once per tick when any unit produced a result. It rescales the Y maximum and
            // adds the one shared time label for the points just appended.
            double MaxData = MaxValueChartDataList();
            ChartY_MaxSettingLogType(MaxData);

            string now_time = DateTime.Now.ToString("HH:mm:ss");

            ChartTimeStrList.Add(now_time);
            if (ChartTimeStrList.Count >= MAX_HISTORY)
            {
                ChartTimeStrList.RemoveAt(0);
            }
        }

        /// <summary>
        /// リアルタイム計測の　状態管理
        /// </summary>
        private void RealtimeSeq()
        {
            //ステータスモードの遷移
            for (int i = 0; i < (int)UnitEnum.ENUM_MAX; i++)
            {
                // First every active unit advances the shared phase. REPORT polling and the redraw
                // happen only once the phase is mask sample.
                if (CommServer.UnitInfo[i].Connect == true && CommServer.UnitInfo[i].SoftConnect == true && CommServer.UnitInfo[i].Use == true && CommServer.UnitInfo[i].MeasuringFlag == true)
                {
                    RealtimeSeq_ChkUpDate(i);
                }
            }

            if (CheckSeqCnt != (int)SeqStatusEnum.MaskSample)
            {
                return;
            }

            bool ChartUpDateFlag = false;
            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                if (CommServer.UnitInfo[cntUnit].Connect == true && CommServer.UnitInfo[cntUnit].SoftConnect == true && CommServer.UnitInfo[cntUnit].Use == true && CommServer.UnitInfo[cntUnit].MeasuringFlag == true)
                {
                    //ErrStatus : 送られてきているレスポンスの前に発生していた場合には新たに発生したエラーを使用する
                    //残っていたからと表示に継続していた場合にはアクシデントを継続して表示してしまう
                    //本来であれば、状態の管理とキャンセルするシーケンスが必要

                    bool blRet = RealtimeSeq_EachCh(cntUnit);
                    if (blRet == true)
                    {
                        ChartUpDateFlag = true;
                    }
                }
            }

            // The chart is redrawn once per tick, not once per unit.
            if (ChartUpDateFlag == true)
            {
                RealtimeSeq_ChartDisp();
                timer1_Tick_Chart();
            }
        }

        /// <summary>
        /// 小窓グリッドのデータを送信制御へコピーを行う
        /// </summary>
        private void CopyGridChechkBoxToUseFlag()
        {
            //2019/06/24
            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                // Disconnected units lose both the tick and Use; connected units get Use equal to
                // their box.
                if (CommServer.UnitInfo[cntUnit].Connect == false || CommServer.UnitInfo[cntUnit].SoftConnect == false)
                {
                    ListCheckExecuteChk[cntUnit].Checked = false;
                    CommServer.UnitInfo[cntUnit].Use = false;
                }
                else
                {
                    bool key = ListCheckExecuteChk[cntUnit].Checked;
                    CommServer.UnitInfo[cntUnit].Use = key;
                }
            }
        }

        /// <summary>
        /// 鳴動試験画面の結線情報描画（REMOTE解除、未接続トリップを使用している）
        /// </summary>
        public void UnitConnectInfoDisp()
        {
            // Idle-only refresh, skipped until initialization is complete.
            if (FormLoadCompleted < 2)
            {
                return;
            }

            // Runs on every idle tick. A newly soft-connected unit gets its unit number once and
            // is checked for execution. Its N95 box is disabled when its BV reply has "0" at
            // character 2, or is too short to read (as StartOperation takes it). StopOperation
            // resets the once-only flag.
            for (int cntUnit = 0; cntUnit < (int)UnitEnum.ENUM_MAX; cntUnit++)
            {
                int checkSendUnitNumber = FitTestData.UnitBitPattern[cntUnit];
                string pName;
                string sName;

                //2019/06/24
                if (CommServer.UnitInfo[cntUnit].SoftConnect == true)
                {
                    // A soft-connected unit's port and serial names go to communication rows 1 and
                    // 2. A unit without a soft connection gets empty names and its execute box
                    // unticked.
                    pName = CommServer.UnitInfo[cntUnit].PortName;
                    sName = CommServer.UnitInfo[cntUnit].SerialName;

                    Msr.ConnectExecutedFlag = true;

                    //2019/08/19
                    if (CommServer.UnitInfo[cntUnit].SendUnitNumberCompleteFlag == false)
                    {
                        CommUnit.SendUnitNumber(cntUnit, MaskFit02.Properties.Resources._Common_Connected_to_PC);

                        ListCheckExecuteChk[cntUnit].Checked = true;

                        lock (CommServer.CmdSendAckLock)
                        {
                            CommUnit.CmdSendAck_AllAtOnce("BV", RecvKindEnum.BV, checkSendUnitNumber);
                            lock (CommServer.CmdRecvAckLock)
                            {
                                CommUnit.CmdRecvAck_AllAtOnce(RecvKindEnum.BV, checkSendUnitNumber);

                                if (CommServer.UnitInfo[cntUnit].RecvStr.Length < 3 || CommServer.UnitInfo[cntUnit].RecvStr.Substring(2, 1) == "0")
                                {
                                    switch (cntUnit)
                                    {
                                        case 0:
                                            this.checkBox5.Enabled = false;
                                            break;
                                        case 1:
                                            this.checkBox6.Enabled = false;
                                            break;
                                        case 2:
                                            this.checkBox7.Enabled = false;
                                            break;
                                        case 3:
                                            this.checkBox8.Enabled = false;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    pName = "";
                    sName = "";

                    //2019/06/24
                    //リスト側にもチェックが入っていれば解除する
                    ListCheckExecuteChk[cntUnit].Checked = false;
                }

                // GridDispRefStr writes only when the cell differs, so this per-tick call does not
                // keep rewriting the grid.
                GridDispRefStr(Grid[(int)GridEnum.Communication], cntUnit, 1, pName);
                GridDispRefStr(Grid[(int)GridEnum.Communication], cntUnit, 2, sName);
            }
        }

        /// <summary>
        /// 表示要素とグリッド内部のデータを比較し、変更があれば置き換える
        /// </summary>
        private bool GridDispRefStr(DataGridView _grid, int ch, int Col, string DispWantStr)
        {
            // Writes DispWantStr into cell [ch, Col] when the current text is empty or different.
            // An empty current value is written again even when the wanted text is also empty.
            // Returns false if reading or writing the cell throws.
            string DispNowStr = "";
            try
            {
                DispNowStr = (string)_grid[ch, Col].Value;
            }
            catch (Exception)
            {
                return false;
            }

            if (string.IsNullOrEmpty(DispNowStr) || !DispNowStr.Equals(DispWantStr))
            {
                //変化した場合だけ文字列を再配置する
                try
                {
                    _grid[ch, Col].Value = DispWantStr;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// メッセージボックスの表示（WorkerThreadから）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MsgBoxDisp1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread. It passes the message string out through ReportProgress so
            // MsgBoxDisp1_ProgressChanged shows the box on the UI thread, then marks the run
            // cancelled.
            string strMsg = (string)e.Argument;

            int ProgressCnt = 0;


            MsgBoxDisp1.ReportProgress(ProgressCnt, strMsg);

            e.Cancel = true;
        }

        /// <summary>
        /// メッセージボックスの表示（Workerでスレッド処理している為、ここへフィードバックする）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MsgBoxDisp1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int ProgressCount = e.ProgressPercentage;
            string PreMessage1 = (string)e.UserState;

            // Shows a modal box with OK and Cancel on the UI thread; the choice is kept in
            // MsgBoxDisp1Result.
            MsgBoxDisp1Result = MessageBox.Show(PreMessage1, global::MaskFit02.Properties.Resources.ExitStr2, MessageBoxButtons.OKCancel, MessageBoxIcon.None);
        }

        /// <summary>
        /// 画面更新ループ（スレッド）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScreenDisp1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Worker-thread loop that only sets the pace: each pass posts a progress report,
            // handled on the UI thread by ScreenDisp1_ProgressChanged, then sleeps. On serial
            // links the sleep is 300 ms when RealMSTime is "500" and RealMSTime minus 200 for
            // other values ("800" gives 600 ms); otherwise it is 500 ms. The loop ends when
            // CancelAsync from FormClosed sets CancellationPending.
            QueryPerformanceFrequency(ref frequency);
            ScreenDisp_DoFlag = true;
            int ProgressCnt = 0;
            string RefPreMessage1 = "";
            while (ScreenDisp1.CancellationPending == false)
            {
                RefPreMessage1 = ("スレッド開始後、" + ProgressCnt.ToString() + " カウント経過しました。");
                ScreenDisp1.ReportProgress(ProgressCnt, RefPreMessage1);

                if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Serial_USB)
                {
                    if (RealMSTime == "500")
                    {
                        System.Threading.Thread.Sleep(300);
                    }
                    else
                    {
                        int ims = int.Parse(RealMSTime);
                        System.Threading.Thread.Sleep(ims - 200);
                    }
                }
                else
                {
                    System.Threading.Thread.Sleep(500);
                }
                ProgressCnt++;
            }
            // Cleared on exit, which ends FormClosed's wait.
            ScreenDisp_DoFlag = false;
            e.Cancel = true;
        }

        /// <summary>
        /// スレッド処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScreenDisp1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            int ProgressCount = e.ProgressPercentage;
            string PreMessage1 = (string)e.UserState;

            // A report that arrives while the previous one is still being handled is dropped.
            if (PreventReEntryFlag == true)
            {
                //再入防止のフラグがたっている場合はここから先に進まない
                return;
            }
            PreventReEntryFlag = true;

            ScreenDispRealTime();

            PreventReEntryFlag = false;
        }

        /// <summary>
        /// スレッド処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScreenDisp1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                return;
            }
            bool Cancel = e.Cancelled;
        }

        /// <summary>
        /// 画面表示（スレッドから定期的に呼ばれる）
        /// </summary>
        public void ScreenDispRealTime()
        {
            // Dispatches each tick. While a run is active, CheckSeqMgt does the measuring work and
            // connection info is not refreshed; otherwise UnitConnectInfoDisp shows connections.
            Timer1Cnt++;

            if (Msr.DuringFlag == true)
            {
                CheckSeqMgt();
                return;
            }

            //ユニット接続情報を常時表示する（計測中はスルー）
            UnitConnectInfoDisp();
        }

        private void dataGridView1_MouseClick(object sender, MouseEventArgs e)
        {
            // Dropping CurrentCell after a click removes the selection highlight from the
            // read-only grid.
            dataGridView1.CurrentCell = null;
        }

        private void dataGridView2_MouseClick(object sender, MouseEventArgs e)
        {
            dataGridView2.CurrentCell = null;
        }

        /// <summary>
        /// 2018/12/07 テーブル切り替え メイン②
        /// </summary>
        private void RealTimeData_SizeChanged(object sender, EventArgs e)
        {
            //2018.0920改訂ウインドウの大きさが変わっても、自動計算しなおす
            if (WindowState == FormWindowState.Minimized)
            {
                // A minimized window changes no layout.
                return;
            }
            // Both window states do the same work; DataGridInitFitFactorImprovement chooses its
            // rounding from WindowState.
            if (WindowState == FormWindowState.Maximized)
            {
                DataGridViewDt();
                RealTimeData_FontSizeChange();
            }
            else
            {
                DataGridViewDt();
                RealTimeData_FontSizeChange();
            }
        }

        /// <summary>
        /// //右クリックメニュー導入時に記載
        /// </summary>
        private void DataGridViewDt()
        {
            //2018/10/19
            DataGridView _grid = dataGridView2;
            // The communication grid is sized first, then the fit factor grid; both get the same
            // proportional widths.
            DataGridInitFitFactorImprovement(_grid);

            _grid = dataGridView1;
            DataGridInitFitFactorImprovement(_grid);
        }

        /// <summary>
        /// //右クリックメニュー導入時に記載
        /// </summary>
        /// <param name="_grid"></param>
        private void DataGridInitFitFactorImprovement(DataGridView _grid)
        {
            // Sizes the row header and the four unit columns as fixed fractions of the grid width.
            // At 922 px, 922 × 0.2356… ≈ 217.2 gives 217 and 922 × 0.1911… ≈ 176.2 gives 176, the
            // same as the initial layout. Maximized truncates and normal rounds half away from
            // zero. At 1,200 px the header is 282 truncated or 283 rounded, and the columns are
            // 229 either way.
            double tlpKousinF = _grid.Width;
            double f1f2f3Kousin = 0.23561346362649294;
            double RapKousin = 0.19109663409337677;

            double calTemp11f = tlpKousinF * f1f2f3Kousin;
            double calTemp21f = tlpKousinF * RapKousin;

            int tiasuu = -1;
            int RapHA = -1;
            if (WindowState == FormWindowState.Maximized)
            {
                tiasuu = (int)calTemp11f;
                RapHA = (int)calTemp21f;
            }
            else
            {
                tiasuu = (int)Math.Round(calTemp11f, MidpointRounding.AwayFromZero);
                RapHA = (int)Math.Round(calTemp21f, MidpointRounding.AwayFromZero);
            }

            _grid.RowHeadersWidth = tiasuu;//たまにRapがずれて表示されるので補正
            _grid.Columns[0].Width = RapHA;//たまにRapがずれて表示されるので補正
            _grid.Columns[1].Width = RapHA;//たまにRapがずれて表示されるので補正
            _grid.Columns[2].Width = RapHA;//たまにRapがずれて表示されるので補正
            _grid.Columns[3].Width = RapHA;//たまにRapがずれて表示されるので補正
        }

        /// <summary>
        /// //右クリックメニュー導入時に記載
        /// </summary>
        private void RealTimeData_FontSizeChange()
        {
            // Scales both button fonts by the current height over the height captured in Shown,
            // rounded half away from zero to a whole factor. At 1.4 times the original height the
            // factor rounds to 1 and keeps 12 pt; at 1.5 times it rounds to 2 and gives 24 pt.
            Size s = this.Size;
            double KeisuuIchi = (double)s.Height / (double)OrgWnSize.Height;

            float d = (float)(Math.Round(KeisuuIchi, MidpointRounding.AwayFromZero));
            float baseNum;
            baseNum = BtnStartStop_OrgFontSize * d;
            BtnStartStop.Font = new Font(this.Font.FontFamily, baseNum, FontStyle.Bold);

            baseNum = BtnExit_OrgFontSize * d;
            BtnExit.Font = new Font(this.Font.FontFamily, baseNum, FontStyle.Bold);

        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Standard disposal of the designer's component container before the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// Designer layout: the chart on top, and the middle group holding the execute-box row,
        /// communication grid, N95 row and fit factor grid. The mode box and the two buttons sit at
        /// the bottom. InitChart replaces the designer's single chart series, and checkBox5 to
        /// checkBox8 stay hidden until Shown makes them visible. Form events and the button, grid
        /// and mode-box handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.tableLayoutPanel_RT11 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label25 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.label23 = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label22 = new System.Windows.Forms.Label();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.label21 = new System.Windows.Forms.Label();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel_RT35 = new System.Windows.Forms.TableLayoutPanel();
            this.label_N95RT = new System.Windows.Forms.Label();
            this.checkBox8 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.BtnStartStop = new System.Windows.Forms.Button();
            this.BtnExit = new System.Windows.Forms.Button();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ConcentrationModeCheck = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel_RT11.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel_RT35.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox12.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_RT11
            // 
            this.tableLayoutPanel_RT11.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tableLayoutPanel_RT11.ColumnCount = 4;
            this.tableLayoutPanel_RT11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.9916F));
            this.tableLayoutPanel_RT11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.56723F));
            this.tableLayoutPanel_RT11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.718488F));
            this.tableLayoutPanel_RT11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.6081F));
            this.tableLayoutPanel_RT11.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel_RT11.Controls.Add(this.groupBox2, 0, 1);
            this.tableLayoutPanel_RT11.Controls.Add(this.groupBox12, 3, 2);
            this.tableLayoutPanel_RT11.Controls.Add(this.tableLayoutPanel3, 1, 2);
            this.tableLayoutPanel_RT11.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tableLayoutPanel_RT11.Location = new System.Drawing.Point(6, 7);
            this.tableLayoutPanel_RT11.Name = "tableLayoutPanel_RT11";
            this.tableLayoutPanel_RT11.RowCount = 3;
            this.tableLayoutPanel_RT11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 79.85781F));
            this.tableLayoutPanel_RT11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 261F));
            this.tableLayoutPanel_RT11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20.14219F));
            this.tableLayoutPanel_RT11.Size = new System.Drawing.Size(952, 657);
            this.tableLayoutPanel_RT11.TabIndex = 174;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel_RT11.SetColumnSpan(this.groupBox1, 4);
            this.groupBox1.Controls.Add(this.chart1);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(946, 310);
            this.groupBox1.TabIndex = 166;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Real Time Count";
            // 
            // chart1
            // 
            this.chart1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new System.Drawing.Point(11, 15);
            this.chart1.Name = "chart1";
            series5.ChartArea = "ChartArea1";
            series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline;
            series5.CustomProperties = "LineTension=1";
            series5.Legend = "Legend1";
            series5.Name = "Series1";
            this.chart1.Series.Add(series5);
            this.chart1.Size = new System.Drawing.Size(921, 290);
            this.chart1.TabIndex = 0;
            this.chart1.Text = "chart1";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel_RT11.SetColumnSpan(this.groupBox2, 4);
            this.groupBox2.Controls.Add(this.tableLayoutPanel1);
            this.groupBox2.Controls.Add(this.tableLayoutPanel_RT35);
            this.groupBox2.Controls.Add(this.dataGridView2);
            this.groupBox2.Controls.Add(this.dataGridView1);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(3, 319);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(946, 258);
            this.groupBox2.TabIndex = 168;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Fit Factor";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.46469F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.13383F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.13383F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.13383F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.13383F));
            this.tableLayoutPanel1.Controls.Add(this.label25, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label20, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label24, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBox4, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.label23, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBox1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label22, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBox3, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.label21, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBox2, 2, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 14);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(921, 43);
            this.tableLayoutPanel1.TabIndex = 189;
            // 
            // label25
            // 
            this.label25.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label25.BackColor = System.Drawing.Color.White;
            this.label25.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label25.ForeColor = System.Drawing.Color.Black;
            this.label25.Location = new System.Drawing.Point(0, 21);
            this.label25.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(216, 22);
            this.label25.TabIndex = 177;
            this.label25.Text = "AccuFIT9000";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label20
            // 
            this.label20.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label20.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label20.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Location = new System.Drawing.Point(0, 0);
            this.label20.Margin = new System.Windows.Forms.Padding(0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(216, 20);
            this.label20.TabIndex = 172;
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label24
            // 
            this.label24.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label24.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label24.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label24.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Location = new System.Drawing.Point(745, 0);
            this.label24.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(175, 20);
            this.label24.TabIndex = 176;
            this.label24.Text = "No.4";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBox4
            // 
            this.checkBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox4.BackColor = System.Drawing.Color.White;
            this.checkBox4.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox4.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkBox4.Location = new System.Drawing.Point(745, 21);
            this.checkBox4.Margin = new System.Windows.Forms.Padding(1, 1, 1, 0);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(175, 22);
            this.checkBox4.TabIndex = 181;
            this.checkBox4.UseVisualStyleBackColor = false;
            // 
            // label23
            // 
            this.label23.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label23.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label23.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label23.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label23.ForeColor = System.Drawing.Color.Black;
            this.label23.Location = new System.Drawing.Point(569, 0);
            this.label23.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(175, 20);
            this.label23.TabIndex = 175;
            this.label23.Text = "No.3";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox1.BackColor = System.Drawing.Color.White;
            this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkBox1.Location = new System.Drawing.Point(217, 21);
            this.checkBox1.Margin = new System.Windows.Forms.Padding(1, 1, 0, 0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(175, 22);
            this.checkBox1.TabIndex = 178;
            this.checkBox1.UseVisualStyleBackColor = false;
            // 
            // label22
            // 
            this.label22.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label22.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label22.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label22.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label22.ForeColor = System.Drawing.Color.Black;
            this.label22.Location = new System.Drawing.Point(393, 0);
            this.label22.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(175, 20);
            this.label22.TabIndex = 174;
            this.label22.Text = "No.2";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBox3
            // 
            this.checkBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox3.BackColor = System.Drawing.Color.White;
            this.checkBox3.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox3.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkBox3.Location = new System.Drawing.Point(569, 21);
            this.checkBox3.Margin = new System.Windows.Forms.Padding(1, 1, 0, 0);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(175, 22);
            this.checkBox3.TabIndex = 180;
            this.checkBox3.UseVisualStyleBackColor = false;
            // 
            // label21
            // 
            this.label21.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label21.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label21.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label21.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label21.ForeColor = System.Drawing.Color.Black;
            this.label21.Location = new System.Drawing.Point(217, 0);
            this.label21.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(175, 20);
            this.label21.TabIndex = 173;
            this.label21.Text = "No.1";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBox2
            // 
            this.checkBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox2.BackColor = System.Drawing.Color.White;
            this.checkBox2.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkBox2.Location = new System.Drawing.Point(393, 21);
            this.checkBox2.Margin = new System.Windows.Forms.Padding(1, 1, 0, 0);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(175, 22);
            this.checkBox2.TabIndex = 179;
            this.checkBox2.UseVisualStyleBackColor = false;
            // 
            // tableLayoutPanel_RT35
            // 
            this.tableLayoutPanel_RT35.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel_RT35.ColumnCount = 5;
            this.tableLayoutPanel_RT35.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 23.46154F));
            this.tableLayoutPanel_RT35.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.13461F));
            this.tableLayoutPanel_RT35.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.13461F));
            this.tableLayoutPanel_RT35.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.13461F));
            this.tableLayoutPanel_RT35.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.13461F));
            this.tableLayoutPanel_RT35.Controls.Add(this.label_N95RT, 0, 0);
            this.tableLayoutPanel_RT35.Controls.Add(this.checkBox8, 4, 0);
            this.tableLayoutPanel_RT35.Controls.Add(this.checkBox5, 1, 0);
            this.tableLayoutPanel_RT35.Controls.Add(this.checkBox7, 3, 0);
            this.tableLayoutPanel_RT35.Controls.Add(this.checkBox6, 2, 0);
            this.tableLayoutPanel_RT35.Location = new System.Drawing.Point(12, 123);
            this.tableLayoutPanel_RT35.Name = "tableLayoutPanel_RT35";
            this.tableLayoutPanel_RT35.RowCount = 1;
            this.tableLayoutPanel_RT35.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_RT35.Size = new System.Drawing.Size(921, 22);
            this.tableLayoutPanel_RT35.TabIndex = 188;
            // 
            // label_N95RT
            // 
            this.label_N95RT.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_N95RT.BackColor = System.Drawing.Color.White;
            this.label_N95RT.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label_N95RT.ForeColor = System.Drawing.Color.Black;
            this.label_N95RT.Location = new System.Drawing.Point(0, 0);
            this.label_N95RT.Margin = new System.Windows.Forms.Padding(0);
            this.label_N95RT.Name = "label_N95RT";
            this.label_N95RT.Size = new System.Drawing.Size(216, 22);
            this.label_N95RT.TabIndex = 187;
            this.label_N95RT.Text = "N95 Mode";
            this.label_N95RT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox8
            // 
            this.checkBox8.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox8.BackColor = System.Drawing.Color.White;
            this.checkBox8.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox8.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkBox8.Location = new System.Drawing.Point(745, 0);
            this.checkBox8.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(175, 22);
            this.checkBox8.TabIndex = 185;
            this.checkBox8.UseVisualStyleBackColor = false;
            this.checkBox8.Visible = false;
            // 
            // checkBox5
            // 
            this.checkBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox5.BackColor = System.Drawing.Color.White;
            this.checkBox5.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox5.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkBox5.Location = new System.Drawing.Point(217, 0);
            this.checkBox5.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(175, 22);
            this.checkBox5.TabIndex = 182;
            this.checkBox5.UseVisualStyleBackColor = false;
            this.checkBox5.Visible = false;
            // 
            // checkBox7
            // 
            this.checkBox7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox7.BackColor = System.Drawing.Color.White;
            this.checkBox7.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox7.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkBox7.Location = new System.Drawing.Point(569, 0);
            this.checkBox7.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(175, 22);
            this.checkBox7.TabIndex = 184;
            this.checkBox7.UseVisualStyleBackColor = false;
            this.checkBox7.Visible = false;
            // 
            // checkBox6
            // 
            this.checkBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox6.BackColor = System.Drawing.Color.White;
            this.checkBox6.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkBox6.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkBox6.Location = new System.Drawing.Point(393, 0);
            this.checkBox6.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(175, 22);
            this.checkBox6.TabIndex = 183;
            this.checkBox6.UseVisualStyleBackColor = false;
            this.checkBox6.Visible = false;
            // 
            // dataGridView2
            // 
            this.dataGridView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Location = new System.Drawing.Point(11, 57);
            this.dataGridView2.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.RowTemplate.Height = 21;
            this.dataGridView2.Size = new System.Drawing.Size(922, 66);
            this.dataGridView2.TabIndex = 88;
            this.dataGridView2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView2_MouseClick);
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(11, 145);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(922, 110);
            this.dataGridView1.TabIndex = 88;
            this.dataGridView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseClick);
            // 
            // groupBox12
            // 
            this.groupBox12.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox12.Controls.Add(this.tableLayoutPanel2);
            this.groupBox12.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox12.Location = new System.Drawing.Point(653, 580);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(296, 74);
            this.groupBox12.TabIndex = 171;
            this.groupBox12.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.BtnStartStop, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.BtnExit, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(5, 11);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(282, 55);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // BtnStartStop
            // 
            this.BtnStartStop.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnStartStop.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnStartStop.Location = new System.Drawing.Point(3, 3);
            this.BtnStartStop.Name = "BtnStartStop";
            this.BtnStartStop.Size = new System.Drawing.Size(135, 49);
            this.BtnStartStop.TabIndex = 0;
            this.BtnStartStop.Text = "BtnStartStop";
            this.BtnStartStop.UseVisualStyleBackColor = true;
            this.BtnStartStop.Click += new System.EventHandler(this.BtnStartStop_Click);
            // 
            // BtnExit
            // 
            this.BtnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnExit.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.BtnExit.Location = new System.Drawing.Point(144, 3);
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.Size = new System.Drawing.Size(135, 49);
            this.BtnExit.TabIndex = 1;
            this.BtnExit.Text = "BtnExit";
            this.BtnExit.UseVisualStyleBackColor = true;
            this.BtnExit.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.groupBox3, 0, 1);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(279, 580);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(285, 74);
            this.tableLayoutPanel3.TabIndex = 172;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.ConcentrationModeCheck);
            this.groupBox3.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox3.ForeColor = System.Drawing.Color.White;
            this.groupBox3.Location = new System.Drawing.Point(3, 24);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(279, 47);
            this.groupBox3.TabIndex = 169;
            this.groupBox3.TabStop = false;
            // 
            // ConcentrationModeCheck
            // 
            this.ConcentrationModeCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ConcentrationModeCheck.AutoSize = true;
            this.ConcentrationModeCheck.Font = new System.Drawing.Font("Meiryo UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ConcentrationModeCheck.Location = new System.Drawing.Point(32, 18);
            this.ConcentrationModeCheck.Name = "ConcentrationModeCheck";
            this.ConcentrationModeCheck.Size = new System.Drawing.Size(209, 23);
            this.ConcentrationModeCheck.TabIndex = 0;
            this.ConcentrationModeCheck.Text = "Ambient Concentration";
            this.ConcentrationModeCheck.UseVisualStyleBackColor = true;
            this.ConcentrationModeCheck.CheckedChanged += new System.EventHandler(this.ConcentrationModeCheck_CheckedChanged);
            // 
            // RealTimeData
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.MidnightBlue;
            this.ClientSize = new System.Drawing.Size(964, 671);
            this.Controls.Add(this.tableLayoutPanel_RT11);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "RealTimeData";
            this.Text = "RealTimeData";
            this.SizeChanged += new System.EventHandler(this.RealTimeData_SizeChanged);
            this.Shown += new System.EventHandler(this.RealTimeData_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RealTimeData_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RealTimeData_FormClosing);
            this.tableLayoutPanel_RT11.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel_RT35.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox12.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Disposed in Dispose; nothing in InitializeComponent assigns it, so it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_RT11;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label24;
        /// <summary>
        /// Execute box for unit 3, under the No.4 label.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.Label label23;
        /// <summary>
        /// Execute box for unit 0, under the No.1 label.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_RT35;
        private System.Windows.Forms.Label label_N95RT;
        /// <summary>
        /// N95 boxes: checkBox5 to checkBox8 belong to units 0 to 3, with checkBox8 for unit 3.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox8;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.CheckBox checkBox6;
        /// <summary>
        /// Communication grid, Grid[1].
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView2;
        /// <summary>
        /// Fit factor grid, Grid[0]; the calculation code also writes to it directly as
        /// dataGridView1.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button BtnStartStop;
        private System.Windows.Forms.Button BtnExit;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Mode toggle: checked means concentration mode, unchecked means fit factor mode.
        /// </summary>
        private System.Windows.Forms.CheckBox ConcentrationModeCheck;
    }
}
