using System;
using System.Collections.Generic;
using System.Linq;
using MaskFit02;
using Xunit;

namespace MaskFit02.Tests
{
    public class FitTestRuleTests
    {
        // Feeds step k one REPORT reply as the unit sends it: phase code, step, mask, ambient.
        private static bool Report(FitTestData.UnitRun r, int k, double mask, double amb)
        {
            string ph = k < r.Steps.Count ? CommUnit.REPORT_Current[r.Steps[k][0]] : "MS";
            return r.AddReport(new List<string> { "AREPORT1", ph, k.ToString(), mask.ToString(), amb.ToString(), "0" });
        }

        private static Protocol_Datas Protocol(int alg, bool endOnFail, params bool[] excl)
        {
            Protocol_Datas p = new Protocol_Datas { ProtocolName = "P", Model = "M1", AmbientPurge = 4, AmbientSample = 5, MaskPurge = 11, Period = 12, Algorithm = alg, EndOnExFitFactorFail = endOnFail };
            for (int i = 0; i < excl.Length; i++)
            {
                typeof(Protocol_Datas).GetField("Exercise" + (i + 1)).SetValue(p, "Ex" + (i + 1));
                typeof(Protocol_Datas).GetField("MaskSample" + (i + 1)).SetValue(p, 30 - i);
                typeof(Protocol_Datas).GetField("Exclude" + (i + 1)).SetValue(p, excl[i]);
            }
            return p;
        }

        [Fact]
        public void Algorithm0SamplesAmbientBeforeEachCountedExerciseAndLeavesExcludedOnesOut()
        {
            FitTestData.UnitRun r = FitTestData.UnitRun.Of(Protocol(0, false, false, true, false), new Respirator_Datas { FitFactorPassLevel = 100 });
            Assert.Equal("MACRO AP4,AS5,MP11,MS30,MS29,AP4,AS5,MP11,MS28", r.MacroCommand());
            double[] mask = { 0, 0, 0, 4, 100, 0, 0, 0, 10 };
            double[] amb = { 0, 1000, 0, 0, 0, 0, 2000, 0, 0 };
            for (int k = 0; k < 9; k++)
            {
                Assert.False(Report(r, k, mask[k], amb[k]));
            }
            Assert.True(Report(r, 9, 0, 0));
            Assert.Equal(new[] { 250.0, 10, 200 }, r.ExerciseFF());
            // The excluded exercise (10) fails but does not count: harmonic mean of 250 and 200.
            Assert.Equal(2 / (1 / 250.0 + 1 / 200.0), r.Overall(), 6);
            Assert.True(r.OverallPass());
        }

        [Fact]
        public void Algorithm1SamplesAmbientOnlyAroundTheExercisesAndFailsBelowThePassLevel()
        {
            FitTestData.UnitRun r = FitTestData.UnitRun.Of(Protocol(1, false, false, false, false), new Respirator_Datas { FitFactorPassLevel = 100 });
            Assert.Equal("MACRO AP4,AS5,MP11,MS30,MS29,MS28,AP4,AS5", r.MacroCommand());
            Report(r, 1, 0, 1000);
            Report(r, 3, 10, 0);
            // Before the closing ambient sample the first one stands alone.
            Assert.Equal(100, r.ExerciseFF()[0]);
            Report(r, 4, 20, 0);
            Report(r, 5, 40, 0);
            Report(r, 7, 0, 3000);
            Assert.True(Report(r, 8, 0, 0));
            Assert.Equal(new[] { 200.0, 100, 50 }, r.ExerciseFF());
            Assert.Equal(3 / (1 / 200.0 + 1 / 100.0 + 1 / 50.0), r.Overall(), 6);
            Assert.False(r.OverallPass());
        }

        [Fact]
        public void EndOnFailEndsAtTheFirstFailedExerciseAndTheRecordCopiesEverything()
        {
            bool early = Msr.Setting.TerminateFittestEarly;
            Msr.Setting.TerminateFittestEarly = true;
            try
            {
                Respirator_Datas resp = new Respirator_Datas { Manufacturer = "3M", Model = "1860", FitFactorPassLevel = 100, Class = true };
                FitTestData.UnitRun r = FitTestData.UnitRun.Of(Protocol(0, true, false, false, false), resp);
                r.Person = new People_Datas { FirstName = "Ann", LastName = "Lee", IdNumber = "7", MaskSize = "M", Custom2Data = "c2" };
                Report(r, 1, 0, 5000);
                Report(r, 3, 20, 0);
                Assert.False(Report(r, 5, 0, 5000));
                Report(r, 7, 100, 0);
                Assert.True(Report(r, 8, 0, 0));
                Assert.True(r.Early);
                Assert.False(r.Done);
                // An N95-class respirator runs the unit in N95 mode.
                Assert.True(r.N95);

                FitTest_Datas d = r.Record("SN9", "Op One", "OpCo", new DateTime(2024, 1, 31, 9, 5, 0));
                Assert.Equal(new object[] { "Ann", "Lee", "7", "M", "c2", "3M", "1860", true, 100.0, "P", "M1", 11, "Ex2", 29, 12 },
                    new object[] { d.FirstName, d.LastName, d.IdNumber, d.MaskSize, d.Custom2Data, d.Manufacturer, d.Model, d.Class, d.FitFactorPassLevel, d.ProtocolName, d.ProtocolModel, d.MaskPurge, d.Exercise2, d.MaskSample2, d.Period });
                Assert.Equal(new object[] { "2024-01-31", "09:05:00", "2025-01-31", "Op One", "OpCo", "SN9", 5000.0 },
                    new object[] { d.TestDate, d.TestTime, d.DueDate, d.Operator, d.OperatorCompany, d.SerialNumber, d.AverageAmbient });
                Assert.Equal(new object[] { 250.0, true, 50.0, false, 0.0, false }, new object[] { d.FitFactor1, d.Pass1, d.FitFactor2, d.Pass2, d.FitFactor3, d.Pass3 });
                Assert.False(d.OverallPass);
                Assert.Equal("MaskFit.Models.Database.FitTest", d.t1);
            }
            finally
            {
                Msr.Setting.TerminateFittestEarly = early;
            }
        }
    }
}
