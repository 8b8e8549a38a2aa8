/*
 * Checks the dosage component in two ways: by running test programs through Program.Run and
 * parsing their output, and by driving XDosManClass directly to test its events. Dose checks
 * recompute steady-state levels from the printed regimen with InfusionSS. Test_Profile and
 * Test_Simulate run after Test_CalcDos, which the first test shows writes Dump.bin. The event
 * tests check that a Break set by a DosOutput handler stops CalcDos, and that a SimOutput handler
 * is called once for each time it was added.
 */
using System;
using System.IO;
using System.Linq;
using DosManXN;
using Xunit;

namespace Tests
{
    public class DosManTests
    {
        /// <summary>The regimen lines: route, Dl, Tau, Tinf, Ndos.</summary>
        private static string[][] Regimens(string Output)
        {
            // Regimen lines have five fields and start with a ROA_ route.
            return Program.Lines(Output).Select(Program.Fields).Where(f => f.Length == 5 && f[0].StartsWith("ROA_")).ToArray();
        }

        /// <summary>Steady-state Cmax and Cmin of an infusion every Tau, CL in l/h.</summary>
        private static double[] InfusionSS(double Dl, double Tau, double Tinf, double CL, double V)
        {
            // cmax = Dl/Tinf/CL · (1 − e^(−k·Tinf)) / (1 − e^(−k·Tau)): the level at the end of
            // one infusion, scaled by the sum over all earlier doses; cmin is cmax decayed over
            // the Tau − Tinf hours left.
            double k = CL / V, cmax = Dl / Tinf / CL * (1 - Math.Exp(-k * Tinf)) / (1 - Math.Exp(-k * Tau));
            return new[] { cmax, cmax * Math.Exp(-k * (Tau - Tinf)) };
        }

        [Fact]
        public void CalcDosMeetsTheTargetsAndRoundsToTheUnits()
        {
            // Deleting Dump.bin first means the last assertion proves that this run wrote it.
            File.Delete(Path.Combine(Program.Dir, "Dump.bin"));
            string[][] regimens = Regimens(Program.Run("Test_CalcDos"));
            Assert.Equal(10, regimens.Length);
            // The patient: 70 kg, Ccr 200 ml/min; CLm 0.4973, CLr 0.79 ml/min/kg, V1 0.39 l/kg.
            double[] exa = regimens[1].Skip(1).Select(Program.Num).ToArray();
            // CLr is doubled for Ccr 200: (0.4973 + 1.58) · 70 · 0.06 ≈ 8.72 l/h, with V = 0.39 ·
            // 70 = 27.3 l.
            double[] ss = InfusionSS(exa[0], exa[1], exa[2], (0.497297297297297 + 0.79 * 2) * 70 * 0.06, 0.39 * 70);
            Assert.Equal(35, ss[0], 0);
            Assert.Equal(5, ss[1], 1);
            // The first two regimen lines must be identical.
            Assert.Equal(regimens[1], regimens[0]);
            // From the seventh regimen on, doses must be 100, 200, 500 or 1000 and intervals 12 or
            // 24 h.
            Assert.All(regimens.Skip(6), r => Assert.Contains(Program.Num(r[1]), new[] { 100.0, 200, 500, 1000 }));
            Assert.All(regimens.Skip(6), r => Assert.Contains(Program.Num(r[2]), new[] { 12.0, 24 }));
            Assert.True(File.Exists(Path.Combine(Program.Dir, "Dump.bin")));
        }

        [Fact]
        public void ProfilesRiseWithTheDosesTowardsSteadyState()
        {
            Program.Run("Test_CalcDos");
            string output = Program.Run("Test_Profile");
            // Profile rows have four fields and are numbered 1 to 9 plus a final '-' row; the
            // 'Press' prompt also splits into four fields, so it is excluded.
            string[][] lines = Program.Lines(output).Select(Program.Fields).Where(f => f.Length == 4 && f[0] != "Press").ToArray();
            Assert.Equal(2, Regimens(output).Length);
            Assert.Equal(Enumerable.Range(1, 9).Select(i => i.ToString()).Concat(new[] { "-" }), lines.Select(f => f[0]));
            double[][] profiles = lines.Select(f => f.Skip(1).Select(Program.Num).ToArray()).ToArray();
            // Each column may only rise from row to row, and the last two rows agree to two
            // decimals, showing steady state.
            for (int i = 1; i < 10; i++)
            {
                Assert.True(profiles[i][0] >= profiles[i - 1][0]);
                Assert.True(profiles[i][1] >= profiles[i - 1][1]);
            }
            Assert.True(profiles[0][0] < profiles[9][0]);
            Assert.Equal(profiles[9][0], profiles[8][0], 2);
            // Steady state of REG_EXA's regimen at a hundredth of its dose: the targets 35 and 5 mg/l over 100, Cave = Dl / (CL Tau).
            double[] exa = Regimens(output)[0].Skip(1).Select(Program.Num).ToArray();
            Assert.Equal(0.35, profiles[9][0], 4);
            Assert.Equal(0.05, profiles[9][1], 4);
            // Cave = Dl / 100 / (CL · Tau), with CL from the same patient as in the CalcDos test.
            Assert.Equal(exa[0] / 100 / ((0.497297297297297 + 0.79 * 2) * 70 * 0.06 * exa[1]), profiles[9][2], 1e-4);
        }

