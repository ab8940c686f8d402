using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Linq;

namespace MaskFit02
{
    /// <summary>
    /// 社内未構成のプリント
    /// </summary>
    public class PrintDoc1
    {
        /// <summary>
        /// プリントドキュメント
        /// </summary>
        public static PrintDocument printDocument1;

        public static PrintPreviewDialog PrintPreviewDialog1 = new PrintPreviewDialog();

        public static int PrintOutItemCnt = 0;

        public static int PrintPageCnt = 0;

        public PrintDoc1()
        {
            PrintPageInit();
        }
        /// <summary>
        /// プリントページ終了
        /// </summary>
        public static void DeInit()
        {
            PrintPageExit();
        }
        /// <summary>
        /// プリントページ終了
        /// </summary>
        public static void PrintPageExit()
        {
            if (printDocument1 != null)
            {
                printDocument1.Dispose();
            }
            if (PrintPreviewDialog1 != null)
            {
                PrintPreviewDialog1.Dispose();
            }
        }
        /// <summary>
        /// プレヴュー
        /// </summary>
        /// <param name="CopyFlg"></param>
        /// <param name="PrinterSele"></param>
        /// <param name="ParentFormWindowState"></param>
        public static void Preview(bool CopyFlg, int PrinterSele, FormWindowState ParentFormWindowState)
        {
            PrintPagePreview(CopyFlg, PrinterSele, ParentFormWindowState);
        }
        /// <summary>
        /// プリント
        /// </summary>
        /// <param name="CopyFlg"></param>
        /// <param name="PrinterSele"></param>
        public static void Print(bool CopyFlg, int PrinterSele)
        {
            PrintPage(CopyFlg, PrinterSele);
        }
        /// <summary>
        /// プリント初期処理。
        /// </summary>
        public static void PrintPageInitLandscape(bool Landscape)
        {
            printDocument1.DefaultPageSettings.Landscape = Landscape;    //プリント方向
        }
        /// <summary>
        /// プリントページ初期
        /// </summary>
        public static void PrintPageInit()
        {
            PrintOutItemCnt = 0;
            PrintPageCnt = 0;
            // The earlier document is disposed before it is replaced.
            printDocument1?.Dispose();
            printDocument1 = new PrintDocument();
            foreach (PaperSize wPs in printDocument1.PrinterSettings.PaperSizes)
            {
                // Letter is used only if the default printer offers it. If it does not, the
                // printer's default paper size stays.
                if (wPs.Kind == PaperKind.Letter)     //レター用紙
                {
                    printDocument1.DefaultPageSettings.PaperSize = wPs;
                    break;
                }
            }
            // Card pages print landscape and reports print portrait. The style is read when the
            // document is built, so it must be set before the constructor or PrintPageInit runs.
            if (Msr.PrintStyleKind == PrintStyleKindEnum.Test_Card)
            {
                printDocument1.DefaultPageSettings.Landscape = true;    //プリント方向
            }
            else
            {
                printDocument1.DefaultPageSettings.Landscape = false;    //プリント方向
            }
            //印刷処理ルーチン割当
            printDocument1.PrintPage += new PrintPageEventHandler(printDocument1_PrintPage);
        }
        /// <summary>
        /// プリントページ
        /// </summary>
        public static void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            //PrintPmpクラスのPrtListに格納すされたデータをプリントアウト・ページング

            Graphics g = e.Graphics;

            // Item positions, widths and the footer line are page millimetres, drawn in device units
            // (Mm to the millimetre): Mono's libgdiplus places text in its device units whatever
            // PageUnit says, while lines and clip boxes follow PageUnit. A printer's device units are
            // points; a preview draws into a page image of DpiX pixels to the inch. On a printer,
            // libgdiplus lays text out at 96 units to the inch, so the page is drawn there in 96ths
            // of an inch scaled to points: text prints at its size and breaks as in the preview.
            bool wPreview = ((PrintDocument)sender).PrintController.IsPreview;
            g.PageUnit = wPreview ? GraphicsUnit.Pixel : GraphicsUnit.Point;
            if (!wPreview)
            {
                // Every page of a print job draws on the same Graphics, so the scale is set anew.
                g.ResetTransform();
                g.ScaleTransform(72f / 96, 72f / 96);
            }
            float Mm = (wPreview ? g.DpiX : 96) / 25.4f;

