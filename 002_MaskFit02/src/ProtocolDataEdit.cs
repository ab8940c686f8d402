/*
 * Lets the user create a new fit-test protocol or edit a stored one. The form holds a protocol
 * name, three timing values, two options, a retest period in months, and a 12-row grid of
 * exercises, each with an exclude flag, a sample time and a computed total time. On Shown it
 * chooses create mode when Msr.SelectProtocolNo is negative and edit mode otherwise, then fills
 * LocalProtocolData. It splits that protocol's twelve numbered exercise fields into the parallel
 * lists ExerciseName, MaskSampleTime, ExcludeChk and TotalTime, and builds the grid from them.
 * Grid, checkbox and text-box events then update the lists and LocalProtocolData, and most changes
 * rerun the per-row time rule in LawDataListTotalTimeCalc through TotalTimeDispRefresh and
 * GrandTotalTimeCalc. Saving validates the controls with FormDataChk, writes the lists back with
 * IndividualizeListData, stores the protocol in Msr.Db1 (a new one also in Msr.DbClone) and calls
 * DatabaseSubClass.CurrentDatabaseSave.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit02
{
    /// <summary>
    /// プロトコル内容編集フォーム
    /// </summary>
    public partial class ProtocolDataEdit : Form
    {
        /// <summary>
        /// Load state shared by every handler: 0 before the first Shown, 1 while Shown fills the
        /// controls, 2 once the form is ready. Handlers return early below 2, so the control values
        /// set during initialization don't trigger edit logic. FormClosing refuses to close until
        /// the value reaches 2.
        /// </summary>
        private int FormLoadCompleted = 0;
        /// <summary>
        /// Create or edit mode, set once in Shown. It decides which save button is visible, the
        /// heading text in label1 and the caption of button1.
        /// </summary>
        private EnumEditKind EditKind;
        /// <summary>
        /// Working protocol that every edit goes into; only LawDataListSave and LawDataListCreate
        /// put it into Msr.Db1. After a successful create it is replaced by a fresh instance.
        /// </summary>
        private Protocol_Datas LocalProtocolData;
        /// <summary>
        /// Number of leading grid rows that hold an exercise, as counted by GetLineVol. Row loops
        /// and the "last row" test for totals depend on it, so it has to be recounted after any
        /// change to ExerciseName or MaskSampleTime.
        /// </summary>
        private int ExerciseVol;
        /// <summary>
        /// Set while CellValueChanged does its work, so the grid cells that handler writes itself
        /// (totals, redrawn rows) don't start another pass through it.
        /// </summary>
        private bool PreventReEntryFlag;
        /// <summary>
        /// True while one CellValueChanged call has been postponed with BeginInvoke. The postponed
        /// call then goes through even if the cell is still in edit mode, instead of postponing
        /// itself again.
        /// </summary>
        private bool EditCommitDeferred;

        /// <summary>
        /// Grid column positions. The enum values are used directly as column indexes and ENUM_MAX
        /// is the column count (4), so the order must match ListItemLaw and the column build loop
        /// in DataGridInit.
        /// </summary>
        private enum DataGridlawItemEnum
        {
            ExeClude = 0,
            ExerciseName,
            SampleTime,
            TotalTime,
            ENUM_MAX,
        }

        /// <summary>
        /// Column header texts, indexed by DataGridlawItemEnum.
        /// </summary>
        private List<string> ListItemLaw = new List<string>()
        {
            Properties.Resources.ProtocolDataEdit_ListItemLaw_Execlude,
            Properties.Resources.ProtocolDataEdit_ListItemLaw_Exercise_Name,
            Properties.Resources.ProtocolDataEdit_ListItemLaw_Sample_Time,
            Properties.Resources.ProtocolDataEdit_ListItemLaw_Total_Time,
        };

        /// <summary>
        /// Exercise name per grid row (0 to 11) once ListIndividualData has filled it; an empty
        /// name marks an unused row.
        /// </summary>
        private List<string> ExerciseName = new List<string>();
        /// <summary>
        /// Mask sample time per row. -1 means no value entered, which GetLineVol and RowLockRefresh
        /// treat as part of a blank row.
        /// </summary>
        private List<int> MaskSampleTime = new List<int>();
        /// <summary>
        /// Exclude flag per row. An excluded row counts only its own sample time in
        /// LawDataListTotalTimeCalc.
        /// </summary>
        private List<bool> ExcludeChk = new List<bool>();
        /// <summary>
        /// Computed total per row, -1 for blank rows. InitLawDataDisp appends to it, while
        /// LawDataDispRef and CellValueChanged overwrite entries by row index.
        /// </summary>
        private List<int> TotalTime = new List<int>();

        /// <summary>
        /// コンストラクト
        /// </summary>
        public ProtocolDataEdit()
        {
            InitializeComponent();
        }

        #region コントロールイベント

        private void ProtocolDataEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels any close request until Shown has finished, so the form can't be closed
            // halfway through initialization.
            if (FormLoadCompleted < 2)
            {
                e.Cancel = true;
            }
        }

        private void ProtocolDataEdit_Shown(object sender, EventArgs e)
        {
            // The Shown work runs only once; a later Shown event leaves the controls as they are.
            if (FormLoadCompleted > 0)
            {
                return;
            }
            // Marks initialization as running. Every handler sees a value below 2 and ignores the
            // control changes made from here until the end of this method.
            FormLoadCompleted = 1;

            // 各コントロールの言語と位置合わせ
            Msr.ChineseLangFontChkForm(this);
            Msr.ChineseLangFontChkGroupBox(groupBox1);
            Msr.ChineseLangFontChkGroupBox(groupBox2);
            Msr.ChineseLangFontChkGroupBox(groupBox3);
            Msr.ChineseLangFontChkGroupBox(groupBox4);
            Msr.ChineseLangFontChkGroupBox(groupBox5);
            Msr.ChineseLangFontChkGroupBox(groupBox6);
            Msr.ChineseLangFontChkGroupBox(groupBox7);
            Msr.ChineseLangFontChkGroupBox(groupBox8);

            // 編集用局所化データクラスのインスタンス
            LocalProtocolData = new Protocol_Datas();

            // A negative Msr.SelectProtocolNo means no stored protocol is selected, so a new one
            // is created with an editable name. Otherwise that index into Msr.Db1.Protocol_Data is
            // edited and the name box is disabled.
            if (Msr.SelectProtocolNo < 0)
            {
                // 新規作成
                textBox1.Enabled = true;
                EditKind = EnumEditKind.CREATE;
                DataInitForCreate();
            }
            else
            {
                // 編集
                textBox1.Enabled = false;
                EditKind = EnumEditKind.EDIT;
                // The result of ObjectCopy becomes the working protocol, and button2 later writes
                // LocalProtocolData back to this same index.
                LocalProtocolData = Msr.ObjectCopy(Msr.Db1.Protocol_Data[Msr.SelectProtocolNo]);
            }

            // データを個別に
            ListIndividualData();

            // パネルに関する各コントロールの表示初期化
            PanelDispInit(dataGridView1);

            // パネルに関する各コントロールの値を初期化
            InitDataDisp(dataGridView1);

            // セル背景色を調整
            RowLockRefresh(dataGridView1);

            // 有効エクサ数を控える
            ExerciseVol = GetLineVol(dataGridView1);

            // Total Time数値を更新
            TotalTimeDispRefresh(dataGridView1);

            // From here on, grid, checkbox and text-box events act on user input.
            FormLoadCompleted = 2;
        }

        /// <summary>
        /// Create path: ask for confirmation, refuse a name that already exists in Msr.DbClone,
        /// validate and append the protocol, then reset the form to a blank entry so another
        /// protocol can be created in the same session.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // 新規登録ボタン
            DialogResult result = MessageBox.Show(
                Properties.Resources.MSG_CreateData,
                this.Text,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Asterisk,
                MessageBoxDefaultButton.Button1);
            if (result != DialogResult.OK)
            {
                // NO時
                return;
            }
            Cursor = Cursors.WaitCursor;

            // プロトコル名の登録有無を確認
            for (int cnt = 0; cnt < Msr.DbClone.Protocol_Data.Count; cnt++)
            {
                // Names are compared after ToUpper, so "Fit A" and "FIT a" count as the same
                // protocol and the create is refused.
                if (Msr.DbClone.Protocol_Data[cnt].ProtocolName.ToUpper() == textBox1.Text.ToUpper())
                {
                    result = MessageBox.Show(
                        Properties.Resources.MSG_Duplication,
                        this.Text,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button1);
                    Cursor = Cursors.Default;
                    return;
                }
            }
            // The name is taken from textBox1 only here, since textBox_NumRef returns early for
            // textBox1.
            LocalProtocolData.ProtocolName = textBox1.Text;
            // データセーブ
            if (LawDataListCreate(dataGridView1) == false)
            {
                // Validation failed and a message has already been shown; the entered values stay
                // on the form for correction.
                Cursor = Cursors.Default;
                return;
            }

            // プロトコールデータの各プロパテイ値を初期化
            Cursor = Cursors.WaitCursor;
            // The instance just appended to the databases is left as it is, and a new instance
            // receives the next entry's edits.
            LocalProtocolData = new Protocol_Datas();

            // データ個別化
            ListIndividualData();

            // パネルに関する各コントロールの値を初期化
            DataInitForCreate();
            // ListIndividualData has already built the lists from the fresh instance;
            // DataInitForCreate puts the default timing values in, and InitDataDisp shows them
            // together with the rebuilt grid.
            InitDataDisp(dataGridView1);
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Edit path: after confirmation, LawDataListSave validates and overwrites the protocol at
        /// Msr.SelectProtocolNo.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // 内容保存ボタン
            DialogResult result = MessageBox.Show(
                Properties.Resources.MSG_Save,
                this.Text,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Asterisk,
                MessageBoxDefaultButton.Button1);
            if (result != DialogResult.OK)
            {
                // NO時
                return;
            }
            // データセーブ
            LawDataListSave(dataGridView1);
        }

        private void button11_Click(object sender, EventArgs e)
        {
            // 終了ボタン
            if (FormLoadCompleted < 2)
            {
                // Ignored until initialization has finished, matching the FormClosing guard.
                return;
            }
            this.Close();
            this.Dispose();
        }

        #endregion

        #region 各コントロールの表示初期化

        /// <summary>
        /// データを個別に
        /// </summary>
        private void ListIndividualData()
        {
            // Copies the twelve numbered Exercise, MaskSample and Exclude fields into indexes 0 to
            // 11 of the lists, in number order. Each list is cleared first, so a repeated call
            // starts over rather than appending.
            ExerciseName.Clear();
            ExerciseName.Add(LocalProtocolData.Exercise1);
            ExerciseName.Add(LocalProtocolData.Exercise2);
            ExerciseName.Add(LocalProtocolData.Exercise3);
            ExerciseName.Add(LocalProtocolData.Exercise4);
            ExerciseName.Add(LocalProtocolData.Exercise5);
            ExerciseName.Add(LocalProtocolData.Exercise6);
            ExerciseName.Add(LocalProtocolData.Exercise7);
            ExerciseName.Add(LocalProtocolData.Exercise8);
            ExerciseName.Add(LocalProtocolData.Exercise9);
            ExerciseName.Add(LocalProtocolData.Exercise10);
            ExerciseName.Add(LocalProtocolData.Exercise11);
            ExerciseName.Add(LocalProtocolData.Exercise12);

            MaskSampleTime.Clear();
            MaskSampleTime.Add(LocalProtocolData.MaskSample1);
            MaskSampleTime.Add(LocalProtocolData.MaskSample2);
            MaskSampleTime.Add(LocalProtocolData.MaskSample3);
            MaskSampleTime.Add(LocalProtocolData.MaskSample4);
            MaskSampleTime.Add(LocalProtocolData.MaskSample5);
            MaskSampleTime.Add(LocalProtocolData.MaskSample6);
            MaskSampleTime.Add(LocalProtocolData.MaskSample7);
            MaskSampleTime.Add(LocalProtocolData.MaskSample8);
            MaskSampleTime.Add(LocalProtocolData.MaskSample9);
            MaskSampleTime.Add(LocalProtocolData.MaskSample10);
            MaskSampleTime.Add(LocalProtocolData.MaskSample11);
            MaskSampleTime.Add(LocalProtocolData.MaskSample12);

            ExcludeChk.Clear();
            ExcludeChk.Add(LocalProtocolData.Exclude1);
            ExcludeChk.Add(LocalProtocolData.Exclude2);
            ExcludeChk.Add(LocalProtocolData.Exclude3);
            ExcludeChk.Add(LocalProtocolData.Exclude4);
            ExcludeChk.Add(LocalProtocolData.Exclude5);
            ExcludeChk.Add(LocalProtocolData.Exclude6);
            ExcludeChk.Add(LocalProtocolData.Exclude7);
            ExcludeChk.Add(LocalProtocolData.Exclude8);
            ExcludeChk.Add(LocalProtocolData.Exclude9);
            ExcludeChk.Add(LocalProtocolData.Exclude10);
            ExcludeChk.Add(LocalProtocolData.Exclude11);
            ExcludeChk.Add(LocalProtocolData.Exclude12);

            // 未入力エクサの値を無効化
            for (int i = 0; i < 12; i++)
            {
                // A row without a name gets sample -1 and no exclude flag, even if a sample was
                // stored, so it reads as blank to GetLineVol and RowLockRefresh. Example:
                // Exercise4 "" with MaskSample4 20 gives MaskSampleTime[3] = -1.
                if (string.IsNullOrEmpty(ExerciseName[i]))
                {
                    MaskSampleTime[i] = -1;
                    ExcludeChk[i] = false;
                }
            }
        }

        /// <summary>
        /// メンバーデータの個別化
        /// </summary>
        private void IndividualizeListData()
        {
            // Reverse of ListIndividualData. Blank markers never reach the stored fields: a row
            // with no name or a negative sample is stored with sample 0. For example,
            // MaskSampleTime[5] = -1 is stored as MaskSample6 = 0.
            int[] sampleTimes = new int[12];

            for (int i = 0; i < 12; i++)
            {
                string name = ExerciseName[i];
                int sample = MaskSampleTime[i];
                if (string.IsNullOrEmpty(name) || sample < 0)
                {
                    sampleTimes[i] = 0;
                    continue;
                }
                sampleTimes[i] = sample;
            }

            LocalProtocolData.Exercise1 = ExerciseName[0];
            LocalProtocolData.Exercise2 = ExerciseName[1];
            LocalProtocolData.Exercise3 = ExerciseName[2];
            LocalProtocolData.Exercise4 = ExerciseName[3];
            LocalProtocolData.Exercise5 = ExerciseName[4];
            LocalProtocolData.Exercise6 = ExerciseName[5];
            LocalProtocolData.Exercise7 = ExerciseName[6];
            LocalProtocolData.Exercise8 = ExerciseName[7];
            LocalProtocolData.Exercise9 = ExerciseName[8];
            LocalProtocolData.Exercise10 = ExerciseName[9];
            LocalProtocolData.Exercise11 = ExerciseName[10];
            LocalProtocolData.Exercise12 = ExerciseName[11];

            LocalProtocolData.Exclude1 = ExcludeChk[0];
            LocalProtocolData.Exclude2 = ExcludeChk[1];
            LocalProtocolData.Exclude3 = ExcludeChk[2];
            LocalProtocolData.Exclude4 = ExcludeChk[3];
            LocalProtocolData.Exclude5 = ExcludeChk[4];
            LocalProtocolData.Exclude6 = ExcludeChk[5];
            LocalProtocolData.Exclude7 = ExcludeChk[6];
            LocalProtocolData.Exclude8 = ExcludeChk[7];
            LocalProtocolData.Exclude9 = ExcludeChk[8];
            LocalProtocolData.Exclude10 = ExcludeChk[9];
            LocalProtocolData.Exclude11 = ExcludeChk[10];
            LocalProtocolData.Exclude12 = ExcludeChk[11];

            LocalProtocolData.MaskSample1 = sampleTimes[0];
            LocalProtocolData.MaskSample2 = sampleTimes[1];
            LocalProtocolData.MaskSample3 = sampleTimes[2];
            LocalProtocolData.MaskSample4 = sampleTimes[3];
            LocalProtocolData.MaskSample5 = sampleTimes[4];
            LocalProtocolData.MaskSample6 = sampleTimes[5];
            LocalProtocolData.MaskSample7 = sampleTimes[6];
            LocalProtocolData.MaskSample8 = sampleTimes[7];
            LocalProtocolData.MaskSample9 = sampleTimes[8];
            LocalProtocolData.MaskSample10 = sampleTimes[9];
            LocalProtocolData.MaskSample11 = sampleTimes[10];
            LocalProtocolData.MaskSample12 = sampleTimes[11];

            // Algorithm and EndOnExFitFactorFail are read from the checkboxes at save time.
            // checkBox_CheckedChanged keeps the same values in LocalProtocolData while editing.
            if (checkBox2.Checked)
            {
                LocalProtocolData.Algorithm = 1;
            }
            else
            {
                LocalProtocolData.Algorithm = 0;
            }

            if (checkBox1.Checked)
            {
                LocalProtocolData.EndOnExFitFactorFail = true;
            }
            else
            {
                LocalProtocolData.EndOnExFitFactorFail = false;
            }
        }

        /// <summary>
        /// 新規登録モードの初期化
        /// </summary>
        private void DataInitForCreate()
        {
            // Defaults for a new protocol. The timing values 11, 5 and 4 are the lower bounds
            // FormDataChk accepts, and Period 12 lies inside the 1 to 99 range of numericUpDown1.
            LocalProtocolData.ProtocolName = "";
            LocalProtocolData.MaskPurge = 11;
            LocalProtocolData.AmbientSample = 5;
            LocalProtocolData.AmbientPurge = 4;
            LocalProtocolData.Period = 12;
            LocalProtocolData.Algorithm = 0;
            LocalProtocolData.EndOnExFitFactorFail = false;
            LocalProtocolData.Exercise1 = "";
            LocalProtocolData.Exercise2 = "";
            LocalProtocolData.Exercise3 = "";
            LocalProtocolData.Exercise4 = "";
            LocalProtocolData.Exercise5 = "";
            LocalProtocolData.Exercise6 = "";
            LocalProtocolData.Exercise7 = "";
            LocalProtocolData.Exercise8 = "";
            LocalProtocolData.Exercise9 = "";
            LocalProtocolData.Exercise10 = "";
            LocalProtocolData.Exercise11 = "";
            LocalProtocolData.Exercise12 = "";
            LocalProtocolData.Exclude1 = false;
            LocalProtocolData.Exclude2 = false;
            LocalProtocolData.Exclude3 = false;
            LocalProtocolData.Exclude4 = false;
            LocalProtocolData.Exclude5 = false;
            LocalProtocolData.Exclude6 = false;
            LocalProtocolData.Exclude7 = false;
            LocalProtocolData.Exclude8 = false;
            LocalProtocolData.Exclude9 = false;
            LocalProtocolData.Exclude10 = false;
            LocalProtocolData.Exclude11 = false;
            LocalProtocolData.Exclude12 = false;
            LocalProtocolData.MaskSample1 = 0;
            LocalProtocolData.MaskSample2 = 0;
            LocalProtocolData.MaskSample3 = 0;
            LocalProtocolData.MaskSample4 = 0;
            LocalProtocolData.MaskSample5 = 0;
            LocalProtocolData.MaskSample6 = 0;
            LocalProtocolData.MaskSample7 = 0;
            LocalProtocolData.MaskSample8 = 0;
            LocalProtocolData.MaskSample9 = 0;
            LocalProtocolData.MaskSample10 = 0;
            LocalProtocolData.MaskSample11 = 0;
            LocalProtocolData.MaskSample12 = 0;
        }

        /// <summary>
        /// 編集登録
        /// </summary>
        /// <param name="_grid"></param>
        private void LawDataListSave(DataGridView _grid)
        {
            // Recounts the filled rows first, because FormDataChk checks only rows below
            // ExerciseVol.
            ExerciseVol = GetLineVol(dataGridView1);

            // データチェック
            if (FormDataChk(_grid) == false)
            {
                return;
            }
            // FormDataConvVal takes Period from numericUpDown1 into LocalProtocolData; it returns
            // false only if that conversion throws FormatException.
            if (FormDataConvVal(_grid) == false)
            {
                MessageBox.Show(
                    Properties.Resources.MSG_InputWarning,
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return;
            }
            Cursor = Cursors.WaitCursor;

            // データ個別化
            IndividualizeListData();

            // Overwrites the selected protocol in place. This path is reached only in edit mode,
            // where Msr.SelectProtocolNo is a valid index.
            Msr.Db1.Protocol_Data[Msr.SelectProtocolNo] = Msr.ObjectCopy(LocalProtocolData);
            // Runs only after the in-memory list has been updated.
            DatabaseSubClass.CurrentDatabaseSave("");

            // スイッチ類を初期化
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// 新規登録
        /// </summary>
        /// <param name="_grid"></param>
        /// <returns></returns>
        private bool LawDataListCreate(DataGridView _grid)
        {
            // データチェック
            if (FormDataChk(_grid) == false)
            {
                // On a failed check, button1 returns without clearing the form, so the user can
                // correct the entry.
                return false;
            }
            if (FormDataConvVal(_grid) == false)
            {
                MessageBox.Show(
                    Properties.Resources.MSG_InputWarning,
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }
            Cursor = Cursors.WaitCursor;

            // データ個別化
            IndividualizeListData();
            // The new protocol's index equals the count before the Add, so afterward
            // SelectProtocolNo points at the appended entry.
            Msr.SelectProtocolNo = Msr.Db1.Protocol_Data.Count;
            // The same instance goes into both Db1 and DbClone. Because of the DbClone entry, the
            // duplicate-name check in button1 finds this name on the next create.
            Msr.Db1.Protocol_Data.Add(LocalProtocolData);
            Msr.DbClone.Protocol_Data.Add(LocalProtocolData);
            DatabaseSubClass.CurrentDatabaseSave("");

            // スイッチ類を初期化
            Cursor = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Replaces the designer texts with resource strings for the current language. button1's
        /// caption depends on EditKind, so this has to run after Shown has set it; PanelDispInit
        /// calls it from there.
        /// </summary>
        private void MultilingualMgt()
        {
            // ボタンの言語
            button2.Text = Properties.Resources.ProtocolDataEdit_SAVE_ENTRY;
            button11.Text = Properties.Resources.ProtocolDataEdit_EXIT;

            // グループボックスヘッダーの言語
            groupBox1.Text = Properties.Resources.ProtocolDataEdit_Protocol_Name;
            groupBox2.Text = Properties.Resources.ProtocolDataEdit_Total_Time;
            groupBox3.Text = Properties.Resources.ProtocolDataEdit_Mask_Purge_Time;
            groupBox4.Text = Properties.Resources.ProtocolDataEdit_Ambient_Sample_Time;
            groupBox5.Text = Properties.Resources.ProtocolDataEdit_Ambient_Purge_Time;
            groupBox6.Text = Properties.Resources.ProtocolDataEdit_Groupbox_Oth;
            checkBox2.Text = Properties.Resources.ProtocolDataEdit_Width_2_Ambient_Sample;
            checkBox1.Text = Properties.Resources.ProtocolDataEdit_TerminateFitTestFail;
            // The Chinese and Korean settings each get their own fonts below; other values keep the designer
            // fonts.
            if (Msr.Setting.LangKind == Language.SCHINESE)
            {
                checkBox1.Font = new Font("SimSun", 9.0f, FontStyle.Regular);
            }
            else if (Msr.Setting.LangKind == Language.TCHINESE)
            {
                checkBox1.Font = new Font("PMingLiU", 9.0f, FontStyle.Regular);
            }
            groupBox8.Text = Properties.Resources.ProtocolDataEdit_Next_Test_Due_in;
            label2.Text = Properties.Resources.ProtocolDataEdit_Months;

            // In create mode button1 reads as "create new entry"; in edit mode it is hidden by
            // PanelDispInit anyway.
            if (EditKind == EnumEditKind.CREATE)
            {
                button1.Text = Properties.Resources.ProtocolDataEdit_CREATE_NEW_ENTRY;
            }
            else
            {
                button1.Text = Properties.Resources.ProtocolDataEdit_SAVE_ENTRY;
            }

            // 言語による字体調整
            if (Msr.Setting.LangKind == Language.KorVersion)
            {
                // For the Korean setting, the input fields, the total label, the period box and
                // both checkboxes switch to a Korean font at smaller sizes than the designer's.
                textBox1.Font = new Font("맑은 고딕", 9.0f, FontStyle.Regular);  // Protocol Name
                textBox2.Font = new Font("맑은 고딕", 9.0f, FontStyle.Bold);  // Mask Purge Time
                textBox3.Font = new Font("맑은 고딕", 9.0f, FontStyle.Bold);  // Ambient Sample Time
                textBox4.Font = new Font("맑은 고딕", 9.0f, FontStyle.Bold);  // Ambient Purge Time
                label3.Font = new Font("맑은 고딕", 9.0f, FontStyle.Bold);  // Total Time
                numericUpDown1.Font = new Font("맑은 고딕", 10.0f, FontStyle.Bold);  // Next Test Due in
                checkBox1.Font = new Font("맑은 고딕", 8.0f, FontStyle.Regular);  // Terminate Fit Test When Fit Fail
                checkBox2.Font = new Font("맑은 고딕", 8.0f, FontStyle.Regular);  // Width 2 Ambient Sample
            }
        }

        /// <summary>
        /// パネルに関する各コントロールの表示初期化
        /// </summary>
        /// <param name="_grid"></param>
        private void PanelDispInit(DataGridView _grid)
        {
            // ボタン、グループボックスタイトルの多言語化
            MultilingualMgt();

            // ウインドタイトルの初期化
            this.Icon = Properties.Resources.AcuuFit9000;
            // The window title is set before Msr.SoftwareTitleDisp(this), which receives the form
            // with this text already in place.
            this.Text = Properties.Resources.MSG_ProtocolData_Title;
            // アプリケーションタイトルの初期化
            Msr.SoftwareTitleDisp(this);

            // ランチボタンの表示
            if (EditKind == EnumEditKind.CREATE)
            {
                // A new protocol shows only button1 (create), and an edited one only button2 (save).
                this.button1.Visible = true;
                this.button2.Visible = false;
                this.label1.Text = Properties.Resources.MSG_ProtocolDataEdit_Title1;
            }
            else
            {
                this.button1.Visible = false;
                this.button2.Visible = true;
                this.label1.Text = Properties.Resources.MSG_ProtocolDataEdit_Title2;
            }
            // 言語タイトルの初期化
            if (Msr.Setting.LangKind == Language.KorVersion)
            {
                // For the Korean setting, the heading keeps its font style but is drawn at 14
                // points.
                this.label1.Font = new Font("MS UI Gothic", 14.0f, this.label1.Font.Style);
            }

            // データグリッドを初期化
            DataGridInit(_grid);
        }

        /// <summary>
        /// データグリッドビューの初期化
        /// </summary>
        /// <param name="_grid"></param>
        private void DataGridInit(DataGridView _grid)
        {
            // 各プロパテイの定義
            _grid.RowHeadersVisible = true;
            // The grid is sized to the form with fixed 12 rows: no scrollbars, no resizing and no
            // user-added rows. Any change in row count or height has to fit the fixed 285-pixel
            // height.
            _grid.MultiSelect = true;
            _grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            _grid.AllowUserToResizeColumns = false;
            _grid.AllowUserToResizeRows = false;
            _grid.ScrollBars = ScrollBars.None;
            _grid.Width = 560;
            _grid.Height = 285;
            _grid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            _grid.DefaultCellStyle.Font = new Font(Msr.SetteingFont, 10.0f, FontStyle.Bold);
            _grid.DefaultCellStyle.ForeColor = Color.Black;
            _grid.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            _grid.Dock = DockStyle.None;
            // EditOnEnter starts editing as soon as a cell is entered, which is why
            // CellValueChanged can fire while the cell is still in edit mode.
            _grid.EditMode = DataGridViewEditMode.EditOnEnter;
            // No user-added rows, so the grid keeps exactly the rows the code adds, matching list
            // indexes one to one.
            _grid.AllowUserToAddRows = false;
            _grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            _grid.ColumnHeadersHeight = 30;

            // グリッドの部材
            for (int i = 0; i < (int)DataGridlawItemEnum.ENUM_MAX; i++)
            {
                // The exclude column is a checkbox column; all other columns are text columns
                // holding string values. FormDataChk and CellValueChanged cast them to string.
                if (i == (int)DataGridlawItemEnum.ExeClude)
                {
                    // チェックボックス
                    DataGridViewCheckBoxColumn Col = new DataGridViewCheckBoxColumn();
                    Col.HeaderText = ListItemLaw[i];
                    Col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    _grid.Columns.AddRange(new DataGridViewColumn[] { Col });
                }
                else
                {
                    // テキストボックス
                    DataGridViewTextBoxColumn Col = new DataGridViewTextBoxColumn();
                    Col.HeaderText = ListItemLaw[i];
                    // Sorting would reorder rows and break the match between a row index and the
                    // list entries of the same index.
                    Col.SortMode = DataGridViewColumnSortMode.NotSortable;
                    _grid.Columns.AddRange(new DataGridViewColumn[] { Col });
                }
            }
            // セル読書属性の定義
            _grid.Columns[(int)DataGridlawItemEnum.ExeClude].ReadOnly = false;
            _grid.Columns[(int)DataGridlawItemEnum.ExerciseName].ReadOnly = false;
            _grid.Columns[(int)DataGridlawItemEnum.SampleTime].ReadOnly = false;
            // Total Time is computed, so the column is read-only.
            _grid.Columns[(int)DataGridlawItemEnum.TotalTime].ReadOnly = true;

            // カラム横幅の定義
            _grid.Columns[(int)DataGridlawItemEnum.ExeClude].Width = 60;
            _grid.Columns[(int)DataGridlawItemEnum.ExerciseName].Width = 277;
            _grid.Columns[(int)DataGridlawItemEnum.SampleTime].Width = 100;
            _grid.Columns[(int)DataGridlawItemEnum.TotalTime].Width = 80;

            // カラム文字列の配置調整
            _grid.Columns[(int)DataGridlawItemEnum.ExeClude].DefaultCellStyle.Alignment
                = DataGridViewContentAlignment.MiddleCenter;    // 中央
            _grid.Columns[(int)DataGridlawItemEnum.ExerciseName].DefaultCellStyle.Alignment
                = DataGridViewContentAlignment.MiddleLeft;      // 左詰め
            _grid.Columns[(int)DataGridlawItemEnum.SampleTime].DefaultCellStyle.Alignment
                = DataGridViewContentAlignment.MiddleRight;     // 右詰め
            _grid.Columns[(int)DataGridlawItemEnum.TotalTime].DefaultCellStyle.Alignment
                = DataGridViewContentAlignment.MiddleRight;     // 右詰め
        }

        /// <summary>
        /// パネルに関する各コントロールの値を初期化
        /// </summary>
        /// <param name="_grid"></param>
        private void InitDataDisp(DataGridView _grid)
        {
            // Fills every control from LocalProtocolData and the lists, so ListIndividualData must
            // have run first. "F0" prints the integers without decimals.
            textBox1.Text = LocalProtocolData.ProtocolName;
            textBox2.Text = LocalProtocolData.MaskPurge.ToString("F0");
            textBox3.Text = LocalProtocolData.AmbientSample.ToString("F0");
            textBox4.Text = LocalProtocolData.AmbientPurge.ToString("F0");
            // checkBox2 is checked only for Algorithm 1; any other value shows unchecked.
            checkBox2.Checked = LocalProtocolData.Algorithm == 1;
            checkBox1.Checked = LocalProtocolData.EndOnExFitFactorFail;
            // NumericUpDown throws if Value is outside its Minimum and Maximum, so Period has to
            // be between 1 and 99 here.
            numericUpDown1.Value = LocalProtocolData.Period;
            InitLawDataDisp(_grid);
            // GrandTotalTimeCalc sums over ExerciseVol as it currently stands. In Shown,
            // TotalTimeDispRefresh runs afterward with a fresh count and rewrites this label.
            label3.Text = GrandTotalTimeCalc().ToString("F0");
        }

        /// <summary>
        /// プロトコルの法則内容を表示
        /// </summary>
        /// <param name="_grid"></param>
        private void InitLawDataDisp(DataGridView _grid)
        {
            // Rebuilds all 12 rows from the lists, so nothing from a previous protocol remains in
            // the grid.
            _grid.Rows.Clear();
            _grid.Rows.Add(12);

            for (int i = 0; i < 12; i++)
            {
                if (i == 0)
                {
                    // The first exercise can't be excluded: its exclude cell is read-only and
                    // grey.
                    _grid[(int)DataGridlawItemEnum.ExeClude, i].ReadOnly = true;
                    _grid[(int)DataGridlawItemEnum.ExeClude, i].Style.BackColor = Color.LightGray;
                }
                else
                {
                    _grid[(int)DataGridlawItemEnum.ExeClude, i].ReadOnly = false;
                    _grid[(int)DataGridlawItemEnum.ExeClude, i].Style.BackColor = Color.White;
                }

                string exerciseName = ExerciseName[i];
                string nextName = "";
                // The next row decides whether this row is the last exercise. Row 11 has no next
                // row, so nextName stays "" and it counts as last.
                if (i != 11)
                {
                    nextName = ExerciseName[i + 1];
                }
                if (string.IsNullOrEmpty(exerciseName) == false)
                {
                    _grid[(int)DataGridlawItemEnum.ExeClude, i].Value = ExcludeChk[i];
                    _grid[(int)DataGridlawItemEnum.ExerciseName, i].Value = ExerciseName[i];
                    _grid[(int)DataGridlawItemEnum.SampleTime, i].Value = MaskSampleTime[i].ToString("F0");
                    int total = 0;
                    // A row counts as last when the next name is empty. Only the last row under
                    // Algorithm 1 is computed with Flg true, which leaves out its mask purge time.
                    if (nextName == "")
                    {
                        if (LocalProtocolData.Algorithm == 1)
                        {
                            total = LawDataListTotalTimeCalc(i, true);
                        }
                        else
                        {
                            total = LawDataListTotalTimeCalc(i, false);
                        }
                    }
                    else
                    {

                        total = LawDataListTotalTimeCalc(i, false);
                    }
                    _grid[(int)DataGridlawItemEnum.TotalTime, i].Value = total.ToString("F0");
                    // Added in row order, so after a first call entry i belongs to grid row i.
                    TotalTime.Add(total);
                }
                else
                {
                    _grid[(int)DataGridlawItemEnum.ExeClude, i].Value = false;
                    _grid[(int)DataGridlawItemEnum.ExerciseName, i].Value = "";
                    _grid[(int)DataGridlawItemEnum.SampleTime, i].Value = "";
                    _grid[(int)DataGridlawItemEnum.TotalTime, i].Value = "";
                    TotalTime.Add(-1);
                }
            }
            _grid.CurrentCell = null;
        }

        /// <summary>
        /// データグリッドのデータ更新
        /// </summary>
        /// <param name="_grid"></param>
        private void LawDataDispRef(DataGridView _grid)
        {
            // Redraws the grid after a row was removed. Only the first ExerciseVol rows are
            // filled; the rest stay as newly added empty rows, whose lock state and colour
            // RowLockRefresh sets afterward.
            _grid.Rows.Clear();
            _grid.Rows.Add(12);

            for (int i = 0; i < ExerciseVol; i++)
            {
                if (i == 0)
                {
                    _grid[(int)DataGridlawItemEnum.ExeClude, i].ReadOnly = true;
                    _grid[(int)DataGridlawItemEnum.ExeClude, i].Style.BackColor = Color.LightGray;
                }
                else
                {
                    _grid[(int)DataGridlawItemEnum.ExeClude, i].ReadOnly = false;
                    _grid[(int)DataGridlawItemEnum.ExeClude, i].Style.BackColor = Color.White;
                }

                _grid[(int)DataGridlawItemEnum.ExeClude, i].Value = ExcludeChk[i];
                _grid[(int)DataGridlawItemEnum.ExerciseName, i].Value = ExerciseName[i];
                int sample = MaskSampleTime[i];
                // A named row whose sample is -1 shows blank sample and total cells and keeps
                // TotalTime -1.
                if (sample >= 0)
                {
                    _grid[(int)DataGridlawItemEnum.SampleTime, i].Value = sample.ToString("F0");
                    int total = 0;
                    // Here the last row is taken from ExerciseVol rather than from the next name,
                    // the same rule as GrandTotalTimeCalc and TotalTimeDispRefresh.
                    if (i == ExerciseVol - 1)
                    {
                        if (LocalProtocolData.Algorithm == 1)
                        {
                            total = LawDataListTotalTimeCalc(i, true);
                        }
                        else
                        {
                            total = LawDataListTotalTimeCalc(i, false);
                        }
                    }
                    else
                    {
                        total = LawDataListTotalTimeCalc(i, false);
                    }
                    _grid[(int)DataGridlawItemEnum.TotalTime, i].Value = total.ToString("F0");
                    TotalTime[i] = total;
                }
                else
                {
                    _grid[(int)DataGridlawItemEnum.SampleTime, i].Value = "";
                    _grid[(int)DataGridlawItemEnum.TotalTime, i].Value = "";
                    TotalTime[i] = -1;
                }
            }
            _grid.CurrentCell = null;
        }

        /// <summary>
        /// 法則毎の合計時間を算出
        /// </summary>
        /// <param name="Rcnt"></param>
        /// <returns></returns>
        private int LawDataListTotalTimeCalc(int Rcnt, bool Flg)
        {
            // Starts from the row's sample time. The purge and ambient times are added only for a
            // row that is not excluded and also falls under one of these: Algorithm is not 1, the
            // row is row 0, or Flg is true. With defaults 11/5/4 and sample 30: Algorithm 0 gives
            // 30+11+5+4 = 50. Under Algorithm 1, a middle row gives 30, and the last row with Flg
            // true gives 30+5+4 = 39.
            int Total = MaskSampleTime[Rcnt];

            // 除外になっていないエクサ
            if (ExcludeChk[Rcnt] == false && LocalProtocolData.Algorithm != 1 ||
                ExcludeChk[Rcnt] == false && LocalProtocolData.Algorithm == 1 && Rcnt == 0 ||
                ExcludeChk[Rcnt] == false && LocalProtocolData.Algorithm == 1 && Flg == true)
            {
                // Flg leaves out only the mask purge. A protocol with a single exercise under
                // Algorithm 1 has row 0 as its last row, so it gets sample + ambient sample +
                // ambient purge.
                if (Flg == false)
                {
                    Total += LocalProtocolData.MaskPurge;
                }
                Total += LocalProtocolData.AmbientSample;
                Total += LocalProtocolData.AmbientPurge;
            }
            return Total;
        }

        /// <summary>
        /// 法則毎全合計時間を算出
        /// </summary>
        /// <returns></returns>
        private int GrandTotalTimeCalc()
        {
            // Sums the same per-row totals shown in the grid. Example with defaults and samples
            // 30, 40, 50: Algorithm 0 gives 50+60+70 = 180, while Algorithm 1 gives 50 (row 0) +
            // 40 + 59 (last row) = 149.
            int Total = 0;
            for (int i = 0; i < ExerciseVol; i++)
            {
                int rowTotal = 0;
                if (i == ExerciseVol - 1)
                {
                    if (LocalProtocolData.Algorithm == 1)
                    {
                        rowTotal = LawDataListTotalTimeCalc(i, true);
                    }
                    else
                    {
                        rowTotal = LawDataListTotalTimeCalc(i, false);
                    }
                }
                else
                {
                    rowTotal = LawDataListTotalTimeCalc(i, false);
                }
                // A row whose sample is -1 and that gets no added times yields -1; such rows are
                // left out of the sum.
                if (rowTotal < 0)
                {
                    continue;
                }
                Total += rowTotal;
            }
            return Total;
        }

        #endregion

        #region チェック

        /// <summary>
        /// データ登録可否のチェック
        /// </summary>
        /// <param name="_grid"></param>
        /// <returns></returns>
        private bool FormDataChk(DataGridView _grid)
        {
            // Only control texts are checked here. The timing values in LocalProtocolData come
            // from textBox_NumRef, which runs when a box loses focus or gets Enter.
            if (textBox1.Text.Length < 1)
            {
                MessageBox.Show(
                    Properties.Resources.MSG_InputProtocol,
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }

            int val;
            // Mask purge must parse and lie from 11 to 25; the message is built with these bounds.
            // Ambient sample and ambient purge below follow the same pattern with 5 to 99 and 4 to
            // 25.
            if (!int.TryParse(textBox2.Text, out val) || val < 11 || val > 25)
            {
                string message = string.Format(
                    Properties.Resources.MSG_MaskPurgeTime,
                    11,
                    25);
                MessageBox.Show(
                    message,
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }

            if (!int.TryParse(textBox3.Text, out val) || val < 5 || val > 99)
            {
                string message = string.Format(
                    Properties.Resources.MSG_AmbientSampleTime,
                    5,
                    99);
                MessageBox.Show(
                    message,
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }

            if (!int.TryParse(textBox4.Text, out val) || val < 4 || val > 25)
            {
                string message = string.Format(
                    Properties.Resources.MSG_AmbientPurge,
                    4,
                    25);
                MessageBox.Show(
                    message,
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return false;
            }

            // Every filled row needs both a name and a sample. Rows from ExerciseVol onward aren't
            // checked, and the message numbers rows from 1.
            for (int i = 0; i < ExerciseVol; i++)
            {
                string Exercise = (string)_grid[(int)DataGridlawItemEnum.ExerciseName, i].Value;
                string SampleTime = (string)_grid[(int)DataGridlawItemEnum.SampleTime, i].Value;
                if (string.IsNullOrEmpty(Exercise) || string.IsNullOrEmpty(SampleTime))
                {
                    MessageBox.Show(
                        Properties.Resources.MSG_InputExercise + " " +
                        Properties.Resources._Common_No_Str + (i + 1).ToString(),
                        this.Text,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return false;
                }

                // Catches the " " that CellValueChanged leaves after a non-numeric sample: it is
                // not empty, but it doesn't parse.
                if (!int.TryParse(SampleTime, out val))
                {
                    MessageBox.Show(
                        (i + 1).ToString() + Properties.Resources.MSG_InputNumber,
                        this.Text,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// フォームデータの数値変換
        /// </summary>
        /// <param name="_grid"></param>
        /// <returns></returns>
        private bool FormDataConvVal(DataGridView _grid)
        {
            try
            {
                // Only Period is taken here; numericUpDown1 is read-only and limited to 1 to 99 by
                // its designer settings.
                LocalProtocolData.Period = decimal.ToInt32(numericUpDown1.Value);
            }
            catch (FormatException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 各インターフェースのデータ更新表示
        /// </summary>
        /// <param name="_grid"></param>
        private void TotalTimeDispRefresh(DataGridView _grid)
        {
            // Rewrites the Total Time cell of every filled row and then the grand total. Each cell
            // write raises CellValueChanged for the Total Time column, for which that handler's
            // switch has no case.
            for (int i = 0; i < ExerciseVol; i++)
            {
                if (i == ExerciseVol - 1)
                {
                    if (LocalProtocolData.Algorithm == 1)
                    {
                        _grid[(int)DataGridlawItemEnum.TotalTime, i].Value = LawDataListTotalTimeCalc(i, true).ToString("F0");
                    }
                    else
                    {
                        _grid[(int)DataGridlawItemEnum.TotalTime, i].Value = LawDataListTotalTimeCalc(i, false).ToString("F0");
                    }
                }
                else
                {
                    _grid[(int)DataGridlawItemEnum.TotalTime, i].Value = LawDataListTotalTimeCalc(i, false).ToString("F0");
                }
            }
            label3.Text = GrandTotalTimeCalc().ToString("F0");
        }

        #endregion

        #region データグリッド各イベント

        private void DataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only row header cells (column index -1) of data rows are painted here; column
            // headers and data cells keep default painting.
            if (e.ColumnIndex < 0 && e.RowIndex >= 0)
            {
                // The default header is painted first, and the 1-based row number is drawn on top,
                // right-aligned inside a rectangle shrunk by 2 pixels on each side.
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);

                Rectangle rct = e.CellBounds;
                rct.Inflate(-2, -2);

                TextRenderer.DrawText(e.Graphics,
                    (e.RowIndex + 1).ToString(),
                    e.CellStyle.Font,
                    rct,
                    e.CellStyle.ForeColor,
                    TextFormatFlags.Right | TextFormatFlags.VerticalCenter);

                // Marks the cell as painted so the grid doesn't paint over the number.
                e.Handled = true;
            }
        }

        /// <summary>
        /// セルの編集状態が変化するたび発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Ignored until initialization has finished.
            if (FormLoadCompleted < 2)
            {
                return;
            }
            DataGridView _grid = (DataGridView)sender;
            // A checkbox cell would otherwise keep its change uncommitted until the cell is left.
            // Committing it here makes CellValueChanged fire, and the totals update, on each
            // click.
            if (_grid.CurrentCellAddress.X == (int)DataGridlawItemEnum.ExeClude)
            {
                if (_grid.IsCurrentCellDirty)
                {
                    _grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }

        /// <summary>
        /// データグリッドセル内の値が変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Values written while the form is being filled don't count as edits.
            if (FormLoadCompleted < 2)
            {
                return;
            }

            // Ignores the cell writes this handler makes itself further down.
            if (PreventReEntryFlag == true)
            {
                return;
            }
            // Mono's DataGridView raises this while it still commits the edited cell, and moving
            // or clearing that cell here breaks the commit; such a change is handled just after.
            if (!EditCommitDeferred && ((DataGridView)sender).IsCurrentCellInEditMode)
            {
                // The flag lets exactly one postponement happen; the postponed call finds it set
                // and goes on.
                EditCommitDeferred = true;
                BeginInvoke(new DataGridViewCellEventHandler(dataGridView1_CellValueChanged), sender, e);
                return;
            }
            EditCommitDeferred = false;
            // From here the handler's own writes to grid cells are ignored until the flag is
            // cleared at the end.
            PreventReEntryFlag = true;

            // データグリッドへの編集結果を受け取る
            DataGridView _grid = (DataGridView)sender;

            switch (e.ColumnIndex)
            {
                case (int)DataGridlawItemEnum.ExeClude:
                    {
                        // The checkbox cell holds a bool once committed; changing the flag changes
                        // only that row's total and the grand total.
                        var exclude = (bool)_grid[e.ColumnIndex, e.RowIndex].Value;
                        ExcludeChk[e.RowIndex] = exclude;
                        TotalTimeDispRefresh(dataGridView1);
                    }
                    break;
                case (int)DataGridlawItemEnum.ExerciseName:
                    {
                        var name = (string)_grid[(int)DataGridlawItemEnum.ExerciseName, e.RowIndex].Value;
                        // Clearing a name deletes the whole row: its entries are removed from all
                        // four lists and a blank entry is appended at the end, so later rows move
                        // up by one. Example: rows A, B, C with B cleared become A, C and then
                        // blanks, and the grid is redrawn from the lists.
                        if (string.IsNullOrEmpty(name))
                        {
                            ExerciseName.RemoveAt(e.RowIndex);
                            ExcludeChk.RemoveAt(e.RowIndex);
                            MaskSampleTime.RemoveAt(e.RowIndex);
                            TotalTime.RemoveAt(e.RowIndex);

                            ExerciseName.Add("");
                            ExcludeChk.Add(false);
                            MaskSampleTime.Add(-1);
                            TotalTime.Add(-1);
                            ExerciseVol = GetLineVol(dataGridView1);
                            LawDataDispRef(dataGridView1);
                            TotalTimeDispRefresh(dataGridView1);
                        }
                        else
                        {
                            // A name doesn't enter any total, so only the list is updated.
                            // RowLockRefresh below may unlock the next row.
                            ExerciseName[e.RowIndex] = name;
                        }
                        RowLockRefresh(dataGridView1);
                    }
                    break;
                case (int)DataGridlawItemEnum.SampleTime:
                    {
                        var text = (string)_grid[e.ColumnIndex, e.RowIndex].Value;
                        if (string.IsNullOrEmpty(text))
                        {
                            // An emptied sample makes the row's sample and total blank; the name
                            // stays, so the row still counts in GetLineVol.
                            MaskSampleTime[e.RowIndex] = -1;
                            _grid[(int)DataGridlawItemEnum.SampleTime, e.RowIndex].Value = "";
                            TotalTime[e.RowIndex] = -1;
                            _grid[(int)DataGridlawItemEnum.TotalTime, e.RowIndex].Value = "";
                        }
                        else
                        {
                            int sample;
                            if (!int.TryParse(text, out sample))
                            {
                                string message = Properties.Resources.MSG_InputWarning +
                                    " Sample Time No." + (e.RowIndex + 1).ToString();
                                MessageBox.Show(
                                    message,
                                    this.Text,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                                MaskSampleTime[e.RowIndex] = -1;
                                // The cell is left holding a single space rather than an empty
                                // string, so FormDataChk later reports it as not a number rather
                                // than as missing.
                                _grid[(int)DataGridlawItemEnum.SampleTime, e.RowIndex].Value = " ";
                                TotalTime[e.RowIndex] = -1;
                                _grid[(int)DataGridlawItemEnum.TotalTime, e.RowIndex].Value = "";
                            }
                            else
                            {
                                // The row's total is read back as text from the cell
                                // TotalTimeDispRefresh has just written, so it matches what the
                                // grid shows.
                                MaskSampleTime[e.RowIndex] = sample;
                                // A newly named row just below the filled ones joins them before
                                // the totals are redrawn.
                                ExerciseVol = GetLineVol(dataGridView1);
                                TotalTimeDispRefresh(dataGridView1);
                                TotalTime[e.RowIndex] = int.Parse((string)_grid[(int)DataGridlawItemEnum.TotalTime, e.RowIndex].Value);
                            }
                        }
                        // Recounted again because the empty and invalid branches also change
                        // MaskSampleTime, which GetLineVol reads.
                        ExerciseVol = GetLineVol(dataGridView1);
                        label3.Text = GrandTotalTimeCalc().ToString("F0");
                        RowLockRefresh(dataGridView1);
                    }
                    break;
                default:
                    break;
            }
            // Clearing the current cell ends any cell edit, so the next click starts a new one.
            _grid.CurrentCell = null;
            // Cleared only after every write above, so none of them re-entered the handler.
            PreventReEntryFlag = false;
        }

        #endregion

        #region 各コントロールイベント

        /// <summary>
        /// チェックボックスの状態が変更したとき発生するイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Ignored until initialization has finished, so the Checked values set by InitDataDisp
            // don't count as edits.
            if (FormLoadCompleted < 2)
            {
                return;
            }
            var check = (CheckBox)sender;
            // checkBox2 switches Algorithm between 0 and 1, which changes which rows get purge and
            // ambient times, so all totals are redrawn.
            if (check == checkBox2)
            {
                if (check.Checked == false)
                {
                    LocalProtocolData.Algorithm = 0;
                }
                else
                {
                    LocalProtocolData.Algorithm = 1;
                }
                TotalTimeDispRefresh(dataGridView1);
            }
            if (check == checkBox1)
            {
                // This option doesn't enter any total, so no redraw is needed.
                LocalProtocolData.EndOnExFitFactorFail = check.Checked;
            }
        }

        /// <summary>
        /// 有効なデータ行数を返す
        /// </summary>
        /// <param name="_grid"></param>
        /// <returns></returns>
        private int GetLineVol(DataGridView _grid)
        {
            // Returns the index of the first row with no name and a negative sample, or 12 if
            // there is none. Example: names in rows 0 to 2 and row 3 empty with sample -1 give 3.
            // A row with a sample but no name still counts.
            int result = 12;
            for (int i = 0; i < 12; i++)
            {
                if (string.IsNullOrEmpty(ExerciseName[i]) && MaskSampleTime[i] < 0)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 他の行のセル背景色を編集される際の背景色に変更する関数
        /// </summary>
        /// <param name="_grid"></param>
        private void RowLockRefresh(DataGridView _grid)
        {
            // Row 0 is never locked. Every later row is locked and grey while the row above is
            // blank (no name and sample -1), so exercises can only be entered directly below the
            // filled ones. Example: with rows 0 and 1 filled, row 2 is editable and rows 3 to 11
            // are locked.
            for (int i = 0; i < 11; i++)
            {
                if (string.IsNullOrEmpty(ExerciseName[i]) && MaskSampleTime[i] == -1)
                {
                    for (int j = 0; j < (int)DataGridlawItemEnum.ENUM_MAX; j++)
                    {
                        _grid[j, i + 1].Style.BackColor = Color.LightGray;
                        _grid[j, i + 1].ReadOnly = true;
                    }
                }
                else
                {
                    // セル読書属性の定義
                    _grid[(int)DataGridlawItemEnum.ExeClude, i + 1].ReadOnly = false;
                    _grid[(int)DataGridlawItemEnum.ExerciseName, i + 1].ReadOnly = false;
                    _grid[(int)DataGridlawItemEnum.SampleTime, i + 1].ReadOnly = false;
                    _grid[(int)DataGridlawItemEnum.TotalTime, i + 1].ReadOnly = true;

                    for (int j = 0; j < (int)DataGridlawItemEnum.ENUM_MAX; j++)
                    {
                        _grid[j, i + 1].Style.BackColor = Color.White;
                    }
                }
            }
        }

        /// <summary>
        /// テキストボックスを押下する度に発生するイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
            TextBox _textBox = (TextBox)sender;

            // リターンキーでのチェック
            if (e.KeyChar.ToString() == "\r")
            {
                // Enter ("\r") applies the typed value at once, the same as leaving the box.
                textBox_NumRef(_textBox);
            }
        }

        /// <summary>
        /// 数値判別と値更新
        /// </summary>
        /// <param name="_textBox"></param>
        private void textBox_NumRef(TextBox _textBox)
        {
            if (_textBox == textBox1)
            {
                // The protocol name is not a number; it is read only when button1 creates the
                // protocol.
                return;
            }

            int val;
            // A non-numeric value is rejected and Undo puts back the text before the last edit.
            if (int.TryParse(_textBox.Text, out val) == false)
            {
                MessageBox.Show(
                    Properties.Resources.MSG_InputWarning,
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                _textBox.Undo();
                return;
            }

            // The final else covers textBox4; any text box other than textBox2 and textBox3 that
            // reaches this point is taken as ambient purge.
            if (_textBox == textBox2)
            {
                LocalProtocolData.MaskPurge = val;
            }
            else if (_textBox == textBox3)
            {
                LocalProtocolData.AmbientSample = val;
            }
            else
            {
                LocalProtocolData.AmbientPurge = val;
            }
            // There is no range check here, so totals can reflect values that FormDataChk will
            // later reject.
            TotalTimeDispRefresh(dataGridView1);
        }

        /// <summary>
        /// フォーカスが外れると発生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox_Leave(object sender, EventArgs e)
        {
            if (FormLoadCompleted < 2)
            {
                return;
            }
            TextBox _textBox = (TextBox)sender;
            // The same handler serves all four text boxes; textBox_NumRef decides by sender.
            textBox_NumRef(_textBox);
        }

        #endregion
    }
}
