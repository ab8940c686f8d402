using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MaskFit02;
using Xunit;

namespace MaskFit02.Tests
{
    /// <summary>
    /// Reports: the PrintData screen hands the checked rows to PrintPmp and PrintDoc1.
    /// </summary>
    public class PrintDataTests
    {
        private static readonly string Sn = "S" + Guid.NewGuid().ToString("N").Substring(0, 10);

        private static string Due(int Years) => DateTime.Now.AddYears(Years).ToString("yyyy-MM-dd");

        private static FitTest_Datas Test(People_Datas p, Respirator_Datas r, string DueDate) => new FitTest_Datas
        {
            Manufacturer = r.Manufacturer, Model = r.Model, MaskStyle = r.MaskStyle, MaskSize = "M", Description = r.Description,
            FirstName = p.FirstName, MiddleName = p.MiddleName, LastName = p.LastName, IdNumber = p.IdNumber,
            TestDate = DateTime.Now.ToString("yyyy-MM-dd"), DueDate = DueDate, ProtocolName = "P1", SerialNumber = Sn,
            Exercise1 = "Normal breathing", MaskSample1 = 40, FitFactor1 = 250, Pass1 = true, OverallFitFactor = 250, OverallPass = true,
        };

        /// <summary>
        /// Runs a PrintData screen on a database of the demo people, respirators and protocols (the
        /// second protocol's second exercise excluded), Doe's fit tests due in a year (0) and a year ago (1), Smith's due in a year (2), and two
        /// daily checks. Returns the texts of the pages.
        /// </summary>
        private static void Run(Action<PrintData, DatabaseClass> Body)
        {
            DatabaseClass saved = Msr.Db1, savedClone = Msr.DbClone;
            PrintStyleKindEnum savedStyle = Msr.PrintStyleKind;
            DatabaseClass d = new DatabaseClass();
            DatabaseAddClass.DatabaseAdd_People(ref d);
            DatabaseAddClass.DatabaseAdd_Respirator(ref d);
            DatabaseAddClass.DatabaseAdd_Protocol(ref d);
            d.Protocol_Data[1].Exclude2 = true;
            d.FitTest_Data.Add(Test(d.People_Data[0], d.Respirator_Data[0], Due(1)));
            d.FitTest_Data.Add(Test(d.People_Data[0], d.Respirator_Data[0], Due(-1)));
            d.FitTest_Data.Add(Test(d.People_Data[1], d.Respirator_Data[0], Due(1)));
            d.Daily_Data.Add(new Daily_Datas { SerialNumber = "S100", Date = Due(0), Particle = 3000, MaximumFitFactor = 12000 });
            d.Daily_Data.Add(new Daily_Datas { SerialNumber = Sn, Date = Due(0), Particle = 4000, MaximumFitFactor = 15000 });
            Msr.Db1 = d;
            Msr.MonthStrMake();
            try
            {
                using (PrintData f = new PrintData())
                {
                    f.Show();
                    Application.DoEvents();
                    Body(f, d);
                    f.Close();
                }
            }
            finally
            {
                Msr.Db1 = saved;
                Msr.DbClone = savedClone;
                Msr.PrintStyleKind = savedStyle;
            }
        }

        private static T Ctl<T>(Form f, string Name) where T : Control => (T)f.Controls.Find(Name, true).Single();

        /// <summary>
        /// Checks the rows on the tab, clicks the button, closes the window it opens and returns
        /// that window's title; PrtTexts then holds the texts of the pages.
        /// </summary>
        private static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => All(x).Prepend(x));

        private static string Click(PrintData f, int TabNo, string Button, params int[] Rows)
        {
            Ctl<TabControl>(f, "tabControl1").SelectedIndex = TabNo;
            ListView lv = Ctl<ListView>(f, "listView" + (TabNo + 1));
            foreach (ListViewItem it in lv.Items)
            {
                it.Checked = Rows.Contains(it.Index);
            }
            string closed = null;
            Timer t = new Timer { Interval = 300 };
            t.Tick += (s, e) =>
            {
                foreach (Form o in Application.OpenForms.Cast<Form>().Where(o => o != f && o.Modal).ToList())
                {
                    closed = o.Text;
                    Button ok = All(o).OfType<Button>().FirstOrDefault(b => b.Text == "OK" && Button == "button2");
                    if (ok != null) ok.PerformClick(); else o.Close();
                }
            };
            t.Start();
            Ctl<Button>(f, Button).PerformClick();
            t.Stop();
            return closed;
        }

        private static List<string> PrtTexts => PrintPmp.PrtList.Select(p => p.PrintStr).ToList();

        /// <summary>
        /// Draws only the items with a length limit into preview pages, as the preview does, and
        /// tells whether any of them left ink on a page.
        /// </summary>
        private static bool LimitedItemsShowInPreview()
        {
            PrintPmp.PrtList.RemoveAll(p => p.StringLengthLimit <= 0);
            PreviewPrintController c = new PreviewPrintController();
            PrintDoc1.printDocument1.PrintController = c;
            PrintDoc1.printDocument1.Print();
            Bitmap b = (Bitmap)c.GetPreviewPageInfo()[0].Image;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                    if (b.GetPixel(x, y).GetBrightness() < 0.5) return true;
            return false;
        }