            System.Drawing.SolidBrush br;
            System.Drawing.Font ft;
            System.Drawing.FontStyle fstyle;
            System.Drawing.PointF drawPoint;

            System.Drawing.StringFormat sf = new System.Drawing.StringFormat();

            PrintStruct wS;
            do
            {
                wS = new PrintStruct();
                // PrintOutItemCnt carries over between PrintPage calls, so each page resumes at
                // the first item not yet drawn. An empty PrtList throws here, because at least one
                // item is always read.
                wS = PrintPmp.PrtList[PrintOutItemCnt];     //プリント要素データーリスト

                if (wS.Bold == true)
                {
                    fstyle = System.Drawing.FontStyle.Bold;     //太字
                }
                else
                {
                    fstyle = System.Drawing.FontStyle.Regular;  //標準
                }
                if (wS.Diagonal == true)
                {
                    fstyle |= System.Drawing.FontStyle.Italic;  //斜体
                }
                if (wS.Underline == true)
                {
                    fstyle |= System.Drawing.FontStyle.Underline;   //下線
                }


                ft = new System.Drawing.Font(wS.Font, wS.FontSize, fstyle);     //フォント・フォント名,フォントサイズ,フォントスタイル
                br = new System.Drawing.SolidBrush(wS.ForeColor);     //ブラシ・文字の色
                //文字列揃え

                if (wS.TextAlign == 1)     //文字列揃え・左揃え
                {
                    sf.Alignment = StringAlignment.Near;
                }
                else if (wS.TextAlign == 0)     //文字列揃え・右揃え
                {
                    sf.Alignment = StringAlignment.Far;
                }
                else     //文字列揃え・センター
                {
                    sf.Alignment = StringAlignment.Center;
                }

                if (wS.StringLengthLimit > 0)     //文字列長制限
                {
                    SizeF wSzF = g.MeasureString(wS.PrintStr, ft);
                    sf.Trimming = StringTrimming.Character;    //規定長を超える文字列は文字単位で切り捨てる。
                    // The clip box is StringLengthLimit millimetres wide and one measured line
                    // high, so text past the limit is cut at a character, and any second line
                    // falls outside the box.
                    System.Drawing.RectangleF wR = new System.Drawing.RectangleF(wS.PosX * Mm, wS.PosY * Mm, wS.StringLengthLimit * Mm, wSzF.Height);
                    g.DrawString(wS.PrintStr, ft, br, wR, sf);     //文字列描画
                }
                else    //文字列・行長制限無し
                {
                    drawPoint = new System.Drawing.PointF(wS.PosX * Mm, wS.PosY * Mm);
                    g.DrawString(wS.PrintStr, ft, br, drawPoint, sf);     //文字列描画
                }
                ft.Dispose();
                br.Dispose();

                if (wS.AfterFooterLine == true)     //フッター線・フラグ
                {
                    // The footer line runs across the page at 265 mm from the top, from 5 mm to
                    // 210 mm, which suits portrait Letter (about 216 x 279 mm).
                    g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), 5 * Mm, 265 * Mm, 210 * Mm, 265 * Mm);
                }



