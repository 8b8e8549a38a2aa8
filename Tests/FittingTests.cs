/*
 * Runs the fitting test programs and checks what they print: fitted values, iteration reports, the
 * correlation matrix and observation lists. It then drives XModManClass directly to check that a
 * FitControl break stops Optimize. Expected values come from the parameters F01b.mod was made from
 * or, in the DynaModel test, from a sum of squares recomputed over the written points.
 */
using System;
using System.Linq;
using ModManXN;
using Xunit;

namespace Tests
{
    public class FittingTests
    {
        [Fact]
        public void FittingFindsTheValuesTheDataWereMadeFrom()
        {
            // F01b.mod was made from L1 0.8, P1 80, L2 0.1 (fixed), P2 20 with 1 % noise.
            var rows = Program.After(Program.Lines(Program.Run("Test_Fitting")), "Param\t\tMean\t\tSE").Select(Program.Fields).ToDictionary(f => f[0], f => f.Skip(1).Select(Program.Num).ToArray());
            // Rows after the Param/Mean/SE header map each parameter to its mean and SE.
            Assert.Equal(new[] { "E.L1", "E.P1", "E.L2", "E.P2" }, rows.Keys);
            // E.L2 is fixed, so it keeps 0.1 with SE 0.
            Assert.Equal(new[] { 0.1, 0.0 }, rows["E.L2"]);
            foreach (var (name, value) in new[] { ("E.L1", 0.8), ("E.P1", 80.0), ("E.P2", 20.0) })
            {
                // Free parameters must lie within 3 % of the generating values, with an SE between
                // 1e-4 and 5 % of them.
                Assert.InRange(rows[name][0], value * 0.97, value * 1.03);
                Assert.InRange(rows[name][1], 1e-4, value * 0.05);
            }
        }

        [Fact]
        public void FittingEventsReportEachIterationWithSosqNotRising()
        {
            // Rows after the Nit/Sosq header, one per reported iteration.
            var rows = Program.After(Program.Lines(Program.Run("Test_FittingEvents")), "Nit\tSosq").Select(Program.Fields).ToArray();
            Assert.True(rows.Length > 2);
            Assert.Equal(Enumerable.Range(1, rows.Length).Select(i => i.ToString()), rows.Select(f => f[0]));
            double[] sosq = rows.Select(f => Program.Num(f[1])).ToArray();
            // Zip pairs each Sosq with the one before it, and no pair may rise.
            Assert.All(sosq.Skip(1).Zip(sosq, (now, before) => now <= before), Assert.True);
            Assert.True(sosq.Last() < sosq.First());
        }

        [Fact]
        public void CorrelationsAreASquareMatrixWithUnitDiagonal()
        {
            string[] lines = Program.Lines(Program.Run("Test_IterateCorrelations"));
            // The header names the four symbols, so the correlations print as a 4 × 4 table.
            string[][] rows = Program.After(lines, "Symbol\tE.L1\tE.P1\tE.L2\tE.P2\t").Select(Program.Fields).ToArray();
            Assert.Equal(new[] { "E.L1", "E.P1", "E.L2", "E.P2" }, rows.Select(r => r[0]));
            for (int i = 0; i < 4; i++)
            {
                double[] values = rows[i].Skip(1).Select(Program.Num).ToArray();
                Assert.Equal(4, values.Length);
                // Diagonal entries must be exactly 1, and every entry must lie between -1 and 1.
                Assert.Equal(1.0, values[i]);
                Assert.All(values, v => Assert.InRange(v, -1, 1));
            }
            // E.L2 is fixed: no correlation with the others.
            Assert.Equal(new[] { 0.0, 0.0, 1.0, 0.0 }, rows[2].Skip(1).Select(Program.Num));
        }

