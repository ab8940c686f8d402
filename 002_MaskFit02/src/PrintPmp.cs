/*
 * Builds the static list PrtList of positioned text entries that make up printed reports: people,
 * respirator, protocol and daily check lists, next or past due lists, full fit test report pages
 * and fit test cards. PrintPageDataCreate picks one builder from the tab number and
 * Msr.PrintStyleKind, and each builder clears PrtList before appending every page's entries in
 * print order. The list builders alternate two calls per page. A data method adds one page of
 * rows, resuming from the shared counters PrtItemCnt, PrtItemVol and PrtPageLineVol, and a title
 * method then adds that page's headings and title. This repeats until the data method reports that
 * no items are left. Fit test pages first load one record's twelve exercise slots into shared
 * scratch lists, and the due reports replace Msr.DbClone.FitTest_Data with a list built from
 * Msr.Db1's while they run and put it back at the end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;


namespace MaskFit02
{
    /// <summary>
    /// Every member is static and the builders share PrtList, the counters and the scratch lists,
    /// so one build has to finish before another starts or their entries and positions mix.
    /// PrtList, declared below, is the only output: each entry carries its own text, X, Y, font,
    /// size, style, TextAlign, StringLengthLimit and the AfterNewPage and AfterFooterLine flags.
    /// Whatever prints the report reads it in order.
    /// </summary>
    public class PrintPmp
    {
        
        /// <summary>
        /// Picks which due dates PeopleDuePastCreateExtract keeps and which title
        /// PeopleDuePastCreateTitle prints. Next_Due keeps due dates later than the current time
        /// and Past_Due keeps dates earlier than it.
        /// </summary>
        enum DueReportEnum
        {
            Next_Due = 0,
            Past_Due,
            ENUM_MAX
        }

        //------------------------------------------
        //プリント変数定義
        //------------------------------------------
        public static List<PrintStruct> PrtList = new List<PrintStruct>();

       
        /// <summary>
        /// Rows per page for the list reports. People, respirator, daily check and due lists set
        /// 24, so their rows run from Y 65 to 65 + 23 × 7 = 226. The protocol report sets 2 and
        /// counts protocols on a page rather than rows. The fit test builders neither set nor read
        /// it, so it keeps whatever the last list report left.
        /// </summary>
        public static int PrtPageLineVol = 0;
        /// <summary>
        /// Index into the item list of the next record to print. It survives between the per-page
        /// data calls, so each page resumes exactly where the previous one stopped. The full fit
        /// test report also uses it directly as its loop counter.
        /// </summary>
        public static int PrtItemCnt = 0;
        /// <summary>
        /// Number of records to print, taken from ItemList.Count, or from ListExtractDueItem.Count
        /// for the due reports. A data call ends the report once PrtItemCnt reaches it.
        /// </summary>
        public static int PrtItemVol = 0;
        /// <summary>
        /// ListExerciseName, ListMaskSampleTime, ListDurationTime, ListExcludeChk, ListFitFactor
        /// and ListPass hold the twelve exercise slots of a single record, index 0 for slot 1
        /// through index 11 for slot 12. ListIndividualDataProtocol and ListIndividualDataFitTest
        /// clear and refill them for each record, so any value read from them belongs to whichever
        /// record was loaded last.
        /// </summary>
        static List <string> ListExerciseName = new List<string>();
        /// <summary>
        /// Filled only for fit tests. DurationTimeCalc reads it to compute ListDurationTime.
        /// </summary>
        static List<int> ListMaskSampleTime = new List<int>();
        /// <summary>
        /// Holds the raw MaskSample values after a protocol is loaded, but computed cycle totals
        /// after a fit test is loaded. Which one it holds depends on which loader ran last.
        /// </summary>
        static List<int> ListDurationTime = new List<int>();
        static List<Boolean> ListExcludeChk = new List<Boolean>();
        static List<double> ListFitFactor = new List<double>();
        static List<Boolean> ListPass = new List<Boolean>();
        /// <summary>
        /// Fit test indexes chosen by PeopleDuePastCreateExtract for a due report. They index
        /// Msr.DbClone.FitTest_Data as it stands while the due report has it replaced by a list
        /// built from Msr.Db1's.
        /// </summary>
        static List<int> ListExtractDueItem = new List<int>();
        /// <summary>
        /// Keeps Msr.DbClone.FitTest_Data while a due report has replaced it, so
        /// PeopleDuePastCreate can put it back once the pages are built.
        /// </summary>
        static List<FitTest_Datas> StorageFitTest_Data = new List<FitTest_Datas>();
        
        
        //------------------------------------------
        //プリント設定とデータ作成
        //------------------------------------------
        public static bool PrintPageDataCreate(int TabNo, List<int> ItemList,bool GroupFlg)
        {
            // TabNo runs 0 to 4. Any other value returns false and leaves PrtList as it was. Of
            // the fit test paths, only the card path reads GroupFlg.
            bool b=false;
            // Tab 0 and tab 3 also read Msr.PrintStyleKind. Tab 0 chooses the next due list, the
            // past due list or the plain people list. Tab 3 chooses the full test report for
            // Test_Report and the card builder for every other style.
            switch (TabNo)
            {
                case 0:     //PEOPLE                   
                    if( Msr.PrintStyleKind == PrintStyleKindEnum.Next_Due )
                    {
                        b = PeopleDuePastCreate(ItemList,DueReportEnum.Next_Due);
                    }
                    else if( Msr.PrintStyleKind == PrintStyleKindEnum.Past_Due)
                    {
                        b = PeopleDuePastCreate(ItemList,DueReportEnum.Past_Due);
                    }
                    else
                    {
                        // Any style other than the two due kinds falls through to the plain people
                        // list, which reads People_Data instead of fit test records.
                        b = PeopleCreate(ItemList);
                    }
                    break;

                case 1:     //RESPIRATOR Database
                    // The respirator and protocol lists ignore both PrintStyleKind and GroupFlg.
                    // ItemList alone decides which records they print and in what order.
                    b = RespiratorCreate(ItemList);
                    break;

                case 2:     //PROTOCOL Database
                    b = ProtocolCreate(ItemList);
                    break;

                case 3:     //FIT TEST Database
                    if (Msr.PrintStyleKind == PrintStyleKindEnum.Test_Report)
                    {                        
                        b = Fit_TestCreate_TestReport(ItemList,GroupFlg );
                    }
                    else
                    {                        
                        b = Fit_TestCreate_TestCard(ItemList, GroupFlg);
                    }
                    break;

                case 4:     //DAILY CHECKS
                    // Daily checks read Msr.DbClone.Daily_Data, again driven only by ItemList.
                    b = Daily_CheckCreate(ItemList);
                    break;

            }

            // Every builder called above returns true, so false comes back only for a TabNo
            // outside 0 to 4.
            return b;
        }

        //------------------------------------------
        //PeopleReport
        //------------------------------------------
        private static bool PeopleCreate(List<int> ItemList)
        {
            //初期化
            PrtList.Clear();
            
            // Twenty-four rows per page. PeopleCreateData ends a page when LineCnt reaches this
            // value.
            PrtPageLineVol = 24;
            PrtItemVol = ItemList.Count;
            // Resetting the shared index starts the report at ItemList[0]. PeopleCreateData then
            // advances it one row at a time across all pages.
            PrtItemCnt = 0;

                bool b = true;
                // Each pass adds one page to PrtList, its rows first and then its headings and
                // title. The loop ends when the data call has printed the final item. For example,
                // 30 items give one block of 24 rows with its title block, followed by a block of
                // 6 rows with its title block. ItemList must hold at least one index, because the
                // data call reads ItemList[PrtItemCnt] before checking the count.
                do
                {
                    b = PeopleCreateData(ItemList);    //データの作成

                    PeopleCreateTitle(b);              //タイトルの作成

                } while (!b);

            return true;
        }

        /// <summary>
        /// Appends one page's heading row at Y 57 (8 point, bold, underlined) over the four data
        /// columns, then the current date at (40, 37) and the report title at (95, 42) in 12 point.
        /// The title is added last. Within a page it is the only entry with AfterNewPage and
        /// AfterFooterLine set, so it always follows the rows that PeopleCreateData added just
        /// before.
        /// </summary>
        private static void PeopleCreateTitle(bool JobExitFlag)
        {
            //設定関数の初期化
            PrintStruct printstruct = new PrintStruct();


            //地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = 0;
            printstruct.PosY = 57;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = true;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            PrintStruct Tmp1 = new PrintStruct();
            // Each heading starts from the template through Msr.ObjectCopy, which gives it Y 57, 8
            // point, bold and underline, and then sets only its own text and X.
            Tmp1 = Msr.ObjectCopy(printstruct);
            Tmp1.PrintStr = Properties.Resources.PrintPmp_LAST_NAME;
            // The heading X values 30, 70, 115 and 160 are the same ones PeopleCreateData uses for
            // last name, first name, ID number and company, so each heading sits over its values.
            Tmp1.PosX = 30;
            PrtList.Add(Tmp1);

            PrintStruct Tmp2 = new PrintStruct();
            Tmp2 = Msr.ObjectCopy(printstruct);
            Tmp2.PrintStr = Properties.Resources.PrintPmp_FIRST_NAME;
            Tmp2.PosX = 70;
            PrtList.Add(Tmp2);

            PrintStruct Tmp3 = new PrintStruct();
            Tmp3 = Msr.ObjectCopy(printstruct);
            Tmp3.PrintStr = Properties.Resources.PrintPmp_ID_NUMBER;
            Tmp3.PosX = 115;
            PrtList.Add(Tmp3);

            PrintStruct Tmp4 = new PrintStruct();
            Tmp4 = Msr.ObjectCopy(printstruct);
            Tmp4.PrintStr = Properties.Resources.PrintPmp_COMPANY;
            Tmp4.PosX = 160;
            PrtList.Add(Tmp4);

            PrintStruct Tmp5 = new PrintStruct();
            // The date entry is built field by field instead of from the template. It uses 10
            // point bold without underline, and its text is the current time through
            // Msr.MakeDateStr.
            Tmp5.PrintStr = Msr.MakeDateStr(DateTime.Now);
            Tmp5.PosX = 40;
            Tmp5.PosY = 37;
            Tmp5.ForeColor = Color.Black;
            Tmp5.Font = Msr.SetteingFont;
            Tmp5.FontSize = 10;
            Tmp5.Underline = false;
            Tmp5.Bold = true;
            Tmp5.Diagonal = false;
            Tmp5.TextAlign = 1;            
            Tmp5.AfterNewPage = false;
            Tmp5.AfterFooterLine = false;           
            PrtList.Add(Tmp5);
            
            PrintStruct Tmp6 = new PrintStruct();
            Tmp6.PrintStr = Properties.Resources.PrintPmp_PEOPLE_REPORT;
            Tmp6.PosX = 95;
            Tmp6.PosY = 42;
            Tmp6.ForeColor = Color.Black;
            Tmp6.Font = Msr.SetteingFont;
            Tmp6.FontSize = 12;
            Tmp6.Underline = true;
            Tmp6.Bold = true;
            Tmp6.Diagonal = false;
            Tmp6.TextAlign = 1;
            Tmp6.AfterNewPage = true;
            Tmp6.AfterFooterLine = true;
            PrtList.Add(Tmp6);            
        }

        /// <summary>
        /// Adds one page of people rows, at most PrtPageLineVol, starting from
        /// ItemList[PrtItemCnt]. It returns true once the last item has been printed. If the page
        /// fills first, it returns false and leaves PrtItemCnt on the next unprinted item for the
        /// following call.
        /// </summary>
        private static bool PeopleCreateData(List<int> ItemList)
        {
            bool JobExitFlag = false;

            //設定関数の初期化
            PrintStruct printstruct = new PrintStruct();

            //地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = 0;
            printstruct.PosY = 57;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = false;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            int LineCnt = 0;

            //ループ
            do
            {
                // ItemList holds indexes into Msr.DbClone.People_Data. The index is read before
                // any count check, so each call needs at least one item left to print.
                int idx = ItemList[PrtItemCnt];

                //土台位置
                printstruct.PosY = 65 + LineCnt * 7;

                //------------------------------------------
                //項目1:LAST_NAME
                //------------------------------------------
                PrintStruct Tmp1 = new PrintStruct();
                // Row Y is 65 plus 7 per row, so row 0 sits at 65 and row 23 at 226, below the
                // headings at 57. Each cell copies the template for that row's Y and style and
                // then sets its own text and column X.
                Tmp1 = Msr.ObjectCopy(printstruct);
                Tmp1.PrintStr = Msr.DbClone.People_Data[idx].LastName;
                Tmp1.PosX = 30;
                PrtList.Add(Tmp1);

                //------------------------------------------
                //項目2:FIRST_NAME
                //------------------------------------------
                PrintStruct Tmp2 = new PrintStruct();
                Tmp2 = Msr.ObjectCopy(printstruct);
                Tmp2.PrintStr = Msr.DbClone.People_Data[idx].FirstName;
                Tmp2.PosX = 70;
                PrtList.Add(Tmp2);

                //------------------------------------------
                //項目3:ID_NUMBER
                //------------------------------------------
                PrintStruct Tmp3 = new PrintStruct();
                Tmp3 = Msr.ObjectCopy(printstruct);
                Tmp3.PrintStr = Msr.DbClone.People_Data[idx].IdNumber;
                Tmp3.PosX = 115;
                PrtList.Add(Tmp3);

                //------------------------------------------
                //項目4:COMPANY
                //------------------------------------------
                PrintStruct Tmp4 = new PrintStruct();
                Tmp4 = Msr.ObjectCopy(printstruct);
                Tmp4.PrintStr = Msr.DbClone.People_Data[idx].Company;
                Tmp4.PosX = 160;
                PrtList.Add(Tmp4);


                //処理終了チェック
                PrtItemCnt++;
                // The end check runs right after the index advances, so the last item ends the
                // report immediately and no empty page follows. For example, with 24 items the
                // 24th row sets PrtItemCnt to 24 and returns true before LineCnt could reach 24.
                if (PrtItemVol <= PrtItemCnt)
                {
                    JobExitFlag = true;
                    break;
                }

                LineCnt++;

            } while (LineCnt < PrtPageLineVol);

            return JobExitFlag;
        }

        //------------------------------------------
        //RespiratorReport
        //------------------------------------------
        private static bool RespiratorCreate(List<int> ItemList)
        {
            //初期化
            PrtList.Clear();

            // Same page loop as the people list: 24 rows a page, with PrtItemCnt carrying the
            // position from one page to the next.
            PrtPageLineVol = 24;
            PrtItemVol = ItemList.Count;
            PrtItemCnt = 0;

                bool b = true;
                // One pass per page: rows from RespiratorCreateData, then headings and title from
                // RespiratorCreateTitle, until the data call reports the last item printed.
                do
                {
                    b = RespiratorCreateData(ItemList);    //データの作成

                    RespiratorCreateTitle(b);              //タイトルの作成

                } while (!b);

            return true;
        }

        /// <summary>
        /// Appends the respirator heading row at Y 57 over columns at X 30, 59, 90, 113, 138 and
        /// 162, then the date at (40, 37) and the title at (90, 42). The title is the page's last
        /// entry and the only one with AfterNewPage and AfterFooterLine set.
        /// </summary>
        private static void RespiratorCreateTitle(bool JobExitFlag)
        {
            //設定変数の初期化
            PrintStruct printstruct = new PrintStruct();


            //下地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = 0;
            printstruct.PosY = 57;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = true;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            PrintStruct Tmp1 = new PrintStruct();
            Tmp1 = Msr.ObjectCopy(printstruct);
            Tmp1.PrintStr = Properties.Resources.PrintPmp_DESCRIPTION;
            Tmp1.PosX = 30;
            PrtList.Add(Tmp1);

            PrintStruct Tmp2 = new PrintStruct();
            Tmp2 = Msr.ObjectCopy(printstruct);
            Tmp2.PrintStr = Properties.Resources.PrintPmp_MANUFACTURER;
            Tmp2.PosX = 59;
            PrtList.Add(Tmp2);

            PrintStruct Tmp3 = new PrintStruct();
            Tmp3 = Msr.ObjectCopy(printstruct);
            Tmp3.PrintStr = Properties.Resources.PrintPmp_MODEL;
            Tmp3.PosX = 90;
            PrtList.Add(Tmp3);

            PrintStruct Tmp4 = new PrintStruct();
            Tmp4 = Msr.ObjectCopy(printstruct);
            Tmp4.PrintStr = Properties.Resources.PrintPmp_STYLE;
            Tmp4.PosX = 113;
            PrtList.Add(Tmp4);

            PrintStruct Tmp5 = new PrintStruct();
            Tmp5 = Msr.ObjectCopy(printstruct);
            Tmp5.PrintStr = Properties.Resources.PrintPmp_PASSLEVEL;
            Tmp5.PosX = 138;
            PrtList.Add(Tmp5);

            PrintStruct Tmp6 = new PrintStruct();
            Tmp6 = Msr.ObjectCopy(printstruct);
            Tmp6.PrintStr = Properties.Resources.PrintPmp_EFF99;
            Tmp6.PosX = 162;
            PrtList.Add(Tmp6);

            //----------------------------------
            //日付の作成
            //----------------------------------
            PrintStruct Tmp7 = new PrintStruct();
            Tmp7.PrintStr = Msr.MakeDateStr(DateTime.Now);
            Tmp7.PosX = 40;
            Tmp7.PosY = 37;
            Tmp7.ForeColor = Color.Black;
            Tmp7.Font = Msr.SetteingFont;
            Tmp7.FontSize = 10;
            Tmp7.Underline = false;
            Tmp7.Bold = true;
            Tmp7.Diagonal = false;
            Tmp7.TextAlign = 1;            
            Tmp7.AfterNewPage = false;
            Tmp7.AfterFooterLine = false;           
            PrtList.Add(Tmp7);

            //----------------------------------
            //タイトルの作成
            //----------------------------------
            PrintStruct Tmp8 = new PrintStruct();
            Tmp8.PrintStr = Properties.Resources.PrintPmp_RESPIRATOR_REPORT;
            Tmp8.PosX = 90;
            Tmp8.PosY = 42;
            Tmp8.ForeColor = Color.Black;
            Tmp8.Font = Msr.SetteingFont;
            Tmp8.FontSize = 12;
            Tmp8.Underline = true;
            Tmp8.Bold = true;
            Tmp8.Diagonal = false;
            Tmp8.TextAlign = 1;
            Tmp8.AfterNewPage = true;
            Tmp8.AfterFooterLine = true;
            PrtList.Add(Tmp8);
        }

        /// <summary>
        /// Adds one page of respirator rows from Msr.DbClone.Respirator_Data, with the same paging
        /// and return value as PeopleCreateData. Partway through each row it changes the template's
        /// FontSize and TextAlign and later sets them back. Cells therefore inherit whatever the
        /// template holds at the moment they are copied, and the order of the cells matters.
        /// </summary>
        private static bool RespiratorCreateData(List<int> ItemList)
        {
            bool JobExitFlag = false;

            //設定関数の初期化
            PrintStruct printstruct = new PrintStruct();


            //下地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = 0;
            printstruct.PosY = 0;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = false;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;
            

            int LineCnt = 0;

            //ループ
            do
            {
                //-------------------------------------
                //15文字を超える場合は改行する
                //-------------------------------------
                int idx = ItemList[PrtItemCnt];

                //下地の設定
                printstruct.PosY = 65 + LineCnt * 7;
                // Puts alignment back to 1, because the pass level cell of the previous row left
                // the template at TextAlign 0.
                printstruct.TextAlign = 1;

                // A description longer than 15 characters is split into two entries, drawn 1 above
                // and 2 below the row's Y. For example, a 20 character description on row 0 puts
                // characters 0 to 14 at Y 64 and the last 5 at Y 67. Exactly 15 characters still
                // prints on one line because the test is strictly greater. A null or empty
                // description adds no entry at all.
                String Description = Msr.DbClone.Respirator_Data[idx].Description;
                int PosChar = 15;
                string Line1, Line2;

                if(!string.IsNullOrEmpty(Description))
                {
                    if(Description.Length > PosChar)
                    {
                        Line1 = Description.Substring(0, PosChar);
                        Line2 = Description.Substring(PosChar, Description.Length - PosChar);

                        PrintStruct Tmp1 = new PrintStruct();
                        Tmp1 = Msr.ObjectCopy(printstruct);
                        Tmp1.PrintStr = Line1;
                        Tmp1.PosX = 30;
                        // Both halves copy the same row template, so their offsets are relative to
                        // the row Y and not to each other.
                        Tmp1.PosY -= 1;
                        PrtList.Add(Tmp1);

                        Tmp1 = new PrintStruct();
                        Tmp1 = Msr.ObjectCopy(printstruct);
                        Tmp1.PrintStr = Line2;
                        Tmp1.PosX = 30;
                        Tmp1.PosY += 2;
                        PrtList.Add(Tmp1);
                    }
                    else
                    {
                        PrintStruct Tmp1 = new PrintStruct();
                        Tmp1 = Msr.ObjectCopy(printstruct);
                        Tmp1.PrintStr = Description;
                        Tmp1.PosX = 30;
                        PrtList.Add(Tmp1);
                    }
                }
                //------------------------------------------
                //項目2:MANUFACTURER
                //------------------------------------------
                PrintStruct Tmp2 = new PrintStruct();
                Tmp2 = Msr.ObjectCopy(printstruct);
                Tmp2.PrintStr = Msr.DbClone.Respirator_Data[idx].Manufacturer;
                Tmp2.PosX = 59;
                PrtList.Add(Tmp2);

                //------------------------------------------
                //項目3:MODEL
                //------------------------------------------
                PrintStruct Tmp3 = new PrintStruct();
                Tmp3 = Msr.ObjectCopy(printstruct);
                // StrLength counts two bytes per UTF-16 unit. A Model of 18 bytes or more, which
                // is 9 characters or more, therefore takes the 5 point template with limit 25
                // instead of 8 point with limit 27. For example, a 10 character model counts 20
                // bytes and prints small.
                string wk = Msr.DbClone.Respirator_Data[idx].Model;
                Tmp3.StringLengthLimit = 27;
                //1行の文字数が18Byte以上かどうか
                if (StrLength(wk) >= 18)
                {
                    printstruct.FontSize = 5;
                    Tmp3 = Msr.ObjectCopy(printstruct);

                    if (StrLength(wk) >= 18)
                    {
                        //文字数制限
                        Tmp3.StringLengthLimit = 25;
                    }
                }
                if (string.IsNullOrEmpty(wk))
                {
                    Tmp3.PrintStr = "";
                }
                else
                {
                    Tmp3.PrintStr = wk;
                }

                Tmp3.PosX = 90;
                PrtList.Add(Tmp3);

                // Puts the template back to 8 point so that a small font chosen for a long Model
                // does not carry into MaskStyle.
                printstruct.FontSize = 8;

                //------------------------------------------
                //項目4:MASKSTYLE
                //------------------------------------------
                PrintStruct Tmp4 = new PrintStruct();
                Tmp4 = Msr.ObjectCopy(printstruct);
                // MaskStyle follows the same 18 byte rule as Model, switching to 5 point and limit
                // 25.
                string wk1 = Msr.DbClone.Respirator_Data[idx].MaskStyle;
                Tmp4.StringLengthLimit = 27;
                //1行の文字数が18Byte以上かどうか
                if (StrLength(wk1) >= 18)
                {
                    printstruct.FontSize = 5;
                    Tmp4 = Msr.ObjectCopy(printstruct);
                    if (StrLength(wk1) >= 18)
                    {
                        //文字数制限
                        Tmp4.StringLengthLimit = 25;
                    }
                }
                if (string.IsNullOrEmpty(wk1))
                {
                    Tmp4.PrintStr = "";
                }
                else
                {
                    Tmp4.PrintStr = wk1;
                }

                Tmp4.PosX = 113;
                PrtList.Add(Tmp4);

                // Restores 8 point after a long MaskStyle, before the EFF99 and pass level cells
                // are copied.
                printstruct.FontSize = 8;

                //------------------------------------------
                //項目5:EFF99
                //------------------------------------------
                PrintStruct Tmp6 = new PrintStruct();
                Tmp6 = Msr.ObjectCopy(printstruct);
                // The Class flag chooses between the True and False resource texts shown under the
                // EFF99 heading at X 162.
                if (Msr.DbClone.Respirator_Data[idx].Class == true)
                {
                    Tmp6.PrintStr = Properties.Resources.PrintPmp_True;
                }
                else
                {
                    Tmp6.PrintStr = Properties.Resources.PrintPmp_False;
                }                    
                Tmp6.PosX = 162;
                PrtList.Add(Tmp6);
                //------------------------------------------
                //項目6:PASSLEVEL
                //------------------------------------------
                printstruct.TextAlign = 0;
                // The template now carries TextAlign 0 into the next row until its start resets it.
                // The pass level heading sits at X 138, while its value is drawn from X 154.
                PrintStruct Tmp7 = new PrintStruct();
                Tmp7 = Msr.ObjectCopy(printstruct);
                // FitFactorPassLevel is printed with its default ToString and no format string.
                Tmp7.PrintStr = Msr.DbClone.Respirator_Data[idx].FitFactorPassLevel.ToString();
                Tmp7.PosX = 154;
                PrtList.Add(Tmp7);


                //処理終了チェック
                PrtItemCnt++;
                // Same end rule as the people list: the last item returns true at once, so no
                // empty page follows.
                if (PrtItemVol <= PrtItemCnt)
                {
                    JobExitFlag = true;
                    break;
                }

                LineCnt++;

            } while (LineCnt < PrtPageLineVol);

            return JobExitFlag;
        }

        //------------------------------------------
        //ProtocolReport
        //------------------------------------------
        private static bool ProtocolCreate(List<int> ItemList)
        {
            //初期化
            PrtList.Clear();

            //2の理由
            //a.A4縦長プリントに項目入力を考えた場合、1ページ内最大の要領は42となる
            //b.項目の中で各項目名と後ろにエクササイズ名が入るのは最大12行あるう変数に格納しておくため、
            //42-12から改行する余地が最大30行あることがわかるため、コレを基準に2とする
            PrtPageLineVol = 2;
            PrtItemVol = ItemList.Count;
            PrtItemCnt = 0;

            {
                bool b = true;
                // Each pass adds up to two protocols as one page and then that page's headings and
                // title.
                do
                {
                    b = ProtocolCreateData(ItemList);    //データの作成

                    ProtocolCreateTitle(b);              //タイトルの作成

                } while (!b);
            }

            return true;
        }

        /// <summary>
        /// Appends headings at Y 57 for protocol name (30), exercise name (85), mask sample time
        /// (125) and exclude (165), then the date at (40, 37) and the title at (90, 42). The title
        /// is the page's last entry and the only one with AfterNewPage set.
        /// </summary>
        private static void ProtocolCreateTitle(bool JobExitFlag)
        {
            //設定変数の初期化
            PrintStruct printstruct = new PrintStruct();


            //下地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = 0;
            printstruct.PosY = 57;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = true;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            PrintStruct Tmp1 = new PrintStruct();
            Tmp1 = Msr.ObjectCopy(printstruct);
            Tmp1.PrintStr = Properties.Resources.PrintPmp_PROTOCOL_NAME;
            Tmp1.PosX = 30;
            PrtList.Add(Tmp1);

            PrintStruct Tmp2 = new PrintStruct();
            Tmp2 = Msr.ObjectCopy(printstruct);
            Tmp2.PrintStr = Properties.Resources.PrintPmp_EXERCISE_NAME;
            Tmp2.PosX = 85;
            PrtList.Add(Tmp2);

            PrintStruct Tmp3 = new PrintStruct();
            Tmp3 = Msr.ObjectCopy(printstruct);
            Tmp3.PrintStr = Properties.Resources.PrintPmp_MASK_SAMPLE_TIME;
            Tmp3.PosX = 125;
            PrtList.Add(Tmp3);

            PrintStruct Tmp4 = new PrintStruct();
            Tmp4 = Msr.ObjectCopy(printstruct);
            Tmp4.PrintStr = Properties.Resources.PrintPmp_EXCLUDE;
            Tmp4.PosX = 165;
            PrtList.Add(Tmp4);

            //----------------------------------
            //日付の作成
            //----------------------------------
            PrintStruct Tmp5 = new PrintStruct();
            Tmp5.PrintStr = Msr.MakeDateStr(DateTime.Now);
            Tmp5.PosX = 40;
            Tmp5.PosY = 37;
            Tmp5.ForeColor = Color.Black;
            Tmp5.Font = Msr.SetteingFont;
            Tmp5.FontSize = 10;
            Tmp5.Underline = false;
            Tmp5.Bold = true;
            Tmp5.Diagonal = false;
            Tmp5.TextAlign = 1;            
            Tmp5.AfterNewPage = false;
            Tmp5.AfterFooterLine = false;            
            PrtList.Add(Tmp5);

            //----------------------------------
            //タイトルの作成
            //----------------------------------
            PrintStruct Tmp6 = new PrintStruct();
            Tmp6.PrintStr = Properties.Resources.PrintPmp_PROTOCOL_REPORT;
            Tmp6.PosX = 90;
            Tmp6.PosY = 42;
            Tmp6.ForeColor = Color.Black;
            Tmp6.Font = Msr.SetteingFont;
            Tmp6.FontSize = 12;
            Tmp6.Underline = true;
            Tmp6.Bold = true;
            Tmp6.Diagonal = false;
            Tmp6.TextAlign = 1;
            Tmp6.AfterNewPage = true;
            Tmp6.AfterFooterLine = true;
            PrtList.Add(Tmp6);
        }

        /// <summary>
        /// Loads protocol n's twelve slots into the shared lists: exercise names into
        /// ListExerciseName, exclude flags into ListExcludeChk and the MaskSample values,
        /// unchanged, into ListDurationTime. Each list is cleared first, so after the call every
        /// list holds exactly 12 entries for protocol n and nothing from an earlier record.
        /// </summary>
        private static void ListIndividualDataProtocol(int n)
        {    
            // Slot k of each list is field k + 1 of the record, so index 0 holds Exercise1,
            // Exclude1 and MaskSample1.
            ListExerciseName.Clear();
            ListExerciseName.Add(Msr.DbClone.Protocol_Data[n].Exercise1);
            ListExerciseName.Add(Msr.DbClone.Protocol_Data[n].Exercise2);
            ListExerciseName.Add(Msr.DbClone.Protocol_Data[n].Exercise3);
            ListExerciseName.Add(Msr.DbClone.Protocol_Data[n].Exercise4); 
            ListExerciseName.Add(Msr.DbClone.Protocol_Data[n].Exercise5); 
            ListExerciseName.Add(Msr.DbClone.Protocol_Data[n].Exercise6); 
            ListExerciseName.Add(Msr.DbClone.Protocol_Data[n].Exercise7); 
            ListExerciseName.Add(Msr.DbClone.Protocol_Data[n].Exercise8); 
            ListExerciseName.Add(Msr.DbClone.Protocol_Data[n].Exercise9); 
            ListExerciseName.Add(Msr.DbClone.Protocol_Data[n].Exercise10); 
            ListExerciseName.Add(Msr.DbClone.Protocol_Data[n].Exercise11); 
            ListExerciseName.Add(Msr.DbClone.Protocol_Data[n].Exercise12);

            ListExcludeChk.Clear();
            ListExcludeChk.Add(Msr.DbClone.Protocol_Data[n].Exclude1);
            ListExcludeChk.Add(Msr.DbClone.Protocol_Data[n].Exclude2);
            ListExcludeChk.Add(Msr.DbClone.Protocol_Data[n].Exclude3);
            ListExcludeChk.Add(Msr.DbClone.Protocol_Data[n].Exclude4);
            ListExcludeChk.Add(Msr.DbClone.Protocol_Data[n].Exclude5);
            ListExcludeChk.Add(Msr.DbClone.Protocol_Data[n].Exclude6);
            ListExcludeChk.Add(Msr.DbClone.Protocol_Data[n].Exclude7);
            ListExcludeChk.Add(Msr.DbClone.Protocol_Data[n].Exclude8);
            ListExcludeChk.Add(Msr.DbClone.Protocol_Data[n].Exclude9);
            ListExcludeChk.Add(Msr.DbClone.Protocol_Data[n].Exclude10);
            ListExcludeChk.Add(Msr.DbClone.Protocol_Data[n].Exclude11);
            ListExcludeChk.Add(Msr.DbClone.Protocol_Data[n].Exclude12);

            ListDurationTime.Clear();
            ListDurationTime.Add(Msr.DbClone.Protocol_Data[n].MaskSample1 );
            ListDurationTime.Add(Msr.DbClone.Protocol_Data[n].MaskSample2 );
            ListDurationTime.Add(Msr.DbClone.Protocol_Data[n].MaskSample3 );
            ListDurationTime.Add(Msr.DbClone.Protocol_Data[n].MaskSample4 ); 
            ListDurationTime.Add(Msr.DbClone.Protocol_Data[n].MaskSample5 ); 
            ListDurationTime.Add(Msr.DbClone.Protocol_Data[n].MaskSample6 ); 
            ListDurationTime.Add(Msr.DbClone.Protocol_Data[n].MaskSample7 ); 
            ListDurationTime.Add(Msr.DbClone.Protocol_Data[n].MaskSample8 ); 
            ListDurationTime.Add(Msr.DbClone.Protocol_Data[n].MaskSample9 ); 
            ListDurationTime.Add(Msr.DbClone.Protocol_Data[n].MaskSample10); 
            ListDurationTime.Add(Msr.DbClone.Protocol_Data[n].MaskSample11); 
            ListDurationTime.Add(Msr.DbClone.Protocol_Data[n].MaskSample12);
        }
        /// <summary>
        /// Adds one page holding up to PrtPageLineVol protocols. Each protocol takes one row per
        /// exercise plus one blank row after it. The method returns true after the last protocol
        /// and false when the page has taken its two protocols with items still left.
        /// </summary>
        private static bool ProtocolCreateData(List<int> ItemList)
        {
            bool JobExitFlag = false;

            //設定関数の初期化
            PrintStruct printstruct = new PrintStruct();


            //下地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = 0;
            printstruct.PosY = 57;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = false;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            //wk
            int i=0;
            // i counts protocols placed on this page and ends the page loop. LineCnt counts rows
            // and only sets Y.
            int LineCnt = 0;

            //ループ
            do
            {
                // ItemList indexes Msr.DbClone.Protocol_Data. The index is read before any count
                // check, so a call needs an item left.
                int idx = ItemList[PrtItemCnt];

                //下地の設定
                printstruct.PosY = 65 + LineCnt * 7;

                //------------------------------------------
                //項目1:PROTOCOL NAME
                //------------------------------------------
                PrintStruct Tmp1 = new PrintStruct();
                // The protocol name shares its Y with the first exercise, because LineCnt does not
                // advance between them.
                Tmp1 = Msr.ObjectCopy(printstruct);
                Tmp1.PrintStr = Msr.DbClone.Protocol_Data[idx].ProtocolName;
                Tmp1.PosX = 30;
                PrtList.Add(Tmp1);

                // Refills the shared lists for this protocol just before the exercise loop reads
                // them by slot.
                ListIndividualDataProtocol(idx);

                // Exercises print until the first empty name, and later slots are skipped even if
                // they are filled. For example, a protocol with three exercises starting at
                // LineCnt 0 puts them at Y 65, 72 and 79. After the blank row the next protocol
                // starts at Y 93.
                for (int cnt = 0; cnt < 12; cnt++)
                {
                    printstruct.PosY = 65 + LineCnt * 7;
                    String str = ListExerciseName[cnt];
                    if (string.IsNullOrEmpty(str))
                    {
                        break;
                    }

                    PrintStruct printstruct1 = new PrintStruct();
                    printstruct1 = Msr.ObjectCopy(printstruct);
                    printstruct1.PrintStr = str;
                    printstruct1.PosX = 85;
                    PrtList.Add(printstruct1);

                    PrintStruct printstruct2 = new PrintStruct();
                    printstruct2 = Msr.ObjectCopy(printstruct);
                    // The mask sample time is drawn at X 145 with TextAlign 0, to the right of its
                    // heading at 125.
                    printstruct2.PrintStr = ListDurationTime[cnt].ToString();
                    printstruct2.PosX = 145;  
                    printstruct2.TextAlign = 0;
                    PrtList.Add(printstruct2);

                    PrintStruct printstruct3 = new PrintStruct();
                    printstruct3 = Msr.ObjectCopy(printstruct);
                    // The marker at X 165 is added only for excluded exercises. Other rows leave
                    // the exclude column empty.
                    printstruct3.PrintStr = "     *";
                    printstruct3.PosX = 165;
                    if (ListExcludeChk[cnt])
                    {
                        PrtList.Add(printstruct3);
                    }

                    LineCnt++;
                }

                // This is the blank row that separates protocols. With 12 exercises in each, two
                // protocols take 26 rows and the last one is drawn at Y 65 + 24 × 7 = 233.
                LineCnt++;

                //処理終了チェック
                PrtItemCnt++;
                // The end check follows the index advance, as in the people list, so the last
                // protocol returns true straight away.
                if (PrtItemVol <= PrtItemCnt)
                {
                    JobExitFlag = true;
                    break;
                }

                i++;

            } while (i < PrtPageLineVol);

            return JobExitFlag;
        }

        //------------------------------------------
        //Daily ChecksReport
        //------------------------------------------
        public static bool Daily_CheckCreate(List<int> ItemList)
        {
            //初期化
            PrtList.Clear();

            // Twenty-four rows a page with the same page loop as the people list. The data call
            // returns true only when it finds no item left at the start of a row.
            PrtPageLineVol = 24;
            PrtItemVol = ItemList.Count;
            PrtItemCnt = 0;

                bool b = true;
                do
                {
                    b = Daily_CheckCreateData(ItemList);    //データの作成

                    Daily_CheckCreateTitle(b);              //タイトルの作成

                } while (!b);

            return true;
        }

        /// <summary>
        /// Appends headings at Y 57 for serial number (30), date (58), particle (85), zero (113)
        /// and maximum fit factor (138), then the date at (40, 37) and the title at (88, 42). The
        /// title is the page's last entry.
        /// </summary>
        private static void Daily_CheckCreateTitle(bool JobExitFlag)
        {
            //設定変数の初期化
            PrintStruct printstruct = new PrintStruct();


            //下地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = 0;
            printstruct.PosY = 57;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = true;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            PrintStruct Tmp1 = new PrintStruct();
            Tmp1 = Msr.ObjectCopy(printstruct);
            Tmp1.PrintStr = Properties.Resources.PrintPmp_SERIAL_NUMBER;
            Tmp1.PosX = 30;
            PrtList.Add(Tmp1);

            PrintStruct Tmp2 = new PrintStruct();
            Tmp2 = Msr.ObjectCopy(printstruct);
            Tmp2.PrintStr = Properties.Resources.PrintPmp_DATE;
            Tmp2.PosX = 58;
            PrtList.Add(Tmp2);

            PrintStruct Tmp3 = new PrintStruct();
            Tmp3 = Msr.ObjectCopy(printstruct);
            Tmp3.PrintStr = Properties.Resources.PrintPmp_PARTICLE;
            Tmp3.PosX = 85;
            PrtList.Add(Tmp3);

            PrintStruct Tmp4 = new PrintStruct();
            Tmp4 = Msr.ObjectCopy(printstruct);
            Tmp4.PrintStr = Properties.Resources.PrintPmp_ZERO;
            Tmp4.PosX = 113;
            PrtList.Add(Tmp4);

            PrintStruct Tmp5 = new PrintStruct();
            Tmp5 = Msr.ObjectCopy(printstruct);
            Tmp5.PrintStr = Properties.Resources.PrintPmp_MAX_FF;
            Tmp5.PosX = 138;
            PrtList.Add(Tmp5);


            //----------------------------------
            //日付の作成
            //----------------------------------
            PrintStruct Tmp6 = new PrintStruct();
            Tmp6.PrintStr = Msr.MakeDateStr(DateTime.Now);
            Tmp6.PosX = 40;
            Tmp6.PosY = 37;
            Tmp6.ForeColor = Color.Black;
            Tmp6.Font = Msr.SetteingFont;
            Tmp6.FontSize = 10;
            Tmp6.Underline = false;
            Tmp6.Bold = true;
            Tmp6.Diagonal = false;
            Tmp6.TextAlign = 1;            
            Tmp6.AfterNewPage = false;
            Tmp6.AfterFooterLine = false;                 
            PrtList.Add(Tmp6);

            //----------------------------------
            //タイトルの作成
            //----------------------------------
            PrintStruct Tmp7 = new PrintStruct();
            Tmp7.PrintStr = Properties.Resources.PrintPmp_DAILY_CHECKS_REPORT;
            Tmp7.PosX = 88;
            Tmp7.PosY = 42;
            Tmp7.ForeColor = Color.Black;
            Tmp7.Font = Msr.SetteingFont;
            Tmp7.FontSize = 12;
            Tmp7.Underline = true;
            Tmp7.Bold = true;
            Tmp7.Diagonal = false;
            Tmp7.TextAlign = 1;
            Tmp7.AfterNewPage = true;
            Tmp7.AfterFooterLine = true;
            PrtList.Add(Tmp7);
        }

        /// <summary>
        /// Adds one page of daily check rows from Msr.DbClone.Daily_Data. Unlike PeopleCreateData,
        /// it checks for a remaining item before each row and reports the end only when a row finds
        /// nothing left. An empty ItemList therefore gives no rows and returns true on the first
        /// pass.
        /// </summary>
        private static bool Daily_CheckCreateData(List<int> ItemList)
        {
            bool JobExitFlag = false;

            //設定関数の初期化
            PrintStruct printstruct = new PrintStruct();


            //下地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = 0;
            printstruct.PosY = 57;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = false;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            int LineCnt = 0;

            //ループ
            do
            {
                // The remaining-item test comes before any read of ItemList, so both an empty list
                // and a fully printed one return true without adding rows.
                if (PrtItemCnt < PrtItemVol)
                {
                    int idx = ItemList[PrtItemCnt];

                    //下地の設定
                    printstruct.PosY = 65 + LineCnt * 7;
                    // Resets TextAlign to 1, because the number cells of the previous row left the
                    // template at 0.
                    printstruct.TextAlign = 1;

                    //------------------------------------------
                    //項目1:SERIAL NUMBER
                    //------------------------------------------
                    PrintStruct Tmp1 = new PrintStruct();
                    Tmp1 = Msr.ObjectCopy(printstruct);
                    Tmp1.PrintStr = Msr.DbClone.Daily_Data[idx].SerialNumber;
                    Tmp1.PosX = 30;
                    PrtList.Add(Tmp1);

                    //------------------------------------------
                    //項目2:DATE
                    //------------------------------------------
                    PrintStruct Tmp2 = new PrintStruct();
                    Tmp2 = Msr.ObjectCopy(printstruct);

                    // The stored Date string passes through Msr.MakeDateStrFromStr before
                    // printing.
                    Tmp2.PrintStr = Msr.MakeDateStrFromStr(Msr.DbClone.Daily_Data[idx].Date);
                    Tmp2.PosX = 58;
                    PrtList.Add(Tmp2);
                    
                    //------------------------------------------
                    //項目3:PARTICLE
                    //------------------------------------------
                    printstruct.TextAlign = 0;
                    // From here to the end of the row the template carries TextAlign 0, which the
                    // particle, zero and maximum fit factor cells all inherit.
                    PrintStruct Tmp3 = new PrintStruct();
                    Tmp3 = Msr.ObjectCopy(printstruct);

                    // Particle is printed with F0, a whole number rounded from the stored value,
                    // at X 98 to the right of its heading at 85.
                    Tmp3.PrintStr = Msr.DbClone.Daily_Data[idx].Particle.ToString("F0");
                    Tmp3.PosX = 98;
                    PrtList.Add(Tmp3);

                    //------------------------------------------
                    //項目4:ZERO
                    //------------------------------------------
                    PrintStruct Tmp4 = new PrintStruct();
                    Tmp4 = Msr.ObjectCopy(printstruct);
                    // Both branches print Zero with F0, and only the X differs: 121 below 1, 123
                    // otherwise. The test uses the unrounded value, so 0.4 prints 0 at 121, 0.6
                    // prints 1 at 121 and 5 prints 5 at 123.
                    if (Msr.DbClone.Daily_Data[idx].Zero < 1)
                    {
                        Tmp4.PrintStr = Msr.DbClone.Daily_Data[idx].Zero.ToString("F0");
                        Tmp4.PosX = 121;
                    }
                    else
                    {
                        Tmp4.PrintStr = Msr.DbClone.Daily_Data[idx].Zero.ToString("F0");
                        Tmp4.PosX = 123;
                    }					
					
                    PrtList.Add(Tmp4);

                    //------------------------------------------
                    //項目5:MAX FF
                    //------------------------------------------
                    PrintStruct Tmp5 = new PrintStruct();
                    Tmp5 = Msr.ObjectCopy(printstruct);
                    // Values below 1 go through FitFactors.DetailedFormat at X 148, and all others
                    // through FitFactors.SimpleFormat at 156. Both calls get the record's
                    // N95Compliant flag and false.
                    if (Msr.DbClone.Daily_Data[idx].MaximumFitFactor < 1)
                    {
                        Tmp5.PrintStr = FitFactors.DetailedFormat(Msr.DbClone.Daily_Data[idx].MaximumFitFactor, Msr.DbClone.Daily_Data[idx].N95Compliant, false);
                        Tmp5.PosX = 148;
                    }
                    else
                    {
                        Tmp5.PrintStr = FitFactors.SimpleFormat(Msr.DbClone.Daily_Data[idx].MaximumFitFactor, Msr.DbClone.Daily_Data[idx].N95Compliant, false);
                        Tmp5.PosX = 156;
                    }
                    PrtList.Add(Tmp5);


                    //処理終了チェック
                    PrtItemCnt++;


                    // The counters advance only after a complete row. The end of the list is
                    // detected on the next pass of the loop, not here.
                    LineCnt++;
                 }
                 else
                 {
                     JobExitFlag = true;
                     break;
                 }

            } while (LineCnt < PrtPageLineVol);

            return JobExitFlag;
        }

        //------------------------------------------
        //FITTEST TEST Report
        //------------------------------------------
        public static bool Fit_TestCreate_TestReport(List<int> ItemList, bool GroupFlg)
        {
            //初期化
            PrtList.Clear();
            
            // ItemList holds indexes into Msr.DbClone.FitTest_Data. One report page is built for
            // each index, in list order.
            PrtItemVol = ItemList.Count;
            PrtItemCnt = 0;
            
            // Each pass builds one full page: the header labels, the record's field values, the
            // exercise table with its signature block, then a card at (66, 220). The card's final
            // entry is the only one on the page with AfterNewPage set, so it is what ends each
            // record's page.
            for(PrtItemCnt=0;PrtItemCnt<PrtItemVol;PrtItemCnt++)
            {
                //タイトルの作成
                Fit_TestCreateTitle(ItemList[PrtItemCnt]);

                //データの作成
                Fit_TestCreateData1(ItemList[PrtItemCnt]);
                // Fit_TestCreateData2 refills the shared exercise lists for this record itself, so
                // it does not depend on anything Fit_TestCreateData1 does.
                Fit_TestCreateData2(ItemList[PrtItemCnt]);

                //TEST REPORTの場合はフルの1ページに横に1枚付けとなるためこれで呼ぶ
                Fit_TestCreateCard(ItemList[PrtItemCnt], 66, 220);
            }

            return true;
        }

        /// <summary>
        /// Appends the fixed text of one report page. The title and print time sit at X 105 with
        /// TextAlign 2. Labels for the record fields follow, with a left column at X 70 from Y 48
        /// to 102 and a right column at X 137. The exercise table headings sit at Y 112. The label
        /// Y values match those Fit_TestCreateData1 uses for each value.
        /// </summary>
        private static void Fit_TestCreateTitle(int PrtItemNo)
        {
            //設定関数の初期化
            PrintStruct printstruct = new PrintStruct();


            //下地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = 0;
            printstruct.PosY = 57;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = false;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            PrintStruct Tmp9 = new PrintStruct();
            Tmp9.PrintStr = Properties.Resources.PrintPmp_FIT_TEST_REPORT;
            Tmp9.PosX = 105;
            Tmp9.PosY = 37;
            Tmp9.ForeColor = Color.Black;
            Tmp9.Font = Msr.SetteingFont;
            Tmp9.FontSize = 12;
            Tmp9.Underline = true;
            Tmp9.Bold = true;
            Tmp9.Diagonal = false;
            Tmp9.TextAlign = 2;
            Tmp9.AfterNewPage = false;
            Tmp9.AfterFooterLine = false;
            PrtList.Add(Tmp9);

            PrintStruct Tmp10 = new PrintStruct();
            // The current time is formatted as yyyy-MM-dd HH:mm:ss and then passed through
            // Msr.MakeDateStrFromStr, the same call applied to stored test dates.
            String strdate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            Tmp10.PrintStr = Msr.MakeDateStrFromStr(strdate);
            Tmp10.PosX = 105;
            Tmp10.PosY = 42;
            Tmp10.ForeColor = Color.Black;
            Tmp10.Font = Msr.SetteingFont;
            Tmp10.FontSize = 10;
            Tmp10.Underline = false;
            Tmp10.Bold = true;
            Tmp10.Diagonal = false;
            Tmp10.TextAlign = 2;
            Tmp10.AfterNewPage = false;
            Tmp10.AfterFooterLine = false;
            PrtList.Add(Tmp10);

            // The template is reset for the label column: X 70, TextAlign 0, no underline. Each
            // label below sets only its text and Y.
            printstruct.PrintStr = "";
            printstruct.PosX = 70;
            printstruct.PosY = 0;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = false;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 0;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            PrintStruct Tmp11 = new PrintStruct();
            Tmp11 = Msr.ObjectCopy(printstruct);
            Tmp11.PrintStr = Properties.Resources.PrintPmp_ID_NUMBER;
            Tmp11.PosY = 48;
            PrtList.Add(Tmp11);

            PrintStruct Tmp12 = new PrintStruct();
            Tmp12 = Msr.ObjectCopy(printstruct);
            Tmp12.PrintStr = Properties.Resources.PrintPmp_LAST_NAME;
            Tmp12.PosY = 52;
            PrtList.Add(Tmp12);

            PrintStruct Tmp13 = new PrintStruct();
            Tmp13 = Msr.ObjectCopy(printstruct);
            Tmp13.PrintStr = Properties.Resources.PrintPmp_FIRST_NAME;
            Tmp13.PosY = 56;
            PrtList.Add(Tmp13);

            PrintStruct Tmp14 = new PrintStruct();
            Tmp14 = Msr.ObjectCopy(printstruct);
            Tmp14.PrintStr = Properties.Resources.PrintPmp_COMPANY;
            Tmp14.PosY = 60;
            PrtList.Add(Tmp14);

            PrintStruct Tmp15 = new PrintStruct();
            Tmp15 = Msr.ObjectCopy(printstruct);
            Tmp15.PrintStr = Properties.Resources.PrintPmp_TEST_DATE;
            Tmp15.PosY = 71;
            PrtList.Add(Tmp15);

            PrintStruct Tmp16 = new PrintStruct();
            Tmp16 = Msr.ObjectCopy(printstruct);
            Tmp16.PrintStr = Properties.Resources.PrintPmp_DUE_DATE;
            Tmp16.PosY = 75;
            PrtList.Add(Tmp16);

            PrintStruct Tmp17 = new PrintStruct();
            Tmp17 = Msr.ObjectCopy(printstruct);
            Tmp17.PrintStr = Properties.Resources.PrintPmp_RESPIRATOR;
            Tmp17.PosY = 82;
            PrtList.Add(Tmp17);

            PrintStruct Tmp18 = new PrintStruct();
            Tmp18 = Msr.ObjectCopy(printstruct);
            Tmp18.PrintStr = Properties.Resources.PrintPmp_MANUFACTURER;
            Tmp18.PosY = 90;
            PrtList.Add(Tmp18);

            PrintStruct Tmp19 = new PrintStruct();
            Tmp19 = Msr.ObjectCopy(printstruct);
            Tmp19.PrintStr = Properties.Resources.PrintPmp_MODEL;
            Tmp19.PosY = 94;
            PrtList.Add(Tmp19);

            PrintStruct Tmp20 = new PrintStruct();
            Tmp20 = Msr.ObjectCopy(printstruct);
            Tmp20.PrintStr = Properties.Resources.PrintPmp_MASK_STYLE;
            Tmp20.PosY = 98;
            PrtList.Add(Tmp20);

            PrintStruct Tmp21 = new PrintStruct();
            Tmp21 = Msr.ObjectCopy(printstruct);
            Tmp21.PrintStr = Properties.Resources.PrintPmp_MASK_SIZE;
            Tmp21.PosY = 102;
            PrtList.Add(Tmp21);

            // Labels from here go in the right column at X 137, level with the test date, protocol
            // and pass level values.
            printstruct.PosX = 137;

            PrintStruct Tmp22 = new PrintStruct();
            Tmp22 = Msr.ObjectCopy(printstruct);
            Tmp22.PrintStr = Properties.Resources.PrintPmp_PORTACOUNT_S_N;
            Tmp22.PosY = 71;
            PrtList.Add(Tmp22);

            PrintStruct Tmp23 = new PrintStruct();
            Tmp23 = Msr.ObjectCopy(printstruct);
            Tmp23.PrintStr = Properties.Resources.PrintPmp_PROTOCOL;
            Tmp23.PosY = 86;
            PrtList.Add(Tmp23);

            PrintStruct Tmp24 = new PrintStruct();
            Tmp24 = Msr.ObjectCopy(printstruct);
            Tmp24.PrintStr = Properties.Resources.PrintPmp_PASS_LEVEL;
            Tmp24.PosY = 90;
            PrtList.Add(Tmp24);

            // Table headings sit at Y 112, underlined with TextAlign 1. Their X values 35, 86, 125
            // and 165 sit over the row values Fit_TestCreateData2 draws at 35, 100, 140 and 168.
            printstruct.TextAlign = 1;
            printstruct.PosY = 112;
            printstruct.Underline = true;

            PrintStruct Tmp25 = new PrintStruct();
            Tmp25 = Msr.ObjectCopy(printstruct);
            Tmp25.PrintStr = Properties.Resources.PrintPmp_EXERCISE;
            Tmp25.PosX = 35;
            PrtList.Add(Tmp25);

            PrintStruct Tmp26 = new PrintStruct();
            Tmp26 = Msr.ObjectCopy(printstruct);
            Tmp26.PrintStr = Properties.Resources.PrintPmp_DURATION_sec;
            Tmp26.PosX = 86;
            PrtList.Add(Tmp26);

            PrintStruct Tmp27 = new PrintStruct();
            Tmp27 = Msr.ObjectCopy(printstruct);
            Tmp27.PrintStr = Properties.Resources.PrintPmp_FIT_FACTOR;
            Tmp27.PosX = 125;
            PrtList.Add(Tmp27);

            PrintStruct Tmp28 = new PrintStruct();
            Tmp28 = Msr.ObjectCopy(printstruct);
            Tmp28.PrintStr = Properties.Resources.PrintPmp_PASS;
            Tmp28.PosX = 165;
            PrtList.Add(Tmp28);
        }

        /// <summary>
        /// Appends the record's field values beside the labels from Fit_TestCreateTitle, in 8 point
        /// without bold, at X 73 for the left column and X 141 for the right, on the same Y as each
        /// label. It returns true in every case.
        /// </summary>
        private static bool Fit_TestCreateData1(int PrtItemNo)
        {
            //設定関数の初期化
            PrintStruct printstruct = new PrintStruct();


            //下地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = 73;
            printstruct.PosY = 0;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = false;
            printstruct.Bold = false;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;
            // Limit 40 applies to every value that does not set its own, such as the two dates,
            // the serial number and the pass level. The description gets 100 and the protocol name
            // 50.
            printstruct.StringLengthLimit  = 40;

            //----------------------------------
            //項目48:ID NUMBER
            //----------------------------------
            PrintStruct Tmp1 = new PrintStruct();
            Tmp1 = Msr.ObjectCopy(printstruct);
            // PrtItemNo indexes Msr.DbClone.FitTest_Data, and every value in this method comes
            // from that one record.
            Tmp1.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].IdNumber;
            Tmp1.PosY = 48;
            Tmp1.StringLengthLimit = 40;
            PrtList.Add(Tmp1);

            //----------------------------------
            //項目51:LAST NAME
            //----------------------------------
            PrintStruct Tmp2 = new PrintStruct();
            Tmp2 = Msr.ObjectCopy(printstruct);
            Tmp2.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].LastName;
            Tmp2.PosY = 52;
            Tmp2.StringLengthLimit = 40;
            PrtList.Add(Tmp2);

            //----------------------------------
            //項目52:FIRST NAME
            //----------------------------------
            PrintStruct Tmp3 = new PrintStruct();
            Tmp3 = Msr.ObjectCopy(printstruct);
            Tmp3.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].FirstName;
            Tmp3.PosY = 56;
            Tmp3.StringLengthLimit = 40;
            PrtList.Add(Tmp3);

            //----------------------------------
            //項目54:COMPANY
            //----------------------------------
            PrintStruct Tmp4 = new PrintStruct();
            Tmp4 = Msr.ObjectCopy(printstruct);
            Tmp4.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].Company;
            Tmp4.PosY = 60;
            Tmp4.StringLengthLimit = 40;
            PrtList.Add(Tmp4);

            //----------------------------------
            //項目56:DATE
            //----------------------------------
            PrintStruct Tmp5 = new PrintStruct();
            Tmp5 = Msr.ObjectCopy(printstruct);

            // The test date passes through Msr.MakeDateStrFromStr, then the stored TestTime string
            // is appended unchanged after a space.
            Tmp5.PrintStr = Msr.MakeDateStrFromStr(Msr.DbClone.FitTest_Data[PrtItemNo].TestDate) + " " + Msr.DbClone.FitTest_Data[PrtItemNo].TestTime;
            Tmp5.PosY = 71;
            PrtList.Add(Tmp5);

            //----------------------------------
            //項目57:DUE DATE
            //----------------------------------
            PrintStruct Tmp6 = new PrintStruct();
            Tmp6 = Msr.ObjectCopy(printstruct);

            Tmp6.PrintStr = Msr.MakeDateStrFromStr(Msr.DbClone.FitTest_Data[PrtItemNo].DueDate);
            Tmp6.PosY = 75;
            PrtList.Add(Tmp6);

            //----------------------------------
            //項目63:RESPIRATOR:DESCRIPTION
            //----------------------------------
            PrintStruct Tmp7 = new PrintStruct();
            Tmp7 = Msr.ObjectCopy(printstruct);
            Tmp7.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].Description;
            Tmp7.PosY = 82;
            // The description is the only value allowed 100. The other left column values stop at
            // 40.
            Tmp7.StringLengthLimit = 100;
            PrtList.Add(Tmp7);

            //----------------------------------
            //項目63:RESPIRATOR:MANUFACTURER
            //----------------------------------
            PrintStruct Tmp8 = new PrintStruct();
            Tmp8 = Msr.ObjectCopy(printstruct);
            Tmp8.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].Manufacturer;
            Tmp8.PosY = 90;
            Tmp8.StringLengthLimit = 40;
            PrtList.Add(Tmp8);

            //----------------------------------
            //項目1:RESPIRATOR:MODEL
            //---------------------------------- 
            PrintStruct Tmp9 = new PrintStruct();
            Tmp9 = Msr.ObjectCopy(printstruct);
            Tmp9.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].Model;                  
            Tmp9.PosY = 94;
            Tmp9.StringLengthLimit = 40;
            PrtList.Add(Tmp9);

            //----------------------------------
            //項目2:RESPIRATOR:MASK STYLE
            //---------------------------------- 
            PrintStruct Tmp10 = new PrintStruct();
            Tmp10 = Msr.ObjectCopy(printstruct);
            Tmp10.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].MaskStyle;
            Tmp10.PosY = 98;
            Tmp10.StringLengthLimit = 40;
            PrtList.Add(Tmp10);

            //----------------------------------
            //項目3:RESPIRATOR:MASK SIZE
            //---------------------------------- 
            PrintStruct Tmp11 = new PrintStruct();
            Tmp11 = Msr.ObjectCopy(printstruct);
            Tmp11.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].MaskSize;
            Tmp11.PosY = 102;
            Tmp11.StringLengthLimit = 40;
            PrtList.Add(Tmp11);

            //----------------------------------
            //項目221:SERIAL NUMBER
            //----------------------------------
            printstruct.PosX = 141;

            // Right column values go at X 141 on the rows of the labels at 137: serial number at
            // 71, protocol name at 86 and pass level at 90.
            PrintStruct Tmp12 = new PrintStruct();
            Tmp12 = Msr.ObjectCopy(printstruct);
            Tmp12.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].SerialNumber;
            Tmp12.PosY = 71;
            PrtList.Add(Tmp12);

            //----------------------------------
            //項目224:PROTOCOL NAME
            //----------------------------------
            PrintStruct Tmp13 = new PrintStruct();
            Tmp13 = Msr.ObjectCopy(printstruct);
            String ProtocolName = Msr.DbClone.FitTest_Data[PrtItemNo].ProtocolName;            
                Tmp13.StringLengthLimit = 50;
            // A null or empty protocol name is printed as an empty string. The entry is still
            // added.
            if (string.IsNullOrEmpty(ProtocolName))
            {                
                Tmp13.PrintStr = "";
            }
            else
            {
                Tmp13.PrintStr = ProtocolName;
            }
            Tmp13.PosY = 86;
            PrtList.Add(Tmp13);

            //----------------------------------
            //項目226:PASS 
            //---------------------------------- 
            PrintStruct Tmp14 = new PrintStruct();
            Tmp14 = Msr.ObjectCopy(printstruct);
            Tmp14.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].FitFactorPassLevel.ToString();            
            Tmp14.PosY = 90;
            PrtList.Add(Tmp14);


            return true;
        }

        /// <summary>
        /// Loads fit test n's twelve slots into the shared lists: exercise names, fit factors, pass
        /// flags, exclude flags and mask sample times. Each list is cleared first, so each ends
        /// with exactly 12 entries. DurationTimeCalc runs last because it reads ListExcludeChk,
        /// ListMaskSampleTime and ListExerciseName, and those must already hold record n.
        /// </summary>
        private static void ListIndividualDataFitTest(int n)
        {
            //エクササイズ・フィットファクター・パス/フェイル・除外データリストの初期化
            ListExerciseName.Clear();
            // Index k of every list is field k + 1 of the record, so slot 0 pairs Exercise1 with
            // FitFactor1, Pass1, Exclude1 and MaskSample1.
            ListExerciseName.Add(Msr.DbClone.FitTest_Data[n].Exercise1);
            ListExerciseName.Add(Msr.DbClone.FitTest_Data[n].Exercise2);
            ListExerciseName.Add(Msr.DbClone.FitTest_Data[n].Exercise3);
            ListExerciseName.Add(Msr.DbClone.FitTest_Data[n].Exercise4);
            ListExerciseName.Add(Msr.DbClone.FitTest_Data[n].Exercise5);
            ListExerciseName.Add(Msr.DbClone.FitTest_Data[n].Exercise6);
            ListExerciseName.Add(Msr.DbClone.FitTest_Data[n].Exercise7);
            ListExerciseName.Add(Msr.DbClone.FitTest_Data[n].Exercise8);
            ListExerciseName.Add(Msr.DbClone.FitTest_Data[n].Exercise9);
            ListExerciseName.Add(Msr.DbClone.FitTest_Data[n].Exercise10);
            ListExerciseName.Add(Msr.DbClone.FitTest_Data[n].Exercise11);
            ListExerciseName.Add(Msr.DbClone.FitTest_Data[n].Exercise12);
         
            ListFitFactor.Clear();
            ListFitFactor.Add(Msr.DbClone.FitTest_Data[n].FitFactor1);
            ListFitFactor.Add(Msr.DbClone.FitTest_Data[n].FitFactor2);
            ListFitFactor.Add(Msr.DbClone.FitTest_Data[n].FitFactor3);
            ListFitFactor.Add(Msr.DbClone.FitTest_Data[n].FitFactor4);
            ListFitFactor.Add(Msr.DbClone.FitTest_Data[n].FitFactor5);
            ListFitFactor.Add(Msr.DbClone.FitTest_Data[n].FitFactor6);
            ListFitFactor.Add(Msr.DbClone.FitTest_Data[n].FitFactor7);
            ListFitFactor.Add(Msr.DbClone.FitTest_Data[n].FitFactor8);
            ListFitFactor.Add(Msr.DbClone.FitTest_Data[n].FitFactor9);
            ListFitFactor.Add(Msr.DbClone.FitTest_Data[n].FitFactor10);
            ListFitFactor.Add(Msr.DbClone.FitTest_Data[n].FitFactor11);
            ListFitFactor.Add(Msr.DbClone.FitTest_Data[n].FitFactor12);


            ListPass.Clear();
            ListPass.Add(Msr.DbClone.FitTest_Data[n].Pass1);
            ListPass.Add(Msr.DbClone.FitTest_Data[n].Pass2);
            ListPass.Add(Msr.DbClone.FitTest_Data[n].Pass3);
            ListPass.Add(Msr.DbClone.FitTest_Data[n].Pass4);
            ListPass.Add(Msr.DbClone.FitTest_Data[n].Pass5);
            ListPass.Add(Msr.DbClone.FitTest_Data[n].Pass6);
            ListPass.Add(Msr.DbClone.FitTest_Data[n].Pass7);
            ListPass.Add(Msr.DbClone.FitTest_Data[n].Pass8);
            ListPass.Add(Msr.DbClone.FitTest_Data[n].Pass9);
            ListPass.Add(Msr.DbClone.FitTest_Data[n].Pass10);
            ListPass.Add(Msr.DbClone.FitTest_Data[n].Pass11);
            ListPass.Add(Msr.DbClone.FitTest_Data[n].Pass12);

            ListExcludeChk.Clear();
            ListExcludeChk.Add(Msr.DbClone.FitTest_Data[n].Exclude1);
            ListExcludeChk.Add(Msr.DbClone.FitTest_Data[n].Exclude2);
            ListExcludeChk.Add(Msr.DbClone.FitTest_Data[n].Exclude3);
            ListExcludeChk.Add(Msr.DbClone.FitTest_Data[n].Exclude4);
            ListExcludeChk.Add(Msr.DbClone.FitTest_Data[n].Exclude5);
            ListExcludeChk.Add(Msr.DbClone.FitTest_Data[n].Exclude6);
            ListExcludeChk.Add(Msr.DbClone.FitTest_Data[n].Exclude7);
            ListExcludeChk.Add(Msr.DbClone.FitTest_Data[n].Exclude8);
            ListExcludeChk.Add(Msr.DbClone.FitTest_Data[n].Exclude9);
            ListExcludeChk.Add(Msr.DbClone.FitTest_Data[n].Exclude10);
            ListExcludeChk.Add(Msr.DbClone.FitTest_Data[n].Exclude11);
            ListExcludeChk.Add(Msr.DbClone.FitTest_Data[n].Exclude12);

            ListMaskSampleTime.Clear();
            ListMaskSampleTime.Add(Msr.DbClone.FitTest_Data[n].MaskSample1);
            ListMaskSampleTime.Add(Msr.DbClone.FitTest_Data[n].MaskSample2);
            ListMaskSampleTime.Add(Msr.DbClone.FitTest_Data[n].MaskSample3);
            ListMaskSampleTime.Add(Msr.DbClone.FitTest_Data[n].MaskSample4);
            ListMaskSampleTime.Add(Msr.DbClone.FitTest_Data[n].MaskSample5);
            ListMaskSampleTime.Add(Msr.DbClone.FitTest_Data[n].MaskSample6);
            ListMaskSampleTime.Add(Msr.DbClone.FitTest_Data[n].MaskSample7);
            ListMaskSampleTime.Add(Msr.DbClone.FitTest_Data[n].MaskSample8);
            ListMaskSampleTime.Add(Msr.DbClone.FitTest_Data[n].MaskSample9);
            ListMaskSampleTime.Add(Msr.DbClone.FitTest_Data[n].MaskSample10);
            ListMaskSampleTime.Add(Msr.DbClone.FitTest_Data[n].MaskSample11);
            ListMaskSampleTime.Add(Msr.DbClone.FitTest_Data[n].MaskSample12);

            //Sticky mode
            DurationTimeCalc(n);
        }
        /// <summary>
        /// Computes each slot's printed duration from record n's timing fields into
        /// ListDurationTime, always 12 entries. A slot gets the full cycle, ambient sample +
        /// ambient purge + mask purge + mask sample, when it is not excluded and either the record
        /// is not in sticky mode or the slot is 0. Every other slot gets its mask sample alone. It
        /// also gets ambient purge and ambient sample when it is slot 11 or the next exercise name
        /// is null or empty.
        /// </summary>
        private static void DurationTimeCalc(int n)
        {
            ListDurationTime.Clear();
            // Sticky mode means Algorithm equals 1. Any other value counts as non-sticky.
            Boolean StickyMode = Msr.DbClone.FitTest_Data[n].Algorithm == 1? true:false;
            //MASK PURGE
            int dtMaskPurge = Msr.DbClone.FitTest_Data[n].MaskPurge;

            //AMBIENT SAMPLE                        
            int dtAmbientSample= Msr.DbClone.FitTest_Data[n].AmbientSample;

            //AMBIENT PURGE                        
            int dtAmbientPurge= Msr.DbClone.FitTest_Data[n].AmbientPurge;

            //デュレーションタイム計算
            //1.除外選択がなしかつSticky mode以外
            //2.除外選択がなしかつSticky modeのときで1行目
            for (int i=0;i<12;i++)
            {
                int dtt = 0;
                // The && on the right binds before ||, so the test reads: not excluded and
                // non-sticky, or not excluded, sticky and slot 0. Take AmbientSample 5,
                // AmbientPurge 4, MaskPurge 11 and every mask sample 40. Non-sticky slots print 60
                // each. In sticky mode with three exercises, slot 0 prints 60, slot 1 prints 40,
                // and slot 2, whose next name is empty, prints 40 + 4 + 5 = 49.
                if ((ListExcludeChk[i] == false && StickyMode == false) || (ListExcludeChk[i] == false && StickyMode != false) && (i == 0))
                {
                    dtt += dtAmbientSample;
                    dtt += dtAmbientPurge;
                    dtt += dtMaskPurge;
                    dtt += ListMaskSampleTime[i];
                }
                else
                {
                    dtt += ListMaskSampleTime[i];
                    // The i >= 11 test comes first, and the i < 11 guard sits before
                    // ListExerciseName[i+1], so slot 11 never reads index 12. Excluded slots land
                    // in this branch in both modes. They keep only their mask sample, plus the two
                    // ambient times when they are last.
                    if (i >= 11 || (i < 11 && (ListExerciseName[i+1] == null || ListExerciseName[i+1] == "")))
                    {
                        dtt += dtAmbientPurge;
                        dtt += dtAmbientSample;
                    }
                }
                // Slots after the last exercise are computed as well. Fit_TestCreateData2 stops at
                // the first empty name and never prints them.
                ListDurationTime.Add(dtt);
            }
        }

        /// <summary>
        /// Appends the exercise rows, the overall fit factor and pass line, two signature blocks
        /// and the note, moving one shared Y down from 112. It returns true in every case.
        /// </summary>
        private static bool Fit_TestCreateData2(int PrtItemNo)
        {
            // Must run before the loop, which reads ListExerciseName, ListDurationTime,
            // ListExcludeChk, ListFitFactor and ListPass by slot for this record.
            ListIndividualDataFitTest(PrtItemNo);

            //設定関数の初期化
            PrintStruct printstruct = new PrintStruct();

            //下地の設定
            printstruct.PrintStr = "";
            printstruct.PosY = 112;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = false;
            printstruct.Bold = false;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            //RECORDS
            for(int cnt=0;cnt<ListExerciseName.Count;cnt++)
            {
                //1行分UP
                printstruct.PosY = printstruct.PosY+4;

                //------------------------------------------
                //項目1:エクササイズ名前
                //------------------------------------------
                String strEx = ListExerciseName[cnt];
                // Y has already moved down by the time this test breaks, so a list that ends early
                // leaves one empty row. With three exercises the rows sit at 116, 120 and 124, the
                // break leaves Y at 128, and the overall line lands at 132. With all twelve the
                // last row is at 160 and the overall line at 164.
                if (string.IsNullOrEmpty(strEx))
                {
                    break;
                }
                PrintStruct Tmp1 = new PrintStruct();
                Tmp1 = Msr.ObjectCopy(printstruct);
                Tmp1.PrintStr = ListExerciseName[cnt];
                Tmp1.TextAlign = 1;
                Tmp1.PosX = 35;
                PrtList.Add(Tmp1);

                //--------------------
                //デュレーション印字
                //-------------------
                PrintStruct Tmp2 = new PrintStruct();
                Tmp2 = Msr.ObjectCopy(printstruct);

                // The duration from DurationTimeCalc is drawn at X 100 with TextAlign 0.
                Tmp2.PrintStr = ListDurationTime[cnt].ToString();
                Tmp2.TextAlign = 0;
                Tmp2.PosX = 100;
                PrtList.Add(Tmp2);
                
                //------------------------------------------
                //項目2:Fit Factor
                //------------------------------------------
                PrintStruct Tmp3 = new PrintStruct();
                Tmp3 = Msr.ObjectCopy(printstruct);

                
                string FFStr = "";
                // An excluded slot prints the Excl resource text instead of a fit factor and
                // leaves its pass column empty.
                if (ListExcludeChk[cnt])
                {
                    FFStr = Properties.Resources.PrintPmp_Excl;
                }
                else
                {
                    double ff = ListFitFactor[cnt];
                    // Values of 99999999.5 or more and values of 1 or more both go through
                    // SimpleFormat. Only values below 1 take DetailedFormat. Both get the record's
                    // Class flag and false.
                    if (ff >= 99999999.5)
                    {
                        FFStr = FitFactors.SimpleFormat(ff, Msr.DbClone.FitTest_Data[PrtItemNo].Class, false);
                    }
                    else if (ff < 1)
                    {
                        FFStr = FitFactors.DetailedFormat(ff, Msr.DbClone.FitTest_Data[PrtItemNo].Class, false);
                    }
                    else
                    {
                        FFStr = FitFactors.SimpleFormat(ff, Msr.DbClone.FitTest_Data[PrtItemNo].Class, false);
                    }
                }
                Tmp3.PrintStr = FFStr;
                Tmp3.TextAlign = 0;
                Tmp3.PosX = 140;
                PrtList.Add(Tmp3);

                //------------------------------------------
                //項目3:Fit Pass
                //------------------------------------------
                PrintStruct Tmp4 = new PrintStruct();
                Tmp4 = Msr.ObjectCopy(printstruct);
                
                // Pass column: empty when the slot is excluded, otherwise the Y or N resource text
                // chosen by ListPass.
                if (ListExcludeChk[cnt])
                {
                    Tmp4.PrintStr = "";
                }
                else if (ListPass[cnt])
                {
                    Tmp4.PrintStr = Properties.Resources.PrintPmp_Y;
                }
                else
                {
                    Tmp4.PrintStr = Properties.Resources.PrintPmp_N;
                }
                Tmp4.TextAlign = 1;
                Tmp4.PosX = 168;
                PrtList.Add(Tmp4);
            }

            //---------------------------------------------------------------
            //FINAL OVERALL FIT FACRORE/Pass Faill+IN+TIME OPERATOR
            //---------------------------------------------------------------
            //1行分UP
            printstruct.PosY = printstruct.PosY + 4;

            //テーブルに続けて記述を行うのでBold=trueとする
            //------------------------------------------
            //項目1:FINAL OVERALL
            //------------------------------------------
            PrintStruct Tmp5 = new PrintStruct();
            // The label is 10 point bold at X 35. The value and pass flag after it go back to 8
            // point without bold.
            Tmp5 = Msr.ObjectCopy(printstruct);
            
            Tmp5.PrintStr = Properties.Resources.PrintPmp_OVERALL_FF;
            Tmp5.FontSize = 10;
            Tmp5.Bold = true;
            Tmp5.TextAlign = 1;
            Tmp5.PosX = 35;
            PrtList.Add(Tmp5);

            //------------------------------------------
            //項目2:OverallFF
            //------------------------------------------
            PrintStruct Tmp6 = new PrintStruct();
            Tmp6 = Msr.ObjectCopy(printstruct);
            // The overall fit factor uses the same choice of formatter as the exercise rows.
            double ov = Msr.DbClone.FitTest_Data[PrtItemNo].OverallFitFactor;
            String OverallStr = "";

            if (ov >= 99999999.5)
            {
                OverallStr = Math.Truncate(99999999.5).ToString("F0") + "+";
                OverallStr = FitFactors.SimpleFormat(ov, Msr.DbClone.FitTest_Data[PrtItemNo].Class, false);
            }
            else if (ov < 1)
            {
                OverallStr = FitFactors.DetailedFormat(ov, Msr.DbClone.FitTest_Data[PrtItemNo].Class, false);
            }
            else
            {
                OverallStr = FitFactors.SimpleFormat(ov, Msr.DbClone.FitTest_Data[PrtItemNo].Class, false);
            }

            Tmp6.PrintStr = OverallStr;
            Tmp6.FontSize = 8;
            Tmp6.Bold = false;
            Tmp6.TextAlign = 0;
            Tmp6.PosX = 140;
            PrtList.Add(Tmp6);

            //------------------------------------------
            //項目3:OverallPass
            //------------------------------------------
            PrintStruct Tmp7 = new PrintStruct();
            Tmp7 = Msr.ObjectCopy(printstruct);

            // OverallPass prints the Y or N resource text at X 168, under the Pass heading.
            if (Msr.DbClone.FitTest_Data[PrtItemNo].OverallPass == true)
            {
                Tmp7.PrintStr = Properties.Resources.PrintPmp_Y;
            }
            else
            {
                Tmp7.PrintStr = Properties.Resources.PrintPmp_N;
            }
            Tmp7.FontSize = 8;
            Tmp7.Bold = false;
            Tmp7.TextAlign = 1;
            Tmp7.PosX = 168;
            PrtList.Add(Tmp7);

            //---------------------------------------------------
            //項目4:FIT TEST OPERATOR     NAME で  __________
            //---------------------------------------------------
            printstruct.PosY = printstruct.PosY + 8;

            // First signature block, 8 below the overall line. The operator label goes at X 70 and
            // a date label at 128. Two below them come rules of 45 underscores from X 74 and 35
            // from X 140. Four lower, the operator's name goes at X 100 with TextAlign 2. With
            // twelve exercises the labels fall at 172, the rules at 174 and the name at 178.
            PrintStruct Tmp8 = new PrintStruct();
            Tmp8 = Msr.ObjectCopy(printstruct);
            Tmp8.PrintStr = Properties.Resources.PrintPmp_FIT_TEST_OPERATOR;
            Tmp8.FontSize = 10;
            Tmp8.Bold = true;
            Tmp8.TextAlign = 0;
            Tmp8.PosX = 70;
            PrtList.Add(Tmp8);

            PrintStruct Tmp9 = new PrintStruct();
            Tmp9 = Msr.ObjectCopy(printstruct);
            Tmp9.PrintStr = Properties.Resources.PrintPmp_DATE;
            Tmp9.FontSize = 10;
            Tmp9.Bold = true;
            Tmp9.TextAlign = 1;
            Tmp9.PosX = 128;
            PrtList.Add(Tmp9);

            //改行して___を記入する
            printstruct.PosY = printstruct.PosY + 2;
            
            PrintStruct Tmp10 = new PrintStruct();
            Tmp10 = Msr.ObjectCopy(printstruct);
            Tmp10.PrintStr = new string('_', 45); 
            Tmp10.FontSize = 10;
            Tmp10.Bold = true;
            Tmp10.TextAlign = 1;
            Tmp10.PosX = 74;
            PrtList.Add(Tmp10);

            PrintStruct Tmp11 = new PrintStruct();
            Tmp11 = Msr.ObjectCopy(printstruct);
            Tmp11.PrintStr = new string('_', 35);
            Tmp11.FontSize = 10;
            Tmp11.Bold = true;
            Tmp11.TextAlign = 1;
            Tmp11.PosX = 140;
            PrtList.Add(Tmp11);

            //名前の記入
            printstruct.PosY = printstruct.PosY + 4;

            PrintStruct Tmp12 = new PrintStruct();
            Tmp12 = Msr.ObjectCopy(printstruct);
            // Operator is printed exactly as stored, with no limit of its own.
            Tmp12.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].Operator;
            Tmp12.FontSize = 8;
            Tmp12.Bold = false;
            Tmp12.TextAlign = 2;
            Tmp12.PosX = 100;
            PrtList.Add(Tmp12);


            //項目だけ記入を行う
            printstruct.PosY = printstruct.PosY + 8;

            //FIT TEST OPERATOR     NAME の後の NAME
            PrintStruct Tmp30 = new PrintStruct();
            // The second block, 8 lower, repeats the same layout for the tested person: NAME and
            // date labels, rules, then the person's name. With twelve exercises these fall at 186,
            // 188 and 192 and the note at 196, above a report card that starts at BasePosY 220.
            Tmp30 = Msr.ObjectCopy(printstruct);
            Tmp30.PrintStr = Properties.Resources.PrintPmp_NAME;
            Tmp30.FontSize = 10;
            Tmp30.Bold = true;
            Tmp30.TextAlign = 0;
            Tmp30.PosX = 70;
            PrtList.Add(Tmp30);

            PrintStruct Tmp31 = new PrintStruct();
            Tmp31 = Msr.ObjectCopy(printstruct);
            Tmp31.PrintStr = Properties.Resources.PrintPmp_DATE;
            Tmp31.FontSize = 10;
            Tmp31.Bold = true;
            Tmp31.TextAlign = 1;
            Tmp31.PosX = 128;
            PrtList.Add(Tmp31);

            //改行して___を記入する
            printstruct.PosY = printstruct.PosY + 2;

            PrintStruct Tmp32 = new PrintStruct();
            Tmp32 = Msr.ObjectCopy(printstruct);
            Tmp32.PrintStr = new string('_', 45);
            Tmp32.FontSize = 10;
            Tmp32.Bold = true;
            Tmp32.TextAlign = 1;
            Tmp32.PosX = 74;
            PrtList.Add(Tmp32);

            PrintStruct Tmp33 = new PrintStruct();
            Tmp33 = Msr.ObjectCopy(printstruct);
            Tmp33.PrintStr = new string('_', 35);
            Tmp33.FontSize = 10;
            Tmp33.Bold = true;
            Tmp33.TextAlign = 1;
            Tmp33.PosX = 140;
            PrtList.Add(Tmp33);

            //OPERATOR 名前の記入
            printstruct.PosY = printstruct.PosY + 4;

            PrintStruct Tmp34 = new PrintStruct();
            Tmp34 = Msr.ObjectCopy(printstruct);

            String Name = "";
            // Japanese, SCHINESE, TCHINESE and KorVersion print the last name first. Every other
            // language prints the first name first. One space always separates the two.
            if (Msr.Setting.LangKind == Language.Japanese || Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.TCHINESE || Msr.Setting.LangKind == Language.KorVersion)
            {
                Name = Msr.DbClone.FitTest_Data[PrtItemNo].LastName;
                Name = Name + " ";
                Name = Name + Msr.DbClone.FitTest_Data[PrtItemNo].FirstName;
            }
            else
            {
                Name = Msr.DbClone.FitTest_Data[PrtItemNo].FirstName;
                Name = Name + " ";
                Name = Name + Msr.DbClone.FitTest_Data[PrtItemNo].LastName;
            }

            Tmp34.PrintStr = Name;

            Tmp34.FontSize = 8;
            Tmp34.Bold = false;
            Tmp34.TextAlign = 2;
            Tmp34.PosX = 100;
            PrtList.Add(Tmp34);

            //Note
            printstruct.PosY = printstruct.PosY + 4;

            PrintStruct Tmp35 = new PrintStruct();
            Tmp35 = Msr.ObjectCopy(printstruct);
            // The note is the Note_ resource text, a space and the record's PeopleNote, at X 35 in
            // 10 point bold.
            Tmp35.PrintStr = Properties.Resources.PrintPmp_Note_;
            Tmp35.PrintStr = Tmp35.PrintStr + " " + Msr.DbClone.FitTest_Data[PrtItemNo].PeopleNote;
            Tmp35.FontSize = 10;
            Tmp35.Bold = true;
            Tmp35.TextAlign = 1;
            Tmp35.PosX = 35;
            PrtList.Add(Tmp35);


            return true;
        }

        //------------------------------------------
        //FITTEST TEST Card
        //------------------------------------------
        public static bool Fit_TestCreate_TestCard(List<int> ItemList, Boolean GroupFlg)
        {
            //初期化
            PrtList.Clear();

            
            PrtItemVol = ItemList.Count;            
            PrtItemCnt = 0;


            // With GroupFlg set, tests sharing a person and protocol go onto one card. Without it, each
            // test gets its own card.
            if (GroupFlg)
            {
                //ユーザー別グルーピング
                List<int> Group = new List<int>();
                // Each pass takes the first remaining index as the key. Every index whose record
                // has the same first name, last name, ID number and protocol name joins the group,
                // the key included. The key always matches itself, so each pass removes at least
                // one entry and the loop ends. ItemList is the list object the caller passed in,
                // so it is empty when this method returns.
                while (ItemList.Count > 0)
                {
                    String firstname = Msr.DbClone.FitTest_Data[ItemList[0]].FirstName;
                    String lastname = Msr.DbClone.FitTest_Data[ItemList[0]].LastName;
                    String staffid = Msr.DbClone.FitTest_Data[ItemList[0]].IdNumber;
                    String ProtocolName = Msr.DbClone.FitTest_Data[ItemList[0]].ProtocolName;

                    Group.Clear();
                    // The == comparisons on strings are ordinal, so case and spacing must agree
                    // exactly. Group members keep their ItemList order.
                    for (int i = 0; i < ItemList.Count; i++)
                    {
                        if ((Msr.DbClone.FitTest_Data[ItemList[i]].FirstName == firstname) &&
                                (Msr.DbClone.FitTest_Data[ItemList[i]].LastName == lastname) &&
                                (Msr.DbClone.FitTest_Data[ItemList[i]].IdNumber == staffid) &&
                            (Msr.DbClone.FitTest_Data[ItemList[i]].ProtocolName == ProtocolName))
                        {
                            Group.Add(ItemList[i]);
                        }
                    }

                    // One card per group at (4, 2), in order of each group's first appearance.
                    // Fit_TestCreateGroupCard ends the card with a new page.
                    Fit_TestCreateGroupCard(Group, 4, 2);

                    // Removes the first equal entry for each group member. An index listed twice
                    // appears in Group twice, so both copies are removed.
                    for (int i = 0; i < Group.Count; i++)
                    {
                        for (int j = 0; j < ItemList.Count; j++)
                        {
                            if (Group[i] == ItemList[j])
                            {
                                ItemList.RemoveAt(j);
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Without grouping, each index gets its own card at (4, 2) in list order. Every
                // card ends with its own AfterNewPage entry.
                PrtItemCnt = 0;
                while (PrtItemCnt < PrtItemVol)
                {
                    Fit_TestCreateCard(ItemList[PrtItemCnt], 4, 2);
                    PrtItemCnt++;
                }
            }

            return true;
        }

        /// <summary>
        /// Appends one fit test card for record PrtItemNo, with every entry placed at an offset
        /// from (BasePosX, BasePosY). The card has headings, a left column of person and respirator
        /// fields, a right column of dates and results, then protocol and method lines. It is
        /// called with (4, 2) for card prints and with (66, 220) below a full test report. Its last
        /// entry sets AfterNewPage, and it returns true in every case.
        /// </summary>
        public static bool Fit_TestCreateCard(int PrtItemNo, int BasePosX, int BasePosY)
        {
            PrintStruct printstruct = new PrintStruct();

            //下地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = BasePosX;
            printstruct.PosY = BasePosY;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 12;
            printstruct.Underline = true;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            // The card title goes at (+38, +3) with TextAlign 2. Two 12 point bold underlined
            // section headings follow on row +20, at X +9 and +53.
            PrintStruct Tmp01 = new PrintStruct();
            Tmp01 = Msr.ObjectCopy(printstruct);
            Tmp01.PrintStr = Properties.Resources.PrintPmp_Respirator_Fit_Test_Card;
            Tmp01.TextAlign = 2;
            Tmp01.PosY += 3;
            Tmp01.PosX += 38;
            PrtList.Add(Tmp01);

            PrintStruct Tmp02 = new PrintStruct();
            Tmp02 = Msr.ObjectCopy(printstruct);
            Tmp02.PrintStr = Properties.Resources.PrintPmp_Respirator_s;
            Tmp02.PosY += 20;
            Tmp02.PosX += 9;
            PrtList.Add(Tmp02);

            PrintStruct Tmp03 = new PrintStruct();
            Tmp03 = Msr.ObjectCopy(printstruct);
            Tmp03.PrintStr = Properties.Resources.PrintPmp_Results;
            Tmp03.PosY += 20;
            Tmp03.PosX += 53;
            PrtList.Add(Tmp03);

            //項目名の設定(左列)
            printstruct.FontSize = 10;
            // Labels switch to 10 point with no bold and TextAlign 0. The left labels at X +11 use
            // rows +8 and +12 for name and ID, then +24, +28, +32 and +36 for manufacturer, model,
            // style and size, which leaves room for the section headings at +20.
            printstruct.Underline = false;
            printstruct.Bold = false;
            printstruct.TextAlign = 0;
            printstruct.PosX = BasePosX + 11;

            // Each label copies the template and adds its row offset to BasePosY. Moving the whole
            // card therefore only needs other base values.
            PrintStruct Tmp04 = new PrintStruct();
            Tmp04 = Msr.ObjectCopy(printstruct);
            Tmp04.PrintStr = Properties.Resources.PrintPmp_Name_;
            Tmp04.PosY += 8;
            PrtList.Add(Tmp04);

            PrintStruct Tmp05 = new PrintStruct();
            Tmp05 = Msr.ObjectCopy(printstruct);
            Tmp05.PrintStr = Properties.Resources.PrintPmp_ID_;
            Tmp05.PosY += 12;
            PrtList.Add(Tmp05);

            PrintStruct Tmp06 = new PrintStruct();
            Tmp06 = Msr.ObjectCopy(printstruct);
            Tmp06.PrintStr = Properties.Resources.PrintPmp_Mfg_;
            Tmp06.PosY += 24;
            PrtList.Add(Tmp06);

            PrintStruct Tmp07 = new PrintStruct();
            Tmp07 = Msr.ObjectCopy(printstruct);
            Tmp07.PrintStr = Properties.Resources.PrintPmp_Model_;
            Tmp07.PosY += 28;
            PrtList.Add(Tmp07);

            PrintStruct Tmp08 = new PrintStruct();
            Tmp08 = Msr.ObjectCopy(printstruct);
            Tmp08.PrintStr = Properties.Resources.PrintPmp_Style_;
            Tmp08.PosY += 32;
            PrtList.Add(Tmp08);

            PrintStruct Tmp09 = new PrintStruct();
            Tmp09 = Msr.ObjectCopy(printstruct);
            Tmp09.PrintStr = Properties.Resources.PrintPmp_Size_;
            Tmp09.PosY += 36;
            PrtList.Add(Tmp09);

            //項目名の設定(右列)
            printstruct.PosX = BasePosX + 60;

            // The right labels at X +60 use the same rows: test date and next test date at +8 and
            // +12, then overall fit factor, pass level, pass and operator at +24 to +36.
            PrintStruct Tmp10 = new PrintStruct();
            Tmp10 = Msr.ObjectCopy(printstruct);
            Tmp10.PrintStr = Properties.Resources.PrintPmp_Test_Date_;
            Tmp10.PosY += 8;
            PrtList.Add(Tmp10);

            PrintStruct Tmp11 = new PrintStruct();
            Tmp11 = Msr.ObjectCopy(printstruct);
            Tmp11.PrintStr = Properties.Resources.PrintPmp_Next_Test_Date_;
            Tmp11.PosY += 12;
            PrtList.Add(Tmp11);

            PrintStruct Tmp12 = new PrintStruct();
            Tmp12 = Msr.ObjectCopy(printstruct);
            Tmp12.PrintStr = Properties.Resources.PrintPmp_Overall_FF_;
            Tmp12.PosY += 24;
            PrtList.Add(Tmp12);

            PrintStruct Tmp13 = new PrintStruct();
            Tmp13 = Msr.ObjectCopy(printstruct);
            Tmp13.PrintStr = Properties.Resources.PrintPmp_FF_Pass_Level_;
            Tmp13.PosY += 28;
            PrtList.Add(Tmp13);

            PrintStruct Tmp14 = new PrintStruct();
            Tmp14 = Msr.ObjectCopy(printstruct);
            Tmp14.PrintStr = Properties.Resources.PrintPmp_Pass_;
            Tmp14.PosY += 32;
            PrtList.Add(Tmp14);

            PrintStruct Tmp15 = new PrintStruct();
            Tmp15 = Msr.ObjectCopy(printstruct);
            Tmp15.PrintStr = Properties.Resources.PrintPmp_Operator_;
            Tmp15.PosY += 36;
            PrtList.Add(Tmp15);

            // Back to BasePosX for the protocol and method labels, which add their own X offsets
            // of 30 and 31.
            printstruct.PosX = BasePosX;

            PrintStruct Tmp16 = new PrintStruct();
            Tmp16 = Msr.ObjectCopy(printstruct);
            Tmp16.PrintStr = Properties.Resources.PrintPmp_Protocol_;
            Tmp16.PosY += 41;
            Tmp16.PosX += 30;
            PrtList.Add(Tmp16);

            PrintStruct Tmp17 = new PrintStruct();
            Tmp17 = Msr.ObjectCopy(printstruct);
            Tmp17.PrintStr = Properties.Resources.PrintPmp_Fit_Test_Method_;
            Tmp17.PosY += 46;
            Tmp17.PosX += 31;
            PrtList.Add(Tmp17);

            //データの設定(左列)
            printstruct.TextAlign = 1;
            // Values use TextAlign 1 at X +10 on the left, on the same row offsets as their
            // labels.
            printstruct.FontSize = 10;
            printstruct.Underline = false;
            printstruct.Bold = false;
            printstruct.PosX = BasePosX + 10;

            PrintStruct Tmp21 = new PrintStruct();
            Tmp21 = Msr.ObjectCopy(printstruct);

            string LastFirst = "";
            string FirstLast = "";
            // Name order follows the same language rule as the report's signature block, and the
            // joined name is limited to 27.
            if (Msr.Setting.LangKind == Language.Japanese || Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.TCHINESE || Msr.Setting.LangKind == Language.KorVersion)
            {
                LastFirst = Msr.DbClone.FitTest_Data[PrtItemNo].LastName;
                LastFirst = LastFirst + " ";
                LastFirst = LastFirst + Msr.DbClone.FitTest_Data[PrtItemNo].FirstName;
                Tmp21.PrintStr = LastFirst;
            }
            else
            {
                FirstLast = Msr.DbClone.FitTest_Data[PrtItemNo].FirstName;
                FirstLast = FirstLast + " ";
                FirstLast = FirstLast + Msr.DbClone.FitTest_Data[PrtItemNo].LastName;
                Tmp21.PrintStr = FirstLast;
            }
            Tmp21.StringLengthLimit = 27;
            Tmp21.PosY += 8;
            PrtList.Add(Tmp21);

            PrintStruct Tmp22 = new PrintStruct();
            Tmp22 = Msr.ObjectCopy(printstruct);
            Tmp22.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].IdNumber;
            Tmp22.StringLengthLimit = 27;
            Tmp22.PosY += 12;
            PrtList.Add(Tmp22);

            PrintStruct Tmp23 = new PrintStruct();
            Tmp23 = Msr.ObjectCopy(printstruct);
            Tmp23.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].Manufacturer;
            Tmp23.PosY += 24;
            Tmp23.StringLengthLimit = 27;
            PrtList.Add(Tmp23);

            //Model
            PrintStruct Tmp24 = new PrintStruct();
            Tmp24 = Msr.ObjectCopy(printstruct);
            // The size test sits inside the language check. Under Japanese, SCHINESE, TCHINESE and
            // KorVersion, a Model of 18 bytes or more (9 or more characters) prints at 5 point
            // with limit 25. Every other language always prints Model at 10 point with limit 27 on
            // row +28.
            string wk = Msr.DbClone.FitTest_Data[PrtItemNo].Model;
            Tmp24.StringLengthLimit = 27;
            if (Msr.Setting.LangKind == Language.Japanese || Msr.Setting.LangKind == Language.TCHINESE || Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.KorVersion)
            {
                //1行の文字数が18Byte以上かどうか
                if (StrLength(wk) >= 18)
                {
                    // The template itself is changed so the recopy is 5pt. 10pt is restored after
                    // the model, before MaskStyle.
                    printstruct.FontSize = 5;
                    Tmp24 = Msr.ObjectCopy(printstruct);
                    if (StrLength(wk) >= 18)
                    {
                        //文字数制限
                        Tmp24.StringLengthLimit = 25;
                    }
                }
            }
            if (string.IsNullOrEmpty(wk))
            {
                Tmp24.PrintStr = "";
            }
            else
            {
                Tmp24.PrintStr = wk;
            }
            // The row offset repeats the language and size test, so a 5 point Model moves down
            // one, to row +29.
            if (Msr.Setting.LangKind == Language.Japanese || Msr.Setting.LangKind == Language.TCHINESE || Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.KorVersion)
            {
                if (StrLength(wk) >= 18)
                {
                    Tmp24.PosY += 29;
                }
                else
                {
                    Tmp24.PosY += 28;
                }
            }
            else
            {
                Tmp24.PosY += 28;
            }
            PrtList.Add(Tmp24);

            printstruct.FontSize = 10;

            //MaskStyle
            PrintStruct Tmp25 = new PrintStruct();
            Tmp25 = Msr.ObjectCopy(printstruct);
            // MaskStyle follows the Model rule exactly, on row +32, or +33 when shrunk.
            string wk1 = Msr.DbClone.FitTest_Data[PrtItemNo].MaskStyle;
            Tmp25.StringLengthLimit = 27;
            if (Msr.Setting.LangKind == Language.Japanese || Msr.Setting.LangKind == Language.TCHINESE || Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.KorVersion)
            {
                //1行の文字数が18Byte以上かどうか
                if (StrLength(wk1) >= 18)
                {
                    printstruct.FontSize = 5;
                    Tmp25 = Msr.ObjectCopy(printstruct);
                    if (StrLength(wk1) >= 18)
                    {
                        //文字数制限
                        Tmp25.StringLengthLimit = 25;
                    }
                }
            }
            if (string.IsNullOrEmpty(wk1))
            {
                Tmp25.PrintStr = "";
            }
            else
            {
                Tmp25.PrintStr = wk1;
            }
            if (Msr.Setting.LangKind == Language.Japanese || Msr.Setting.LangKind == Language.TCHINESE || Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.KorVersion)
            {
                if (StrLength(wk1) >= 18)
                {
                    Tmp25.PosY += 33;
                }
                else
                {
                    Tmp25.PosY += 32;
                }
            }
            else
            {
                Tmp25.PosY += 32;
            }
            PrtList.Add(Tmp25);

            // Back to 10 point so that a shrunk MaskStyle does not carry into MaskSize.
            printstruct.FontSize = 10;

            //MaskSize
            PrintStruct Tmp26 = new PrintStruct();
            Tmp26 = Msr.ObjectCopy(printstruct);
            // MaskSize is never shrunk. It prints at 10 point with limit 27 on row +36.
            Tmp26.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].MaskSize;
            Tmp26.PosY += 36;
            Tmp26.StringLengthLimit = 27;
            PrtList.Add(Tmp26);

            //データの設定(右列)
            printstruct.PosX = BasePosX + 59;

            //TestDate
            PrintStruct Tmp27 = new PrintStruct();
            // Right values go at X +59. The test date and due date both pass through
            // Msr.MakeDateStrFromStr.
            Tmp27 = Msr.ObjectCopy(printstruct);
            Tmp27.PrintStr = Msr.MakeDateStrFromStr(Msr.DbClone.FitTest_Data[PrtItemNo].TestDate);
            Tmp27.FontSize = 10;
            Tmp27.PosY += 8;
            PrtList.Add(Tmp27);

            //DueDate
            PrintStruct Tmp28 = new PrintStruct();
            Tmp28 = Msr.ObjectCopy(printstruct);
            Tmp28.PrintStr = Msr.MakeDateStrFromStr(Msr.DbClone.FitTest_Data[PrtItemNo].DueDate);
            Tmp28.FontSize = 10;
            Tmp28.PosY += 12;
            PrtList.Add(Tmp28);

            //OverallFF
            PrintStruct Tmp29 = new PrintStruct();
            Tmp29 = Msr.ObjectCopy(printstruct);
            // Overall fit factor: values below 1 use DetailedFormat and anything else
            // SimpleFormat, with the record's Class flag.
            double f = Msr.DbClone.FitTest_Data[PrtItemNo].OverallFitFactor;
            string FFStr = "";
            if (f >= 99999999.5)
            {
                FFStr = FitFactors.SimpleFormat(f, Msr.DbClone.FitTest_Data[PrtItemNo].Class, false);
            }
            else if (f < 1)
            {
                FFStr = FitFactors.DetailedFormat(f, Msr.DbClone.FitTest_Data[PrtItemNo].Class, false);
            }
            else
            {
                FFStr = FitFactors.SimpleFormat(f, Msr.DbClone.FitTest_Data[PrtItemNo].Class, false);
            }
            Tmp29.PrintStr = FFStr;
            Tmp29.PosY += 24;
            PrtList.Add(Tmp29);

            //FF Pass Level
            PrintStruct Tmp30 = new PrintStruct();
            Tmp30 = Msr.ObjectCopy(printstruct);
            Tmp30.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].FitFactorPassLevel.ToString();
            Tmp30.PosY += 28;
            PrtList.Add(Tmp30);

            //OverallPass
            PrintStruct Tmp31 = new PrintStruct();
            Tmp31 = Msr.ObjectCopy(printstruct);
            if (Msr.DbClone.FitTest_Data[PrtItemNo].OverallPass == true)
            {
                Tmp31.PrintStr = Properties.Resources.PrintPmp_Y;
            }
            else
            {
                Tmp31.PrintStr = Properties.Resources.PrintPmp_N;
            }
            Tmp31.PosY += 32;
            PrtList.Add(Tmp31);

            //Operator
            PrintStruct Tmp32 = new PrintStruct();
            Tmp32 = Msr.ObjectCopy(printstruct);
            Tmp32.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo].Operator;
            Tmp32.PosY += 36;
            PrtList.Add(Tmp32);

            printstruct.PosX = BasePosX;

            //プロトコル名
            PrintStruct Tmp33 = new PrintStruct();
            Tmp33 = Msr.ObjectCopy(printstruct);
            string wk2 = Msr.DbClone.FitTest_Data[PrtItemNo].ProtocolName;
            // A protocol name over 60 bytes, meaning more than 30 UTF-16 units, prints at 8 point
            // with limit 50. Shorter names keep 10 point and get limit -1.
            if (StrLength(wk2) > 60)
            {
                printstruct.FontSize = 8;
                Tmp33 = Msr.ObjectCopy(printstruct);
                if (StrLength(wk2) > 60)
                {
                    //文字数制限
                    Tmp33.StringLengthLimit = 50;
                }
            }
            else
            {
                Tmp33.StringLengthLimit = -1;
            }
            if (string.IsNullOrEmpty(wk2))
            {
                Tmp33.PrintStr = "";
            }
            else
            {
                Tmp33.PrintStr = wk2;
            }
            Tmp33.PosY += 41;
            Tmp33.PosX += 29;
            PrtList.Add(Tmp33);

            printstruct.FontSize = 10;
            Tmp33.StringLengthLimit = -1;

            PrintStruct Tmp34 = new PrintStruct();
            Tmp34 = Msr.ObjectCopy(printstruct);
            // The method text at (+30, +46) is the card's last entry and sets AfterNewPage.
            Tmp34.PrintStr = Properties.Resources.PrintPmp_QNFT_using_AccuFit9000;
            Tmp34.PosY += 46;
            Tmp34.PosX += 30;
            Tmp34.AfterNewPage = true;
            PrtList.Add(Tmp34);

            return true;
        }
        /// <summary>
        /// Appends one card that lists every test in PrtItemNo, which must hold at least one index.
        /// The person line and protocol name come from PrtItemNo[0]. When Fit_TestCreate_TestCard
        /// builds the group, those fields are equal across all members. Column headings sit on row
        /// +16 with one row per test below, 4 apart, and font sizes step down as text grows longer.
        /// The last entry sets AfterNewPage, and the method returns true in every case.
        /// </summary>
        public static bool Fit_TestCreateGroupCard(List<int> PrtItemNo, int BasePosX, int BasePosY)
        {
            PrintStruct printstruct = new PrintStruct();

            //下地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = BasePosX;
            printstruct.PosY = BasePosY;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 12;
            printstruct.Underline = true;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            PrintStruct Tmp01 = new PrintStruct();
            Tmp01 = Msr.ObjectCopy(printstruct);
            Tmp01.PrintStr = Properties.Resources.PrintPmp_Respirator_Fit_Test_Card;
            Tmp01.TextAlign = 2;
            Tmp01.PosY += 3;
            Tmp01.PosX += 38;
            PrtList.Add(Tmp01);

            PrintStruct Tmp02 = new PrintStruct();
            Tmp02 = Msr.ObjectCopy(printstruct);
            // The person line on row +10 is the name, a space and the ID number, in 12 point bold
            // without underline. Name order follows the same language rule as the single card.
            Tmp02.Underline = false;

            string LastFirstId = "";
            string FirstLastId = "";
            
            if (Msr.Setting.LangKind == Language.Japanese || Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.TCHINESE || Msr.Setting.LangKind == Language.KorVersion)
            {
                LastFirstId = Msr.DbClone.FitTest_Data[PrtItemNo[0]].LastName;
                LastFirstId = LastFirstId + " ";
                LastFirstId = LastFirstId + Msr.DbClone.FitTest_Data[PrtItemNo[0]].FirstName;
                LastFirstId = LastFirstId + " ";
                LastFirstId = LastFirstId + Msr.DbClone.FitTest_Data[PrtItemNo[0]].IdNumber;
                Tmp02.PrintStr = LastFirstId;
            }
            else
            {
                FirstLastId = Msr.DbClone.FitTest_Data[PrtItemNo[0]].FirstName;
                FirstLastId = FirstLastId + " ";
                FirstLastId = FirstLastId + Msr.DbClone.FitTest_Data[PrtItemNo[0]].LastName;
                FirstLastId = FirstLastId + " ";
                FirstLastId = FirstLastId + Msr.DbClone.FitTest_Data[PrtItemNo[0]].IdNumber;
                Tmp02.PrintStr = FirstLastId;
            }
            Tmp02.PosY += 10;
            PrtList.Add(Tmp02);

            // From here the columns take X 2 plus their own offsets, whatever BasePosX is.
            // BasePosX is set back after the rows for the protocol and method lines.
            printstruct.PosX = 2;

            //TestDate
            PrintStruct Tmp03 = new PrintStruct();
            Tmp03 = Msr.ObjectCopy(printstruct);
            Tmp03.FontSize = 10;
            Tmp03.Underline = false;
            Tmp03.Bold = false;
            Tmp03.StringLengthLimit = 24;
            // Column headings are trimmed resource texts on row +16 at X 2, 22, 35, 52, 68 and 78,
            // each in 10 point without bold.
            Tmp03.PrintStr = Properties.Resources.PrintPmp_MaskTitle_Date.Trim();
            Tmp03.PosX += 0;
            Tmp03.PosY += 16;
            PrtList.Add(Tmp03);

            //Manufacturer
            PrintStruct Tmp04 = new PrintStruct();
            Tmp04 = Msr.ObjectCopy(printstruct);
            Tmp04.FontSize = 10;
            Tmp04.Underline = false;
            Tmp04.Bold = false;
            Tmp04.StringLengthLimit = 18;
            Tmp04.PrintStr += Properties.Resources.PrintPmp_MaskTitle_Mfg.Trim();
            // The manufacturer heading shrinks by the StrLength of its trimmed text. 8 or 10 bytes
            // (4 or 5 characters) print at 8 point, 12 bytes or more at 6 point, and shorter text
            // stays at 10.
            if((StrLength(Properties.Resources.PrintPmp_MaskTitle_Mfg.Trim())>6) && (StrLength(Properties.Resources.PrintPmp_MaskTitle_Mfg.Trim())<12))
            {
                Tmp04.FontSize = 8;
            }
            else if (StrLength(Properties.Resources.PrintPmp_MaskTitle_Mfg.Trim()) >= 12)
            {
                Tmp04.FontSize = 6;
            }
            Tmp04.PosX += 20;
            Tmp04.PosY += 16;
            PrtList.Add(Tmp04);

            //Model
            PrintStruct Tmp05 = new PrintStruct();
            Tmp05 = Msr.ObjectCopy(printstruct);
            Tmp05.FontSize = 10;
            Tmp05.Underline = false;
            Tmp05.Bold = false;
            Tmp05.StringLengthLimit = 24;
            Tmp05.PrintStr += Properties.Resources.PrintPmp_MaskTitle_Model.Trim();
            Tmp05.PosX += 33;
            Tmp05.PosY += 16;
            PrtList.Add(Tmp05);

            //MaskStyle
            PrintStruct Tmp06 = new PrintStruct();
            Tmp06 = Msr.ObjectCopy(printstruct);
            Tmp06.FontSize = 10;
            Tmp06.Underline = false;
            Tmp06.Bold = false;
            Tmp06.StringLengthLimit = 24;
            Tmp06.PrintStr += Properties.Resources.PrintPmp_MaskTitle_Type.Trim();
            Tmp06.PosX += 50;
            Tmp06.PosY += 16;
            PrtList.Add(Tmp06);

            //MaskSize
            PrintStruct Tmp07 = new PrintStruct();
            Tmp07 = Msr.ObjectCopy(printstruct);
            Tmp07.FontSize = 10;
            Tmp07.Underline = false;
            Tmp07.Bold = false;
            Tmp07.StringLengthLimit = 16;
            Tmp07.PrintStr += Properties.Resources.PrintPmp_MaskTitle_Size.Trim();
            // The size heading shrinks the same way on other limits: 12 bytes (6 characters) print
            // at 8 point, 14 or more at 6 point.
            if ((StrLength(Properties.Resources.PrintPmp_MaskTitle_Size.Trim()) > 10) && 
                (StrLength(Properties.Resources.PrintPmp_MaskTitle_Size.Trim()) < 14))
            {
                Tmp07.FontSize = 8;
            }
            else if (StrLength(Properties.Resources.PrintPmp_MaskTitle_Size.Trim()) >= 14)
            {
                Tmp07.FontSize = 6;
            }
            Tmp07.PosX += 66;
            Tmp07.PosY += 16;
            PrtList.Add(Tmp07);

            //FF Pass Level
            PrintStruct Tmp08 = new PrintStruct();
            Tmp08 = Msr.ObjectCopy(printstruct);
            Tmp08.FontSize = 10;
            Tmp08.Underline = false;
            Tmp08.Bold = false;
            Tmp08.StringLengthLimit = 14;
            Tmp08.PrintStr += Properties.Resources.PrintPmp_MaskTitle_FF.Trim();            
            Tmp08.PosX += 76;
            Tmp08.PosY += 16;
            PrtList.Add(Tmp08);

            // One row per test. Row cnt sits at BasePosY + 16 + 4 × cnt + 4, so with BasePosY 2
            // the rows fall at 22, 26, 30 and onward, the first just under the headings at 18.
            for (int cnt=0;cnt<PrtItemNo.Count;cnt++)
            {

                //---------------------------
                //TestDate
                //---------------------------
                PrintStruct Tmp13 = new PrintStruct();
                Tmp13 = Msr.ObjectCopy(printstruct);
                Tmp13.FontSize = 10;
                Tmp13.Underline = false;
                Tmp13.StringLengthLimit = 24;
                Tmp13.Bold = false;
                Tmp13.PosY += (16+(4*cnt));
                // Under the date heading this column prints the record's DueDate, trimmed and not
                // passed through Msr.MakeDateStrFromStr.
                Tmp13.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].DueDate.Trim();
                Tmp13.PosX += 0;
                Tmp13.PosY += 4;

                PrtList.Add(Tmp13);

                PrintStruct Tmp14 = new PrintStruct();
                Tmp14 = Msr.ObjectCopy(printstruct);
                Tmp14.FontSize = 10;
                Tmp14.Underline = false;
                Tmp14.Bold = false;
                Tmp14.StringLengthLimit = 14;
                Tmp14.PosY += (16 + (4 * cnt));
                Tmp14.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Manufacturer.Trim();
                
                // Manufacturer size by StrLength: 8 bytes (4 characters) at 8 point, 10 to 16
                // bytes (5 to 8 characters) at 6 point, 18 or more at 5 point. The two smaller
                // sizes also move down by 1.
                if((StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Manufacturer.Trim())>6) && (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Manufacturer.Trim())<10))
                {
                    Tmp14.FontSize = 8;
                }
                else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Manufacturer.Trim()) >= 10 && StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Manufacturer.Trim()) < 18)
                {
                    Tmp14.PosY += 1;
                    Tmp14.FontSize = 6;
                }
                else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Manufacturer.Trim()) >= 18)
                {
                    Tmp14.PosY += 1;
                    Tmp14.FontSize = 5;
                }
                Tmp14.PosX += 20;
                Tmp14.PosY += 4;
                PrtList.Add(Tmp14);

                PrintStruct Tmp15 = new PrintStruct();
                Tmp15 = Msr.ObjectCopy(printstruct);
                Tmp15.FontSize = 10;
                Tmp15.Underline = false;
                Tmp15.Bold = false;
                Tmp15.StringLengthLimit = 16;
                Tmp15.PosY += (16 + (4 * cnt));
                Tmp15.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim();

                // The Shift_JIS byte count equals the length only when every character takes one
                // byte in that encoding, as ASCII letters and digits do. Such text gets the looser
                // thresholds: 7 or 8 characters at 8 point, 9 to 12 at 6, 13 or more at 4.
                if (System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) == Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim().Length)
                {
                    if ((StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) > 12) && (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) < 18))
                    {
                        Tmp15.FontSize = 8;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) >= 18 && StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) < 26)
                    {
                        Tmp15.PosY += 1;
                        Tmp15.FontSize = 6;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) >= 26)
                    {
                        Tmp15.PosY += 1;
                        Tmp15.FontSize = 4;
                    }
                }
                else
                {
                    // Any other text steps faster: 5 characters at 8 point, 6 or 7 at 6, 8 to 10
                    // at 5, 11 to 14 at 4 and 15 or more at 3. Every size below 8 also moves down
                    // by 1.
                    if ((StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) > 8) && (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) < 12))
                    {
                        Tmp15.FontSize = 8;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) >= 12 && StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) < 16)
                    {
                        Tmp15.PosY += 1;
                        Tmp15.FontSize = 6;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) >= 16 && StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) < 22)
                    {
                        Tmp15.PosY += 1;
                        Tmp15.FontSize = 5;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) >= 22 && StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) < 30)
                    {
                        Tmp15.PosY += 1;
                        Tmp15.FontSize = 4;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Model.Trim()) >= 30)
                    {
                        Tmp15.PosY += 1;
                        Tmp15.FontSize = 3;
                    }
                }

                Tmp15.PosX += 33;
                Tmp15.PosY += 4;
                PrtList.Add(Tmp15);

                PrintStruct Tmp16 = new PrintStruct();
                Tmp16 = Msr.ObjectCopy(printstruct);
                Tmp16.FontSize = 10;
                Tmp16.Underline = false;
                Tmp16.Bold = false;
                Tmp16.StringLengthLimit = 16;
                Tmp16.PosY += (16 + (4 * cnt));
                Tmp16.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim();

                // MaskStyle in single byte text: 8 or 9 characters at 8 point, 10 to 12 at 6, 13
                // or more at 4. Other text uses the same steps as Model.
                if (System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) == Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim().Length)
                {
                    if ((StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) > 14) && (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) < 20))
                    {
                        Tmp16.FontSize = 8;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) >= 20 && StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) < 26)
                    {
                        Tmp16.PosY += 1;
                        Tmp16.FontSize = 6;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) >= 26)
                    {
                        Tmp16.PosY += 1;
                        Tmp16.FontSize = 4;
                    }
                }
                else
                {
                    if ((StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) > 8) && (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) < 12))
                    {
                        Tmp16.FontSize = 8;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) >= 12 && StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) < 16)
                    {
                        Tmp16.PosY += 1;
                        Tmp16.FontSize = 6;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) >= 16 && StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) < 22)
                    {
                        Tmp16.PosY += 1;
                        Tmp16.FontSize = 5;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) >= 22 && StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) < 30)
                    {
                        Tmp16.PosY += 1;
                        Tmp16.FontSize = 4;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskStyle.Trim()) >= 30)
                    {
                        Tmp16.PosY += 1;
                        Tmp16.FontSize = 3;
                    }
                }

                Tmp16.PosX += 50;
                Tmp16.PosY += 4;
                PrtList.Add(Tmp16);

                PrintStruct Tmp17 = new PrintStruct();
                Tmp17 = Msr.ObjectCopy(printstruct);
                Tmp17.FontSize = 10;
                Tmp17.Underline = false;
                Tmp17.Bold = false;
                Tmp17.StringLengthLimit = 10;
                Tmp17.PosY += (16 + (4 * cnt));
                Tmp17.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim();

                // MaskSize in single byte text: 5 characters at 8 point, 6 to 16 at 6, 17 or more
                // at 4. Other text: 3 characters at 8 point, 4 or 5 at 6, 6 to 11 at 4, 12 or more
                // at 3.
                if (System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim()) == Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim().Length)
                {
                    if ((StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim()) > 8) && (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim()) < 12))
                    {
                        Tmp17.FontSize = 8;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim()) >= 12 && StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim()) < 34)
                    {
                        Tmp17.PosY += 1;
                        Tmp17.FontSize = 6;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim()) >= 34)
                    {
                        Tmp17.PosY += 1;
                        Tmp17.FontSize = 4;
                    }
                }
                else
                {
                    if ((StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim()) > 4) && (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim()) < 8))
                    {
                        Tmp17.FontSize = 8;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim()) >= 8 && StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim()) < 12)
                    {
                        Tmp17.PosY += 1;
                        Tmp17.FontSize = 6;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim()) >= 12 && StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim()) < 24)
                    {
                        Tmp17.PosY += 1;
                        Tmp17.FontSize = 4;
                    }
                    else if (StrLength(Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].MaskSize.Trim()) >= 24)
                    {
                        Tmp17.PosY += 1;
                        Tmp17.FontSize = 3;
                    }
                }
                Tmp17.PosX += 66;
                Tmp17.PosY += 4;
                PrtList.Add(Tmp17);

                // Each test's overall fit factor is formatted as on the single card, trimmed, and
                // printed at X 78 with limit 14.
                double f = Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].OverallFitFactor;
                string FFStr = "";
                if (f >= 99999999.5)
                {
                    FFStr = FitFactors.SimpleFormat(f, Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Class, false);
                }
                else if (f < 1)
                {
                    FFStr = FitFactors.DetailedFormat(f, Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Class, false);
                }
                else
                {
                    FFStr = FitFactors.SimpleFormat(f, Msr.DbClone.FitTest_Data[PrtItemNo[cnt]].Class, false);
                }

                PrintStruct Tmp18 = new PrintStruct();
                Tmp18 = Msr.ObjectCopy(printstruct);
                Tmp18.FontSize = 10;
                Tmp18.Underline = false;
                Tmp18.Bold = false;
                Tmp18.StringLengthLimit = 14;
                Tmp18.PosY += (16 + (4 * cnt));
                Tmp18.PrintStr = FFStr.Trim();
                
                Tmp18.PosX += 76;
                Tmp18.PosY += 4;
                PrtList.Add(Tmp18);
            }

            // Restores BasePosX for the protocol and method lines at +38.
            printstruct.PosX = BasePosX;

            //プロトコル名
            PrintStruct Tmp31 = new PrintStruct();
            Tmp31 = Msr.ObjectCopy(printstruct);
            Tmp31.FontSize = 12;
            Tmp31.Underline = false;
            Tmp31.TextAlign = 2;

            // The protocol name of the first test goes on row +42 in 12 point with TextAlign 2.
            // The group shares this name by the way it was built.
            Tmp31.PrintStr = Msr.DbClone.FitTest_Data[PrtItemNo[0]].ProtocolName;
            Tmp31.PosY += 42;
            Tmp31.PosX += 38;
            PrtList.Add(Tmp31);

            PrintStruct Tmp32 = new PrintStruct();
            Tmp32 = Msr.ObjectCopy(printstruct);
            Tmp32.FontSize = 12;
            Tmp32.Underline = false;
            Tmp32.TextAlign = 2;
            // The method text on row +46 is the last entry and sets AfterNewPage, so each group's
            // card ends its page.
            Tmp32.PrintStr = Properties.Resources.PrintPmp_QNFT_using_AccuFit9000;
            Tmp32.PosY += 46;
            Tmp32.PosX += 38;
            Tmp32.AfterNewPage = true;
            PrtList.Add(Tmp32);

            return true;
        }

        /// <summary>
        /// Returns the byte count of Str in the UNICODE encoding, which .NET maps to UTF-16, so
        /// each UTF-16 unit counts two: "ABC" gives 6 and a 9 character value gives 18. Every byte
        /// threshold the callers use therefore means half as many characters. A null Str makes
        /// GetByteCount throw ArgumentNullException.
        /// </summary>
        private static int StrLength(String Str)
        {
            return Encoding.GetEncoding("UNICODE").GetByteCount(Str);
        }

        //------------------------------------------
        //People Due Report 
        //------------------------------------------

        private static bool PeopleDuePastCreate(List<int> ItemList, DueReportEnum DueKind)
        {
            // 一時保存
            StorageFitTest_Data = new List <FitTest_Datas>(Msr.DbClone.FitTest_Data );
            // Replaces Msr.DbClone.FitTest_Data with a new list built from Msr.Db1.FitTest_Data,
            // after the current list was saved in StorageFitTest_Data above. The swap must come
            // before the extraction, which counts Msr.Db1's records but reads Msr.DbClone's, so
            // both must agree in length and order. ListExtractDueItem then indexes this list.
            Msr.DbClone.FitTest_Data = new List<FitTest_Datas>(Msr.Db1.FitTest_Data);

            //リストへのコピー
            PeopleDuePastCreateExtract(ItemList, DueKind);


            //初期化
            PrtList.Clear();

            PrtPageLineVol = 24;
            // The rows come from ListExtractDueItem, not ItemList. ItemList holds people indexes,
            // and the report prints the fit tests matched to those people.
            PrtItemVol = ListExtractDueItem.Count;

            PrtItemCnt = 0;

            {
                bool b = true;
                // Same page loop as the daily checks: the data call looks for a remaining item
                // before each row.
                do
                {
                    b = PeopleDuePastCreateData(ListExtractDueItem);    //データの作成

                    // Each page's title text comes from DueKind.
                    PeopleDuePastCreateTitle(DueKind);              //タイトルの作成

                } while (!b);
            }

            //変数はもとに戻す
            Msr.DbClone.FitTest_Data = new List<FitTest_Datas>(StorageFitTest_Data);

            return true;
        }

        /// <summary>
        /// Appends headings at Y 57 over the six due report columns at X 30, 55, 81, 107, 134 and
        /// 163, then the date at (40, 37) and the title at (95, 42). Unlike the other title
        /// methods, the date and title here are copied from the heading template, so both stay bold
        /// with TextAlign 1.
        /// </summary>
        private static void PeopleDuePastCreateTitle(DueReportEnum DueKind)
        {
            //設定関数の初期化
            PrintStruct printstruct = new PrintStruct();


            //下地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = 0;
            printstruct.PosY = 57;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = true;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            PrintStruct Tmp1 = new PrintStruct();
            Tmp1 = Msr.ObjectCopy(printstruct);
            Tmp1.PrintStr = Properties.Resources.PrintPmp_LAST_NAME;
            Tmp1.PosX = 30;
            PrtList.Add(Tmp1);

            PrintStruct Tmp2 = new PrintStruct();
            Tmp2 = Msr.ObjectCopy(printstruct);
            Tmp2.PrintStr = Properties.Resources.PrintPmp_FIRST_NAME;
            Tmp2.PosX = 55;
            PrtList.Add(Tmp2);

            PrintStruct Tmp3 = new PrintStruct();
            Tmp3 = Msr.ObjectCopy(printstruct);
            Tmp3.PrintStr = Properties.Resources.PrintPmp_ID_NUMBER;
            Tmp3.PosX = 81;
            PrtList.Add(Tmp3);

            PrintStruct Tmp4 = new PrintStruct();
            Tmp4 = Msr.ObjectCopy(printstruct);
            Tmp4.PrintStr = Properties.Resources.PrintPmp_COMPANY;
            Tmp4.PosX = 107;
            PrtList.Add(Tmp4);

            PrintStruct Tmp5 = new PrintStruct();
            Tmp5 = Msr.ObjectCopy(printstruct);
            Tmp5.PrintStr = Properties.Resources.PrintPmp_RESPIRATOR;
            Tmp5.PosX = 134;
            PrtList.Add(Tmp5);

            PrintStruct Tmp6 = new PrintStruct();
            Tmp6 = Msr.ObjectCopy(printstruct);
            Tmp6.PrintStr = Properties.Resources.PrintPmp_DUE_DATE;
            Tmp6.PosX = 163;
            PrtList.Add(Tmp6);

            //----------------------------------
            //日付の作成
            //----------------------------------
            PrintStruct Tmp7 = new PrintStruct();
            // The date copies the heading template and turns underline off. The title below keeps
            // it.
            Tmp7 = Msr.ObjectCopy(printstruct);
            Tmp7.PrintStr = Msr.MakeDateStr(DateTime.Now);
            Tmp7.PosX = 40;
            Tmp7.PosY = 37;            
            Tmp7.FontSize = 10;
            Tmp7.Underline = false;           
            PrtList.Add(Tmp7);

            //----------------------------------
            //タイトルの作成
            //----------------------------------
            PrintStruct Tmp8 = new PrintStruct();
            Tmp8 = Msr.ObjectCopy(printstruct);
            // Next_Due picks the next due title. Any other DueKind value gives the past due title.
            if(DueKind == DueReportEnum.Next_Due)
            {
                Tmp8.PrintStr = Properties.Resources.PrintPmp_NEXT_DUE_REPORT;
            }
            else
            {
                Tmp8.PrintStr = Properties.Resources.PrintPmp_PAST_DUE_REPORT;
            }
            
            Tmp8.PosX = 95;
            Tmp8.PosY = 42;            
            Tmp8.FontSize = 12;
            // The title is the page's last entry and the only one with AfterNewPage and
            // AfterFooterLine set.
            Tmp8.AfterNewPage = true;
            Tmp8.AfterFooterLine = true;
            PrtList.Add(Tmp8);
        }

        /// <summary>
        /// Adds one page of due rows. ItemList here is ListExtractDueItem, which indexes
        /// Msr.DbClone.FitTest_Data, so names, company and description come from the fit test
        /// record, not People_Data. Like Daily_CheckCreateData, it looks for a remaining item
        /// before each row and returns true only when a row finds none.
        /// </summary>
        private static bool PeopleDuePastCreateData(List<int> ItemList)
        {
            bool JobExitFlag = false;

            //設定関数の初期化
            PrintStruct printstruct = new PrintStruct();


            //下地の設定
            printstruct.PrintStr = "";
            printstruct.PosX = 0;
            printstruct.PosY = 57;
            printstruct.ForeColor = Color.Black;
            printstruct.Font = Msr.SetteingFont;
            printstruct.FontSize = 8;
            printstruct.Underline = false;
            printstruct.Bold = true;
            printstruct.Diagonal = false;
            printstruct.TextAlign = 1;
            printstruct.AfterFooterLine = false;
            printstruct.AfterNewPage = false;

            int LineCnt = 0;

            //ループ
            do
            {
                if (PrtItemCnt < PrtItemVol)
                {
                    // Rows sit at 65 + 7 × LineCnt, as in the other list reports.
                    int idx = ItemList[PrtItemCnt];

                    //下地の設定
                    printstruct.PosY = 65 + LineCnt * 7;

                    //------------------------------------------
                    //項目1:LAST_NAME
                    //------------------------------------------
                    PrintStruct Tmp1 = new PrintStruct();
                    Tmp1 = Msr.ObjectCopy(printstruct);
                    Tmp1.PrintStr = Msr.DbClone.FitTest_Data[idx].LastName;
                    Tmp1.PosX = 30;
                    PrtList.Add(Tmp1);

                    //------------------------------------------
                    //項目2:FIRST_NAME
                    //------------------------------------------
                    PrintStruct Tmp2 = new PrintStruct();
                    Tmp2 = Msr.ObjectCopy(printstruct);
                    Tmp2.PrintStr = Msr.DbClone.FitTest_Data[idx].FirstName;
                    Tmp2.PosX = 55;
                    PrtList.Add(Tmp2);

                    //------------------------------------------
                    //項目3:ID_NUMBER
                    //------------------------------------------
                    PrintStruct Tmp3 = new PrintStruct();
                    Tmp3 = Msr.ObjectCopy(printstruct);
                    Tmp3.PrintStr = Msr.DbClone.FitTest_Data[idx].IdNumber;
                    Tmp3.PosX = 81;
                    PrtList.Add(Tmp3);

                    //------------------------------------------
                    //項目4:COMPANY
                    //------------------------------------------
                    PrintStruct Tmp4 = new PrintStruct();
                    Tmp4 = Msr.ObjectCopy(printstruct);
                    Tmp4.PrintStr = Msr.DbClone.FitTest_Data[idx].Company;
                    Tmp4.PosX = 107;
                    PrtList.Add(Tmp4);

                    //------------------------------------------
                    // 項目5　RESPIRATOR DESCRIPTION
                    //------------------------------------------
                    String Description = Msr.DbClone.FitTest_Data[idx].Description;
                    // The description is split after 15 characters, as in the respirator list, but
                    // in the column at X 134. A null or empty description adds nothing.
                    int PosChar = 15;
                    string Line1, Line2;

                    if (!string.IsNullOrEmpty(Description))
                    {
                        if (Description.Length > PosChar)
                        {
                            Line1 = Description.Substring(0, PosChar);
                            Line2 = Description.Substring(PosChar, Description.Length - PosChar);

                            PrintStruct Tmp5 = new PrintStruct();
                            Tmp5 = Msr.ObjectCopy(printstruct);
                            Tmp5.PrintStr = Line1;
                            Tmp5.PosX = 134;
                            Tmp5.PosY -= 1;
                            PrtList.Add(Tmp5);

                            Tmp5 = new PrintStruct();
                            Tmp5 = Msr.ObjectCopy(printstruct);
                            Tmp5.PrintStr = Line2;
                            Tmp5.PosX = 134;
                            Tmp5.PosY += 2;
                            PrtList.Add(Tmp5);
                        }
                        else
                        {
                            PrintStruct Tmp5 = new PrintStruct();
                            Tmp5 = Msr.ObjectCopy(printstruct);
                            Tmp5.PrintStr = Description;
                            Tmp5.PosX = 134;
                            PrtList.Add(Tmp5);
                        }
                    }

                    //------------------------------------------
                    //項目6:DUE_DATE
                    //------------------------------------------
                    PrintStruct Tmp6 = new PrintStruct();
                    Tmp6 = Msr.ObjectCopy(printstruct);

                    // DueDate passes through Msr.MakeDateStrFromStr. It is the same stored string
                    // the extraction parsed with DateTime.Parse.
                    Tmp6.PrintStr = Msr.MakeDateStrFromStr(Msr.DbClone.FitTest_Data[idx].DueDate);
                    Tmp6.PosX = 163;
                    PrtList.Add(Tmp6);

                    //処理1ページの行数の終了チェック
                    PrtItemCnt++;
                    // No end check follows the advance. The next pass of the loop finds whether an
                    // item is left.
                    LineCnt++;
                }
                else
                {
                    JobExitFlag = true;
                    break;
                }


            } while (LineCnt < PrtPageLineVol);

            return JobExitFlag;
        }

        /// <summary>
        /// Fills ListExtractDueItem with the indexes of fit tests that belong to the chosen people
        /// and fall on the requested side of the current time. A test belongs to a person when ID
        /// number, first name, last name and middle name are equal as ordinal strings. Results
        /// follow ItemList order and, within a person, fit test order, so a person listed twice
        /// gets every test twice. It returns true in every case.
        /// </summary>
        private static bool PeopleDuePastCreateExtract(List <int> ListPeopleNo,DueReportEnum DueKind)
        {
            bool JobExitFlag = true;

            //Peopleデータベースに存在する項目を取り出し保存を行う
            ListExtractDueItem = new List<int>();
            ListExtractDueItem.Clear();

            //Peopleデータベースよりチェック対象データ
            for (int cnt=0;cnt<ListPeopleNo.Count;cnt++)
            {
                int idx = ListPeopleNo[cnt];
                // People fields come from Msr.DbClone.People_Data, which PeopleDuePastCreate does
                // not replace.
                String P_IdNumber = Msr.DbClone.People_Data[idx].IdNumber;
                String P_FirstName = Msr.DbClone.People_Data[idx].FirstName;
                String P_LastName = Msr.DbClone.People_Data[idx].LastName;
                String P_MiddleName = Msr.DbClone.People_Data[idx].MiddleName;

                //Fit Testデータベースとチェックを行う
                for(int cnt1=0;cnt1<Msr.Db1.FitTest_Data.Count;cnt1++)
                {
                    // The loop bound is Msr.Db1's count while the reads use Msr.DbClone. The
                    // caller has just rebuilt Msr.DbClone's list from Msr.Db1's, so the two agree.
                    String F_IdNumber = Msr.DbClone.FitTest_Data[cnt1].IdNumber;
                    String F_FirstName = Msr.DbClone.FitTest_Data[cnt1].FirstName;
                    String F_LastName = Msr.DbClone.FitTest_Data[cnt1].LastName;
                    String F_MiddleName = "";
                    // Under the Japanese setting the test's middle name is not read and counts as
                    // empty. Only a person whose MiddleName is also empty then matches, because a
                    // null MiddleName is not equal to an empty string.
                    if (Msr.Setting.LangKind == Language.Japanese)
                    {
                        F_MiddleName = "";
                    }
                    else
                    {
                        F_MiddleName = Msr.DbClone.FitTest_Data[cnt1].MiddleName;
                    }

                    if ((F_IdNumber == P_IdNumber) && (F_FirstName == P_FirstName) &&
                        (F_LastName == P_LastName) && (F_MiddleName == P_MiddleName))
                    {
                        String Due = Msr.DbClone.FitTest_Data[cnt1].DueDate;

                        DateTime date;
                        try
                        {
                            // DateTime.Parse reads the text under the current culture. A due date
                            // that does not parse drops this test, and the loop moves on to the
                            // next one.
                            date = System.DateTime.Parse(Due);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        // Both comparisons are strict, so a date equal to the current time is in
                        // neither list. A date with no time of day parses to midnight, so a test
                        // due today counts as past due once the day has begun.
                        if (((DueKind == DueReportEnum.Next_Due) && (date > System.DateTime.Now)) ||
                            ((DueKind == DueReportEnum.Past_Due) && (date < System.DateTime.Now)))
                        {
                            ListExtractDueItem.Add(cnt1);
                        }
                    }
                }
            }
            return JobExitFlag;
        }
    }
}