        [Fact]
        public void SimulatePrintsTheTableAndTheBarChart()
        {
            Program.Run("Test_CalcDos");
            string[] lines = Program.Lines(Program.Run("Test_Simulate"));
            double[][] table = lines.Select(Program.Fields).Where(f => f.Length == 3).Select(f => f.Select(Program.Num).ToArray()).ToArray();
            // Bar lines are empty or all '*'. The first empty line is the separator and is
            // skipped, and then 50 bars are taken, one per table row.
            string[] bars = lines.Where(l => l == "" || l.Trim('*') == "").SkipWhile(l => l != "").Skip(1).Take(50).ToArray();
            Assert.Equal(50, table.Length);
            Assert.Equal(Enumerable.Range(0, 50).Select(i => (double)i), table.Select(r => r[0]));
            double peak = table.Max(r => r[2]);
            // Bar length is (int)(C / peak · 79): the peak row gets 79 stars, and a row at half
            // the peak gets 39.
            Assert.Equal(table.Select(r => (int)(r[2] / peak * 79.0)), bars.Select(b => b.Length));
        }

        [Fact]
        public void PersistLoadsTheSavedState()
        {
            string[] lines = Program.Lines(Program.Run("Test_Persist"));
            Assert.Equal(new[] { "Bw     = 70", "DrugID = 0", "Bw     = 77", "DrugID = 777" }, lines.Take(4));
        }

        [Fact]
        public void LoadingAMissingFileGivesErrorCode1()
        {
            // The CopyData directory lacks the file Test_Profile loads, so the run must end with
            // error code 1.
            Assert.Equal(1, Program.ErrorCode(Program.Run("Test_Profile", Program.CopyData())));
        }

        [Fact]
        public void DosOutputBreakStopsCalcDos()
        {
            var dosMan = new XDosManClass();
            dosMan.Drug.NormParm.CLm = 1;
            dosMan.Drug.NormParm.V1 = 0.5;
            dosMan.Settings.Targets.Cmin = 5;
            dosMan.Settings.Targets.Cmax = 20;
            var seen = new System.Collections.Generic.List<int>();
            // The handler asks to break on its third call.
            dosMan.DosOutput += (int i, ref bool Break) => { seen.Add(i); Break = seen.Count == 3; };
            dosMan.Dosage.CalcDos(true);
            // CalcDos reports REG_EXA, REG_USR and REG_STD in that order and stops at the break;
            // REG_KUN keeps Dl 0, showing it was never computed.
            Assert.Equal(new[] { (int)TXRegType.REG_EXA, (int)TXRegType.REG_USR, (int)TXRegType.REG_STD }, seen);
            Assert.Equal(0, dosMan.Dosage.Regimen(TXRegType.REG_KUN).Dl);
        }

        [Fact]
        public void RemovedHandlerGetsNoEventsAndOneAddedTwiceIsCalledTwice()
        {
            var dosMan = new XDosManClass();
            dosMan.Drug.NormParm.CLm = 1;
            dosMan.Drug.NormParm.V1 = 0.5;
            dosMan.Dosage.Regimen(TXRegType.REG_EXA).Dl = 100;
            dosMan.Dosage.Regimen(TXRegType.REG_EXA).Tau = 8;
            int calls = 0;
            // Adding the same delegate twice attaches it twice; one Simulate here gives 50 outputs
            // per attachment.
            IXDosManEvents_SimOutputEventHandler handler = (i, Tabs, Conc) => calls++;
            dosMan.SimOutput += handler;
            dosMan.SimOutput += handler;
            dosMan.Dosage.Simulate(TXRegType.REG_EXA);
            // 2 · 50 = 100. After one removal one attachment is left, which adds 50 to reach 150;
            // after the second removal none is left, so the count stays at 150.
            Assert.Equal(100, calls);
            dosMan.SimOutput -= handler;
            dosMan.Dosage.Simulate(TXRegType.REG_EXA);
            Assert.Equal(150, calls);
            dosMan.SimOutput -= handler;
            dosMan.Dosage.Simulate(TXRegType.REG_EXA);
            Assert.Equal(150, calls);
        }
    }
}