                PrintOutItemCnt = PrintOutItemCnt + 1;
            }
            while (!(PrintOutItemCnt >= PrintPmp.PrtList.Count || wS.AfterNewPage == true));    //改ページフラグ勘案

            PrintPageCnt = PrintPageCnt + 1;

            //改ページ
            if (PrintOutItemCnt >= PrintPmp.PrtList.Count)
            {
                e.HasMorePages = false;
                PrintOutItemCnt = 0;
                PrintPageCnt = 0;
            }
            else
            {
                e.HasMorePages = true;

            }
            // The Graphics object belongs to the print controller, which ends the page with it (Mono
            // crashes in cairo_show_page if it was disposed here).
        }
        /// <summary>
        /// プリント
        /// </summary>
        /// <param name="CopyFlg"></param>
        /// <param name="PrinterSele"></param>
        public static void PrintPage(bool CopyFlg, int PrinterSele)
        {
            PrintDialog wP = new PrintDialog();
            wP.Document = printDocument1;
            if (CopyFlg == true)     //コピー部数
            {
                // The copy count is cast to short, so a setting above 32767 does not keep its
                // value.
                wP.PrinterSettings.Copies = (short)Msr.Setting.PrintCoppies;
            }
            if (PrinterSele == 0)     //テストレポート
            {
                // An empty saved name leaves the dialog on its default printer.
                if (!string.IsNullOrEmpty(Msr.Setting.ReportPrinter))     //前回使ったプリンタ
                {
                    wP.PrinterSettings.PrinterName = Msr.Setting.ReportPrinter;      //テストレポート印刷プリンター指定
                }
            }
            else     //テストカード
            {
                if (!string.IsNullOrEmpty(Msr.Setting.CardPrinter))     //前回使ったプリンタ
                {
                    wP.PrinterSettings.PrinterName = Msr.Setting.CardPrinter;         //テストカード印刷プリンター指定
                }
            }
            wP.UseEXDialog = true;     //新タイプ・印刷ダイアログ

            // The saved printer names are updated only on OK, and the settings file is written
            // before printing, so the choice is kept even if printing fails afterwards.
            if (wP.ShowDialog() == DialogResult.OK)     //プリンタ切り替え考慮
            {
                if (PrinterSele == 0)     //テストレポート
                {
                    Msr.Setting.ReportPrinter = wP.PrinterSettings.PrinterName;      //テストレポート印刷プリンター指定
                }
                else
                {
                    Msr.Setting.CardPrinter = wP.PrinterSettings.PrinterName;         //テストカード印刷プリンター指定
                }
                Settings.FileWrite(Msr.SettingFullPassFileName);

                printDocument1.Print();
            }
            wP.Dispose();
        }
        /// <summary>
        /// プレビュー
        /// </summary>
        /// <param name="CopyFlg">コピーフラグ</param>
        /// <param name="PrinterSele">プリンタの選択</param>
        public static void PrintPagePreview(bool CopyFlg, int PrinterSele, FormWindowState ParentFormWindowState)
        {
            // A new dialog is made for every preview: the one before is disposed here, the last one
            // in PrintPageExit.
            PrintPreviewDialog1.Dispose();
            PrintPreviewDialog1 = new PrintPreviewDialog();
            if (CopyFlg == true)     //コピー部数
            {
                printDocument1.PrinterSettings.Copies = (short)Msr.Setting.PrintCoppies;
            }


            PrintPreviewDialog1.Document = printDocument1;
            if (PrinterSele == 0)     //テストレポート
            {
                if (!string.IsNullOrEmpty(Msr.Setting.ReportPrinter))     //前回使ったプリンタ
                {
                    PrintPreviewDialog1.Document.PrinterSettings.PrinterName = Msr.Setting.ReportPrinter;      //テストレポート印刷プリンター指定
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(Msr.Setting.CardPrinter))     //前回使ったプリンタ
                {
                    PrintPreviewDialog1.Document.PrinterSettings.PrinterName = Msr.Setting.CardPrinter;         //テストカード印刷プリンター指定

                }
            }

            PrintPreviewDialog1.PrintPreviewControl.Zoom = 0.7;
            try
            {
                // One preview column per ten items, by integer division: 25 items give 2 columns,
                // and fewer than 10 give 1 (Windows refuses 0 by throwing; Mono shows no page).
                PrintPreviewDialog1.PrintPreviewControl.Columns = Math.Max(1, PrintPmp.PrtItemCnt / 10);
            }
            catch
            {
                PrintPreviewDialog1.PrintPreviewControl.Columns = 1;
            }
            PrintPreviewDialog1.PrintPreviewControl.Rows = 2;
            if (ParentFormWindowState == FormWindowState.Maximized)     //全画面表示
            {
                PrintPreviewDialog1.WindowState = FormWindowState.Maximized;     //全画面表示
            }
            else
            {
                PrintPreviewDialog1.WindowState = FormWindowState.Normal;     //標準
                PrintPreviewDialog1.Size = new System.Drawing.Size(600, 850);      //プリプレヴューのウインドウサイズ指定
            }
            PrintPreviewDialog1.FormBorderStyle = FormBorderStyle.FixedDialog;      //固定
            PrintPreviewDialog1.StartPosition = FormStartPosition.CenterScreen;      //起動位置
            PrintPreviewDialog1.ShowDialog();
        }
    }
}
