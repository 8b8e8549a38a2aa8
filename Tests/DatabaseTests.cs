/*
 * Runs the database test programs through Program.Run and checks what they print. The checks cover
 * a dose calculation from a fetched drug record, that record's parameter dump, the listing of
 * records and column values, the completeness report, and the error code when the database folder
 * is missing. Each test keeps only output lines of one shape, picked by field count or a prefix,
 * and compares them with values worked out from the record's parameters.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void CalcDosNepComputesFromTheFetchedRecord()
        {
            string[][] regimens = Program.Lines(Program.Run("Test_CalcDosNep")).Select(Program.Fields).Where(f => f.Length == 5 && f[0].StartsWith("ROA_")).ToArray();
            Assert.Equal(10, regimens.Length);
            Assert.All(regimens, r => Assert.Equal("ROA_EV", r[0]));
            // captopril / hypertension / po / adult: CLm 7, CLr 5 ml/min/kg, V1 0.7 l/kg, ka 1.9, F 0.65,
            // targets 0.02..0.3, for 40 kg and Ccr 100.
            double Dl = Program.Num(regimens[1][1]), Tau = Program.Num(regimens[1][2]);
            // CLx 12 = CLm 7 + CLr 5 ml/min/kg at Ccr 100; multiplying by 40 kg and 0.06 gives
            // l/h, so CL 28.8 l/h, V 28 l and k = 1.0286 1/h, the kelx of the parameter dump.
            double CL = 12 * 40 * 0.06, V = 0.7 * 40, k = CL / V, ka = 1.9;
            // Steady-state level t hours after a dose under repeated first-order absorption with F
            // 0.65: each exponential is divided by one minus its per-interval decay, which sums
            // the contributions of all earlier doses.
            Func<double, double> ss = t => 0.65 * Dl * ka / (V * (ka - k)) * (Math.Exp(-k * t) / (1 - Math.Exp(-k * Tau)) - Math.Exp(-ka * t) / (1 - Math.Exp(-ka * Tau)));
            // The peak, sampled at 1001 points over one interval, must meet the upper target 0.3
            // within 1 %, and the level at Tau the lower target 0.02 within 2 %.
            Assert.InRange(Enumerable.Range(0, 1001).Max(i => ss(i * Tau / 1000)), 0.3 * 0.99, 0.3 * 1.01);
            Assert.InRange(ss(Tau), 0.02 * 0.98, 0.02 * 1.02);
        }

        [Fact]
        public void ParmDumpListsTheRecordsParametersWithTheirStates()
        {
            // Parameter rows end in a STATE_ field; F has no unit, so its row has three fields.
            string[][] rows = Program.Lines(Program.Run("Test_ParmDump")).Select(Program.Fields).Where(f => f.Length > 0 && f.Last().StartsWith("STATE_")).ToArray();
            Assert.Equal(20, rows.Length);
            var byName = rows.ToDictionary(r => r[0]);
            Assert.Equal(new[] { "CLm", "7.0000", "ml/min/kg", "STATE_CERTIFIED" }, byName["CLm"]);
            Assert.Equal(new[] { "V1", "0.7000", "l/kg", "STATE_CERTIFIED" }, byName["V1"]);
            Assert.Equal(new[] { "CLx", "12.0000", "ml/min/kg", "STATE_ASSUMED" }, byName["CLx"]);
            Assert.Equal(new[] { "kelx", "1.0286", "1/h", "STATE_ASSUMED" }, byName["kelx"]);
            Assert.Equal(new[] { "F", "0.6500", "STATE_CERTIFIED" }, byName["F"]);
            // Five given, four derived, the other eleven undefined.
            Assert.Equal(11, rows.Count(r => r.Last() == "STATE_UNDEFINED"));
        }

        [Fact]
        public void QueryDataListsRecordsThenEachColumnOnce()
        {
            // Output blocks are split on blank lines, and each line drops its first two fields and
            // rejoins the rest, so multi-word values such as heart failure stay whole.
            string[][] blocks = Program.Run("Test_QueryData").Split(new[] { "\n\n" }, StringSplitOptions.None).Take(5)
                .Select(b => b.Split('\n').Select(l => string.Join(" ", Program.Fields(l).Skip(2))).ToArray()).ToArray();
            Assert.Equal(new[] { "captopril hypertension po adult", "captopril heart failure po adult", "gentamicin sepsis iv adult",
                "gentamicin sepsis iv neonate", "vancomycin sepsis iv adult", "digoxin heart failure po elderly" }, blocks[0]);
            // Each column lists its distinct values once, in the order they first appear in the
            // records.
            Assert.Equal(new[] { "captopril", "gentamicin", "vancomycin", "digoxin" }, blocks[1]);
            Assert.Equal(new[] { "hypertension", "heart failure", "sepsis" }, blocks[2]);
            Assert.Equal(new[] { "po", "iv" }, blocks[3]);
            Assert.Equal(new[] { "adult", "neonate", "elderly" }, blocks[4]);
        }

        [Fact]
        public void ExtractDataReportsTheIncompleteRecordNok()
        {
            string[] lines = Program.Lines(Program.Run("Test_ExtractData"));
            // Record rows have OK or NOK as second field and the drug as third.
            string[][] rows = lines.Select(Program.Fields).Where(f => f.Length > 2 && (f[1] == "OK" || f[1] == "NOK")).ToArray();
            Assert.Equal(6, rows.Length);
            Assert.Equal(new[] { "digoxin" }, rows.Where(r => r[1] == "NOK").Select(r => r[2]));
            Assert.Contains("Total  = 6", lines);
            Assert.Contains("NOK    = 1", lines);
        }

        [Fact]
        public void MissingDatabaseGivesErrorCode1()
        {
            // NEPharm is deleted under the directory CopyData returns, and Run is given that
            // directory.
            string dir = Program.CopyData();
            Directory.Delete(Path.Combine(dir, "NEPharm"), true);
            Assert.Equal(1, Program.ErrorCode(Program.Run("Test_QueryData", dir)));
        }
    }
}