        [Fact]
        public void ObservationsMergedByTimeThenBySymbolWithPredictions()
        {
            string[] lines = Program.Lines(Program.Run("Test_IterateObservations"));
            double[][] merged = Program.After(lines, "Time\t\tObs\t\tPred").Select(l => Program.Fields(l).Select(Program.Num).ToArray()).ToArray();
            string[] separated = lines.SkipWhile(l => l != "Separated observation list:").ToArray();
            double[][] a = Program.After(separated, "A.C1").Select(l => Program.Fields(l).Select(Program.Num).ToArray()).ToArray();
            double[][] b = Program.After(separated, "B.C1").Select(l => Program.Fields(l).Select(Program.Num).ToArray()).ToArray();
            Assert.Equal(16, merged.Length);
            // The merged times must already be in ascending order.
            Assert.Equal(merged.Select(o => o[0]).OrderBy(t => t), merged.Select(o => o[0]));
            // The merged list and the A.C1 and B.C1 lists joined together must hold the same rows,
            // compared as sorted strings.
            Assert.Equal(merged.Select(o => string.Join(" ", o)).OrderBy(s => s), a.Concat(b).Select(o => string.Join(" ", o)).OrderBy(s => s));
            // The predictions follow the data (1 % noise) at the fitted values.
            Assert.All(merged, o => Assert.InRange(o[2], o[1] * 0.95 - 0.01, o[1] * 1.05 + 0.01));
        }

        [Fact]
        public void DynaModelFitsTheWrittenPoints()
        {
            string[] lines = Program.Lines(Program.Run("Test_DynaModel"));
            // Reads a printed 'name = value' line; callers pass names padded to the output's
            // alignment, such as 'Nit   ' and 'Sosq  '.
            Func<string, double> value = name => Program.Num(lines.Single(l => l.StartsWith(name + " = ")).Substring(name.Length + 3));
            double[,] points = { { 2.05, 31 }, { 3.02, 29.7 }, { 3.98, 25.22 }, { 4.98, 21.23 }, { 6.02, 18.26 }, { 7.98, 15.99 }, { 10, 14.29 },
                { 12.05, 12.47 }, { 15.07, 9.46 }, { 20, 8.05 }, { 24.97, 6.74 }, { 30.02, 5.65 }, { 40, 4.17 }, { 50.1, 3.56 }, { 60.02, 2.41 },
                { 75.08, 1.84 }, { 90.1, 1.65 }, { 104.93, 1.41 }, { 119.91, 1.11 }, { 149.97, 1.14 } };
            // Unweighted sum of squared residuals of P1 · exp(−L1 t) over the 20 points.
            Func<double, double, double> sosq = (L1, P1) => Enumerable.Range(0, 20).Sum(i => Math.Pow(points[i, 1] - P1 * Math.Exp(-L1 * points[i, 0]), 2));
            Assert.True(value("Nit   ") > 0);
            Assert.True(value("Sosq  ") < sosq(0.5, 100));
            // The printed Sosq must equal this sum at the fitted Exp.L1 and Exp.P1, to six
            // decimals.
            Assert.Equal(sosq(value("Exp.L1"), value("Exp.P1")), value("Sosq  "), 6);
        }

        [Fact]
        public void FitControlBreakStopsTheFit()
        {
            XModManClass modMan = Program.Built("F01b.mod");
            int outputs = 0;
            // Breaks at the first FitControl call.
            IXModManEvents_FitControlEventHandler control = (ref bool Break) => Break = true;
            modMan.FitControl += control;
            modMan.FitOutput += () => outputs++;
            modMan.Optimize();
            // No FitOutput, Nit 0 and E.L1 still at 0.5 together show that the fit stopped before
            // any iteration.
            Assert.Equal(0, outputs);
            Assert.Equal(0, ((IXFitInfo)modMan.FitInfo).FitData.Nit);
            Assert.Equal(0.5, ((IXSymbol)modMan.ModInfo.Symbols(TSymType.stNone, "E.L1", "")).Value);
        }
    }
}