        [Fact]
        public void EachTabPreviewsTheCheckedRecordsOnly()
        {
            Run((f, d) =>
            {
                string[][] Want = {
                    new[] { d.People_Data[1].LastName, d.People_Data[0].LastName },
                    new[] { d.Respirator_Data[1].Model, d.Respirator_Data[0].Model },
                    new[] { d.Protocol_Data[1].ProtocolName, d.Protocol_Data[0].ProtocolName },
                    new[] { d.FitTest_Data[2].IdNumber, d.FitTest_Data[0].IdNumber },
                    new[] { Sn, "S100" } };
                for (int TabNo = 0; TabNo < 5; TabNo++)
                {
                    int Row = TabNo == 3 ? 2 : 1;
                    PrintPreviewDialog Before = PrintDoc1.PrintPreviewDialog1;
                    Assert.NotNull(Click(f, TabNo, "button1", Row));
                    // The dialog of the preview before is disposed, not left to the finalizer.
                    Assert.True(Before.IsDisposed);
                    Assert.Contains(Want[TabNo][0], PrtTexts);
                    Assert.DoesNotContain(Want[TabNo][1], PrtTexts);
                    Assert.Equal(TabNo == 3, PrtTexts.Contains(Properties.Resources.PrintPmp_FIT_TEST_REPORT));
                    Assert.False(PrintDoc1.printDocument1.DefaultPageSettings.Landscape);
                    if (TabNo == 2)
                    {
                        // The EXCLUDE column marks the excluded second exercise only.
                        float[] Rows = PrintPmp.PrtList.Where(p => p.PosX == 85 && p.PosY >= 65).Select(p => p.PosY).ToArray();
                        Assert.Equal(new[] { Rows[1] }, PrintPmp.PrtList.Where(p => p.PrintStr.Trim() == "*").Select(p => p.PosY));
                    }
                    // The respirators' model and style, the fit test report's header values.
                    Assert.True(TabNo % 2 == 0 || LimitedItemsShowInPreview());
                }

                // Cards print landscape, one card per test, or one per person and protocol.
                Ctl<RadioButton>(f, "radioButton5").Checked = true;
                Click(f, 3, "button1", 0, 1, 2);
                Assert.Equal(PrintStyleKindEnum.Test_Card, Msr.PrintStyleKind);
                Assert.True(PrintDoc1.printDocument1.DefaultPageSettings.Landscape);
                Assert.Equal(3, PrintPmp.PrtList.Count(p => p.AfterNewPage));
                Assert.True(LimitedItemsShowInPreview());
                Ctl<CheckBox>(f, "checkBox1").Checked = true;
                Click(f, 3, "button1", 0, 1, 2);
                Assert.Equal(2, PrintPmp.PrtList.Count(p => p.AfterNewPage));
                Assert.True(LimitedItemsShowInPreview());
            });
        }

        [Fact]
        public void DueStylesPickTheCheckedPeoplesTestsByDueDate()
        {
            Run((f, d) =>
            {
                string Next = Msr.MakeDateStrFromStr(Due(1)), Past = Msr.MakeDateStrFromStr(Due(-1));
                Ctl<RadioButton>(f, "radioButton2").Checked = true;
                Click(f, 0, "button1", 0);
                Assert.Contains(Properties.Resources.PrintPmp_NEXT_DUE_REPORT, PrtTexts);
                Assert.Equal(1, PrtTexts.Count(s => s == Next));
                Assert.DoesNotContain(Past, PrtTexts);

                Ctl<RadioButton>(f, "radioButton3").Checked = true;
                Click(f, 0, "button1", 0, 1);
                Assert.Contains(Past, PrtTexts);
                Assert.DoesNotContain(Next, PrtTexts);
                Assert.DoesNotContain(d.People_Data[1].LastName, PrtTexts);
            });
        }

        [Fact]
        public void NothingCheckedIsAnsweredWithAMessage()
        {
            Run((f, d) =>
            {
                PrintPmp.PrtList.Clear();
                Assert.Equal(Properties.Resources.MenuMain_Reports, Click(f, 1, "button2"));
                Assert.Empty(PrintPmp.PrtList);
            });
        }
    
        [Fact]
        public void PrintWritesTheCheckedRecordsToThePdfPrinterInMillimetres()
        {
            string saved = Msr.Setting.ReportPrinter;
            string dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            try
            {
                // The fit test reports of two tests: two pages, each with the unit's serial number.
                Run((f, d) => Click(f, 3, "button2", 0, 2));
                string words = null;
                for (int i = 0; i < 60 && words == null; i++)
                {
                    System.Threading.Thread.Sleep(500);
                    foreach (string pdf in Directory.Exists(dir) ? Directory.GetFiles(dir, "*.pdf") : new string[0])
                    {
                        Process p = Process.Start(new ProcessStartInfo("pdftotext", "-bbox \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
                        string o = p.StandardOutput.ReadToEnd();
                        p.WaitForExit();
                        if (o.Contains(Sn))
                        {
                            words = o;
                            File.Delete(pdf);
                        }
                    }
                }
                Assert.NotNull(words);
                // On both pages the serial number sits at 141 mm, 400 points from the left, in 8
                // point text (its glyph box under 8 points high, where text at 4/3 of its size is
                // near 10).
                var ms = System.Text.RegularExpressions.Regex.Matches(words, "xMin=\"([0-9.]+)\" yMin=\"([0-9.]+)\"[^>]*yMax=\"([0-9.]+)\">" + Sn);
                Assert.Equal(2, ms.Count);
                foreach (System.Text.RegularExpressions.Match m in ms)
                {
                    Func<int, double> At = i => double.Parse(m.Groups[i].Value, System.Globalization.CultureInfo.InvariantCulture);
                    Assert.InRange(At(1), 395, 405);
                    Assert.InRange(At(3) - At(2), 6, 8);
                }
            }
            finally
            {
                Msr.Setting.ReportPrinter = saved;
            }
        }
    }
}
