/*
 * Holds the program's shared static state and its start-up helpers. Init reads the settings file,
 * applies the chosen language, loads the selected database into Db1 and then starts the
 * communication units, in that order, because the language switch and the database choice both
 * read values from Setting. When a database file is read without error, the loader also copies it
 * into a restore folder under a name stamped to the minute by DateTimeStr. Date strings, window
 * titles and control fonts are all picked from Setting.LangKind, and MonthStr must be filled by
 * MultilingualSet before an English date is formatted.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32.SafeHandles;
using System.Collections.Generic;
using System.Globalization;

namespace MaskFit02
{
	public static class Msr
	{
		public static string Password;
		public static string ReportPrinter;
		public static string CardPrinter;

		/// <summary>
		/// Starts false and is never set in this class.
		/// </summary>
		public static bool OwnLoadCompleted = false;

		/// <summary>
		/// Starts at CHECK_NON and is never changed in this class.
		/// </summary>
		public static MsrKindEnum Kind = MsrKindEnum.CHECK_NON;
		
		public static bool DuringFlag = false;
		/// <summary>
		/// Holds four flags, all false when the array is created.
		/// </summary>
		public static bool[] SplitMeasuringFlag = new bool[4];

        //Startボタン押したときGPIBと繋がっていたらtrue
        public static bool ConnectExecutedFlag = false;

        public static DatabaseClass Database1 = new DatabaseClass();
        public static DatabaseClass Database2 = new DatabaseClass();

        public static int SelectPeopleNo = 0;
        public static int SelectProtocolNo = 0;
        public static int SelectRespiratorNo = 0;

        /// <summary>
        /// Shared by most methods here. LangKind, CurrentDatabaseFileName, DatabasePath and
        /// CommunicationKind are read from it after Settings.OpenFileRead runs in Init.
        /// </summary>
        public static Settings.SettingClass1 Setting = new Settings.SettingClass1();
        public static string SettingFileName = "SettingFile.json";
        /// <summary>
        /// Built once from SettingFileName when the class is first used, so assigning
        /// SettingFileName later does not change this path.
        /// </summary>
        public static string SettingFullPassFileName =
                                @"C:\Users\Public\Documents\ValteRio\" + SettingFileName;

        /// <summary>
        /// The database that InitDatabaseFile fills from the selected file, or clears when no file
        /// can be used.
        /// </summary>
        public static DatabaseClass Db1 = new DatabaseClass();
        public static DatabaseClass DbClone = new DatabaseClass();

        public static List<People_Datas> Operator_Data = new List<People_Datas>();
        public static PrintStyleKindEnum PrintStyleKind = PrintStyleKindEnum.Normal;
        /// <summary>
        /// Empty until MonthStrMake runs. It then holds twelve entries, January at index 0.
        /// </summary>
        public static List<string> MonthStr = new List<string>();

        public static ActionModeBitEnum ActionMode;
        /// <summary>
        /// The order matters. Settings must be read before MultilingualSet reads LangKind and
        /// before InitDatabaseFile reads the database name, and the communication units start only
        /// after the database is in place. The value returned by InitDatabaseFile is ignored here.
        /// </summary>
        public static void Init()
        {
            // Raises the worker-thread minimum to 20 and keeps the I/O minimum as it was.
            MinThreadsChange(20);
            Settings.OpenFileRead(SettingFullPassFileName);
            MultilingualSet();
			InitDatabaseFile();
            CommUnit.Init();
            CommServer.Init(true);
        }

        /// <summary>
        /// Clears the list first, so repeated calls leave exactly twelve entries. Each entry is
        /// looked up through the resource culture, which by default is the current UI culture, so
        /// the names follow the language last set by MultilingualSet.
        /// </summary>
        public static void MonthStrMake()
        {
            MonthStr.Clear();
            MonthStr.Add(MaskFit02.Properties.Resources._Common_Month01);
            MonthStr.Add(MaskFit02.Properties.Resources._Common_Month02);
            MonthStr.Add(MaskFit02.Properties.Resources._Common_Month03);
            MonthStr.Add(MaskFit02.Properties.Resources._Common_Month04);
            MonthStr.Add(MaskFit02.Properties.Resources._Common_Month05);
            MonthStr.Add(MaskFit02.Properties.Resources._Common_Month06);
            MonthStr.Add(MaskFit02.Properties.Resources._Common_Month07);
            MonthStr.Add(MaskFit02.Properties.Resources._Common_Month08);
            MonthStr.Add(MaskFit02.Properties.Resources._Common_Month09);
            MonthStr.Add(MaskFit02.Properties.Resources._Common_Month10);
            MonthStr.Add(MaskFit02.Properties.Resources._Common_Month11);
            MonthStr.Add(MaskFit02.Properties.Resources._Common_Month12);
        }

        /// <summary>
        /// The counterpart of CommServer.Init in Init. The comm units and the database are not
        /// touched here.
        /// </summary>
        public static void Exit()
        {
            CommServer.Exit();
        }

                /// <summary>
                /// Closes a message box from code by finding a top-level window by its title.
                /// </summary>
                public class MessageBoxEx
        {
            // Win32 の FindWindow
            [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
            static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

            // Win32 SendMessageT Define
            const int WM_CLOSE = 0x0010;

            // Win32 SendMessage
            [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            internal static extern int SendMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam);

            /// <summary>
            /// MessageBox を強制的に閉じる
            /// </summary>
            public static void Close(string caption)
            {
                // MessageBox のキャプション文字列を指定する
                IntPtr hWnd = FindWindow(null, caption);
                // FindWindow was given a null class name, so any top-level window whose title
                // matches the caption exactly is found. When none exists, nothing is sent.
                if (hWnd != IntPtr.Zero)
                {
                    // MessageBox にクローズメッセージを送る
                    SendMessage(hWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                }
            }

        }

        public static bool UsePassword = true;
        public static bool RemoteCommOn = false;

        /// <summary>
        /// ファールド使用準備
        /// </summary>
        /// <returns></returns>
        public static bool InitDatabaseFile()
        {


            //Demoが選択された場合は、過去にDemoがデータベースに存在している場合があるため全消しして、再設定する必要がある。

            bool ret = true;
            // Three cases follow: no name, the special name "Demo", or the name of a real file.
            // Only the demo maker or the file reader can make the result false. A missing file
            // clears Db1 but still returns true.
            string filename=Setting.CurrentDatabaseFileName;

            if (string.IsNullOrEmpty(filename))
            {// データベースファイルが存在しない場合
                // With no database selected, a demo file is made and Db1 is cleared. The setting
                // is left as it is because it is already empty.
                ret = DatabaseSubClass.MakeDemoFile();
                DatabaseSubClass.DatabaseAllClear(ref Db1);
            }
            else if (filename == "Demo")
            {// デモファイルを作る。データベースファイルが存在しない場合
                ret = DatabaseSubClass.MakeDemoFile();
                DatabaseSubClass.DatabaseAllClear(ref Db1);
                // The name is reset to empty and written back, so the next start takes the first
                // branch instead of rebuilding the demo file again.
                Setting.CurrentDatabaseFileName = "";
                Settings.FileWrite(SettingFullPassFileName);
            }
            else
            {//データベースファイルが存在する場合
                string strKensaFileName;

                // MFデータフォルダパス設定(共通設定に保存されていない場合はデフォルトパスを設定)
                strKensaFileName = "C:\\Users\\Public\\Documents\\AccuFit9000\\" + filename + ".mfdb";
                if (!string.IsNullOrEmpty(Setting.DatabasePath))
                {
                    strKensaFileName = Setting.DatabasePath + "\\" + filename + ".mfdb";
                }

                // A file that exists but fails to read, and a file that does not exist, are
                // handled the same way: Db1 is cleared and the stored name is reset and saved.
                if (DatabaseSubClass.DatabaseFilePresenceChk(strKensaFileName))
                {
                    ret = DatabaseSubClass.DatabaseFileRead(ref Db1, strKensaFileName, true);
                    if (!ret)
                    {
                        DatabaseSubClass.DatabaseAllClear(ref Db1);
                        Setting.CurrentDatabaseFileName = "";
                        Settings.FileWrite(SettingFullPassFileName);
                    }
                    else
                    {
                        // This rebuilds the same path as strKensaFileName, so the backup copies
                        // exactly the file that was just read.
                        string strKensaFileNamePrev = "C:\\Users\\Public\\Documents\\AccuFit9000\\" + filename + ".mfdb";
                        if (!string.IsNullOrEmpty(Setting.DatabasePath))
                        {
                            strKensaFileNamePrev = Setting.DatabasePath + "\\" + filename + ".mfdb";
                        }

                        // The name ends in the yyyyMMddHHmm-style stamp from DateTimeStr, which
                        // only resolves to the minute. Two starts within the same minute therefore
                        // share one backup name, and the second copy overwrites the first.
                        string strKensaFileNameNext =
                            "C:\\Users\\Public\\Documents\\ValteRio\\Restore\\" + filename +
                            DateTimeStr() + ".mfdb"; //ファイル名を取得

                        //フォルダーが無い場合は作成する。
                        System.IO.DirectoryInfo di =
                            new System.IO.DirectoryInfo(
                                "C:\\Users\\Public\\Documents\\ValteRio\\Restore".Replace('\\', System.IO.Path.DirectorySeparatorChar));
                        if (!di.Exists)
                        {
                            di.Create();
                        }
                        // The copy is outside the try block, so a failed copy throws out of
                        // InitDatabaseFile after Db1 has already been loaded.
                        System.IO.File.Copy(strKensaFileNamePrev, strKensaFileNameNext, true);
                        //ファイル日時を書き換える。
                        try
                        {
                            // File.Copy keeps the source's write time. These calls mark the copy
                            // with the moment of the backup, and any failure to set a time is
                            // ignored.
                            System.IO.File.SetCreationTime(strKensaFileNameNext, DateTime.Now);
                            System.IO.File.SetLastWriteTime(strKensaFileNameNext, DateTime.Now);
                            System.IO.File.SetLastAccessTime(strKensaFileNameNext, DateTime.Now);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    DatabaseSubClass.DatabaseAllClear(ref Db1);
                    Setting.CurrentDatabaseFileName = "";
                    Settings.FileWrite(SettingFullPassFileName);
                }
            }

            return ret;
        }


        /// <summary>
        /// システム使用時刻を文字列にて確保(過去にバックアップファイルが作成されていないかチェックする際に利用)
        /// </summary>
        /// <returns></returns>
        public static string DateTimeStr()
        {
            // bf3 starts empty. If the short date contains neither "/" nor "-", for example a
            // dotted date, it stays empty and the method returns an empty string.
            string bf1, bf2, bf3 = "", dt;

            //yyyy/MM/ddかDD/MM/yyyyへと変換
            bf1 = DateTime.Now.ToShortDateString();


            //時間取得
            bf2 = DateTime.Now.ToShortTimeString();
            // The culture's short time is parsed back and reformatted as 24-hour "HH:mm", so a
            // 12-hour value such as 3:07 PM becomes "15:07".
            bf2 = DateTime.Parse(bf2).ToString("HH:mm");

            //yyyy/MM/ddの場合には、yyyyMMddへと変換
            if (bf1.IndexOf("/") != -1)
            {
                // Removes the separators and joins date and time. For example, a short date of
                // 2-digit parts "dd/MM/yyyy" followed by "15:07" gives "ddMMyyyy1507" with the
                // actual digits. The field order of the date follows the culture.
                bf3 = bf1.Replace("/", "") + bf2.Replace(":", "");
            }//DD/MM/yyyyの場合には、ddMMyyyyへと変換
            else if (bf1.IndexOf("-") != -1)
            {
                bf3 = bf1.Replace("-", "") + bf2.Replace(":", "");
            }

            // Strips the AM/PM markers of several languages in case any remain in the joined
            // string.
            dt = bf3.Replace(" AM", "");
            dt = dt.Replace(" PM", "");
            dt = dt.Replace(" a.m.", "");
            dt = dt.Replace(" p.m.", "");
            dt = dt.Replace(" 午前", "");
            dt = dt.Replace(" 午後", "");
            dt = dt.Replace(" 上午", "");
            dt = dt.Replace(" 下午", "");
            dt = dt.Replace(" 오전", "");
            dt = dt.Replace(" 오후", "");
            return dt;

        }

        /// <summary>
        /// プログラム終了
        /// </summary>
        public static void PleaseExit()
        {
            // Only OK ends the program, through Application.Exit. Cancel or closing the box leaves
            // everything running.
            DialogResult result = MessageBox.Show(MaskFit02.Properties.Resources.MSG_Exit, MaskFit02.Properties.Resources.ExitStr2,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.OK)
            {
                Application.Exit();
            }

        }

        /// <summary>
        /// プログレスバーに文字列を記載
        /// </summary>
        /// <param name="s">記載文字列</param>
        /// <param name="progressBar">対象のプログレスバースペース</param>
        public static void ProgressBarStringWrite(string s, Control progressBar)
        {
            // Draws straight onto the control's surface, so the text is not kept and disappears
            // the next time the control repaints. Callers must draw it again after each update.
            using (Graphics g = progressBar.CreateGraphics())
            {
                Font f = new System.Drawing.Font("MS UI Gothic", 14, FontStyle.Bold);
                SolidBrush sb = new SolidBrush(Color.Black);
                // The control size is halved with integer division before the float text size is
                // subtracted. For example, a width of 201 gives 100, and a text 60 wide gives x =
                // 70.
                float x = progressBar.Width / 2 - (g.MeasureString(s, f).Width / 2);
                float y = progressBar.Height / 2 - (g.MeasureString(s, f).Height / 2);
                PointF p = new PointF(x, y);
                g.DrawString(s, f, sb, p);
                f.Dispose();
                sb.Dispose();
            }

        }

        /// <summary>
        /// ディープコピー
        /// </summary>
        /// <typeparam name="T">型</typeparam>
        /// <param name="original">参照型</param>
        /// <returns>複製された参照型</returns>
        public static T DeepCopy<T>(T original)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            try
            {
                var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                //シリアライズオブジェクトをストリームに出力
                bf.Serialize(ms, original);
                ms.Position = 0;
                //ストリームからデシリアライズ
                return (T)bf.Deserialize(ms);
            }
            finally
            {
                ms.Close();
            }
        }


        /// <summary>
        /// Does the same serialize-and-deserialize round trip as DeepCopy, with a using block
        /// disposing the stream.
        /// </summary>
        public static T ObjectCopy<T>(T source)
        {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                //シリアライズオブジェクトをストリームに出力
                bf.Serialize(memoryStream, source);
                memoryStream.Position = 0;
                //ストリームからデシリアライズ
                return (T)bf.Deserialize(memoryStream);
            }
        }
        /// <summary>
        /// Shows the current thread-pool minimums in a message box.
        /// </summary>
        public static void MinThreadsChk()
        {
            Int32 work, io;
            System.Threading.ThreadPool.GetMinThreads(out work,out io);
            string mst = "MinThreads work=" + work.ToString() + ", i/o=" + io.ToString();
            System.Windows.Forms.MessageBox.Show(mst, "The value of how many threads to generate without delay", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
      }
        /// <summary>
        /// Only the worker minimum changes. The I/O minimum is read first so it can be passed back
        /// unchanged. SetMinThreads returns false and changes nothing if the value is out of range,
        /// and that result is not checked here.
        /// </summary>
        public static void MinThreadsChange(Int32 ChangeWorkMin)
        {
		    int work, io;
            System.Threading.ThreadPool.GetMinThreads(out work, out io);
            System.Threading.ThreadPool.SetMinThreads(ChangeWorkMin,io);
        }



        /// <summary>
        /// Holds the font name for the current language. It is overwritten by MultilingualSet and
        /// by the font-check methods.
        /// </summary>
        public static string SetteingFont = "MS UI Gothic";

        /// <summary>
        /// 多言語化
        /// </summary>
        /// <remarks></remarks>
        public static void MultilingualSet()
        {

            // Changes the UI culture of the calling thread only, which controls which resource
            // language later lookups return. The default case uses the invariant culture, so the
            // neutral resources are used.
            switch (Setting.LangKind)
            {
                // Language.English leaves the thread's UI culture and SetteingFont as they were,
                // unlike Language.Japanese.
                case Language.English:
                    break;
                //スペイン語リソースファイルの時
                case Language.Spain:
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("es", false); 
                    SetteingFont = "MS UI Gothic";
                    break;
                //フランス語リソースファイルの時
                case Language.France:
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr", false); 
                    SetteingFont = "MS UI Gothic";
                    break;
                case Language.Portugal:
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt", false);
                    SetteingFont = "MS UI Gothic";
                    break;
                // 日本語対応
                case Language.Japanese:
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja", false);
                    SetteingFont = "MS UI Gothic";
                    break;
                case Language.SCHINESE:
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN", false);
                    SetteingFont = "SimSun";
                    break;
                case Language.TCHINESE:
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-TW", false);
                    SetteingFont = "PMingLiU";
                    break;
                case Language.KorVersion:
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("ko-KR", false);
                    SetteingFont = "MS UI Gothic";
                    break;
                default:
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("", false); 
                    SetteingFont = "MS UI Gothic";
                    break;
            }
            // Month names are rebuilt after the culture changes so that they come from the
            // resources of the selected language. MakeDateStr indexes this list for
            // Language.English.
            MonthStrMake();
        }

        //yyyy/MM/dd形式の日付表記を西暦表記に直接変換する。デザイン変更、仕方がない時には使用可とする。

        public static string MakeDateStrFromStr(string ds)
        {
            // A null or empty input gives an empty result. So does any text that DateTime.Parse,
            // using the current culture, cannot read.
            if (string.IsNullOrEmpty(ds))
            {
                return "";
            }

            DateTime dt;
            try
            {
                dt = DateTime.Parse(ds);
            }
            catch (Exception)
            {
                return "";
            }            
            return Msr.MakeDateStr(dt);
        }

        /// <summary>
        /// 表記名に応じた日付への変換用
        /// </summary>
        /// <param name="dt"></param>
        /// <returns>日付表記を返却</returns>
        public static string MakeDateStr(DateTime dt)
        {
            string ret = "";
            // Works from the stored language, not the thread culture. The English case needs
            // MonthStr to be filled already; otherwise the index is out of range.
            switch (Setting.LangKind)
            {
                case Language.English:
                    // The month is 1-based while the list is 0-based. For example, March is month
                    // 3, so index 2 is used.
                    int monthIndex = dt.Month;
                    monthIndex--;
                    ret = MonthStr[monthIndex];
                    // The day is written right after the month entry with no separator added, then
                    // a comma and the year. For example, day 5 gives "05" and then ",yyyy" for the
                    // year.
                    ret += dt.Day.ToString("D02");
                    ret += ",";
                    ret += dt.Year.ToString();
                    break;

		 // Korean and both Chinese settings fall through to the Japanese year-first format.
		 case Language.KorVersion:
                case Language.SCHINESE:
                case Language.TCHINESE:

                case Language.Japanese:
                    // In a custom format, "/" is replaced by the current culture's date separator,
                    // so the output may not contain a literal slash.
                    ret = dt.ToString("yyyy/MM/dd");
                    break;

                case Language.Portugal:
                case Language.Spain:
                case Language.France:
                default:
                    // Day-first order, used for the listed languages and for any language not
                    // listed.
                    ret = dt.ToString("dd/MM/yyyy");
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Appends to whatever the form's title already holds, so calling this twice repeats the
        /// suffix. It also changes the title directly and returns the new text.
        /// </summary>
        public static string SoftwareTitleDisp(System.Windows.Forms.Form f)
        {

            //Form名には、MFとサイトのLANへの接続状況を表示
            string appTitle;
            appTitle = Msr.MakeDatabaseTitleText();
            f.Text = f.Text + " " + appTitle;//文字情報の追加

            //ネットワークアダプター情報の書き加え
            if (Msr.Setting.CommunicationKind == CommunicationSetup.EnumCommunicationKind.Lan)
            {//ネットワーククライアントを活用する。
                // A space is appended even when no adapter is found and the network text is empty.
                appTitle = Msr.MakeNetworkTitleText();
                f.Text = f.Text + " " + appTitle;//文字情報の追加
            }
            return f.Text;
        }



        /// <summary>
        /// ソフトウェアタイトルにデータベースファイル情報を加筆する。
        /// </summary>
        /// <returns>データーベース情報</returns>
        /// 
        public static string MakeDatabaseTitleText()
        {
            // Only the file name without folder or extension is shown. For example,
            // "D:\Data\Site1.mfdb" is shown as "<Site1>".
            string bbf = Properties.Resources._Common_Software_Title_String;
            if (string.IsNullOrEmpty(Setting.CurrentDatabaseFileName))
            {
                bbf += " <" + Properties.Resources.MenuMain_NoDatabaseSelected + ">";
            }
            else
            {
                bbf += " <" + System.IO.Path.GetFileNameWithoutExtension(Setting.CurrentDatabaseFileName) + ">";
            }
            return bbf;
        }


        public static string MakeNetworkTitleText()
        {
            string tit1 = "";
            // A negative result means no current adapter was found, and the method then returns an
            // empty string.
            int i = CommNic.SearchCurrentNetworkAdapter();
            if (i >= 0)
            {
                tit1 = CommNic.CurrentNicAdapter.Name;
                tit1 += "[";
                tit1 += CommNic.CurrentNicAdapter.IPaddress.ToString();
                tit1 += "]";
            }
            return tit1;
        }

        /// <summary>
        /// 中国語用：フォントチェック（フォームに渡されたコントロールに対してフォントを置き換える）
        /// </summary>
        /// <param name="f"></param>
        public static void ChineseLangFontChkForm(Form f)
        {
            // Each branch sets the font of the form and of its direct child controls only.
            // Controls inside containers are not reached by this loop; ChineseLangFontChkGroupBox
            // covers group boxes. Size and style are kept, and only the face changes.
            if (Setting.LangKind == Language.SCHINESE)
            {
                SetteingFont = "SimSun";
                //中国語(簡体字)を選択した場合
                f.Font = new System.Drawing.Font("SimSun", f.Font.Size, f.Font.Style);
                foreach (Control c in f.Controls)
                {
                    if (c.Font.Name != "SimSun")
                    {
                        c.Font = new System.Drawing.Font("SimSun", c.Font.Size, c.Font.Style);
                    }
                }
            }
            else if (Setting.LangKind == Language.TCHINESE)
            {
                SetteingFont = "PMingLiU";
                //中国語(繁体字)を選択した場合
                f.Font = new System.Drawing.Font("PMingLiU", f.Font.Size, f.Font.Style);
                foreach (Control c in f.Controls)
                {
                    if (c.Font.Name != "PMingLiU")
                    {
                        c.Font = new System.Drawing.Font("PMingLiU", c.Font.Size, c.Font.Style);
                    }
                }
            }
			else if (Setting.LangKind == Language.KorVersion)
            {
                // This also overwrites SetteingFont, here with a different face from the one
                // MultilingualSet stores for Korean.
                SetteingFont = "맑은 고딕";
                f.Font = new System.Drawing.Font("맑은 고딕", f.Font.Size, f.Font.Style);
                foreach (Control c in f.Controls)
                {
                    if (c.Font.Name != "맑은 고딕")
                    {
                        c.Font = new System.Drawing.Font("맑은 고딕", c.Font.Size, c.Font.Style);
                    }
                }
            }
            else if (Setting.LangKind == Language.Japanese)
            {
                SetteingFont = "MS UI Gothic";
                f.Font = new System.Drawing.Font("MS UI Gothic", f.Font.Size, f.Font.Style);
                foreach (Control c in f.Controls)
                {
                    if (c.Font.Name != "MS UI Gothic")
                    {
                        c.Font = new System.Drawing.Font("MS UI Gothic", c.Font.Size, c.Font.Style);
                    }
                }
            }
            else
            {
                //中国語が選択されていない場合には、フォントをデフォルトにする。
                SetteingFont = "MS UI Gothic";
                // Every language not matched above, English included, gets the same default face.
                f.Font = new System.Drawing.Font("MS UI Gothic", f.Font.Size, f.Font.Style);
                foreach (Control c in f.Controls)
                {
                    if (c.Font.Name != "MS UI Gothic")
                    {
                        c.Font = new System.Drawing.Font("MS UI Gothic", c.Font.Size, c.Font.Style);
                    }
                }
            }
        }

        /// <summary>
        /// 中国語用：フォントチェック（グループボックスに渡されたコントロールに対してフォントを置き換える）
        /// </summary>
        /// <param name="g"></param>
        public static void ChineseLangFontChkGroupBox(GroupBox g)
        {
            // Works like ChineseLangFontChkForm, except that only the box's direct children change
            // and the box's own font is left as it is.
            if (Setting.LangKind == Language.SCHINESE)
            {
                SetteingFont = "SimSun";
                //中国語(簡体字)を選択した場合
                foreach (Control c in g.Controls)
                {
                    if (c.Font.Name != "SimSun")
                    {
                        c.Font = new System.Drawing.Font("SimSun", c.Font.Size, c.Font.Style);
                    }
                }
            }
            else if (Setting.LangKind == Language.TCHINESE)
            {
                SetteingFont = "PMingLiU";
                //中国語(繁体字)を選択した場合
                foreach (Control c in g.Controls)
                {
                    if (c.Font.Name != "PMingLiU")
                    {
                        c.Font = new System.Drawing.Font("PMingLiU", c.Font.Size, c.Font.Style);
                    }
                }
            }
			else if (Setting.LangKind == Language.KorVersion)
            {
                // Sets SetteingFont as a side effect, just as the form version does.
                SetteingFont = "맑은 고딕";
                foreach (Control c in g.Controls)
                {
                    if (c.Font.Name != "맑은 고딕")
                    {
                        c.Font = new System.Drawing.Font("맑은 고딕", c.Font.Size, c.Font.Style);
                    }
                }
            }
            else if (Setting.LangKind == Language.Japanese)
            {
                SetteingFont = "MS UI Gothic";
                //日本語を選択した場合
                foreach (Control c in g.Controls)
                {
                    if (c.Font.Name != "MS UI Gothic")
                    {
                        c.Font = new System.Drawing.Font("MS UI Gothic", c.Font.Size, c.Font.Style);
                    }
                }
            }
            else
            {
                //中国語が選択されていない場合には、フォントをデフォルトにする。
                SetteingFont = "MS UI Gothic";
                // The default face is applied for every language not matched above.
                foreach (Control c in g.Controls)
                {
                    if (c.Font.Name != "MS UI Gothic")
                    {
                        c.Font = new System.Drawing.Font("MS UI Gothic", c.Font.Size, c.Font.Style);
                    }
                }
            }
        }
    }
}
