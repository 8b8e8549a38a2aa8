/*
 * Runs the model test programs and checks their class and object listings, simulated values and
 * event output, plus the error code for a model with an unknown class. It then drives XModManClass
 * directly to check that a SimOutput break stops Simulate and that a removed handler gets no
 * calls.
 */
using System;
using System.IO;
using System.Linq;
using ModManXN;
using Xunit;

namespace Tests
{
    public class ModManTests
    {
        /// <summary>
        /// The classes in the order the class listing numbers them, from 1.
        /// </summary>
        private static readonly string[] Classes = { "TExp1", "TExp2", "TBolus", "TAbsorption" };

        [Fact]
        public void IterateClasses()
        {
            string[] lines = Program.Lines(Program.Run("Test_IterateClasses"));
            Assert.Contains("Number of classes : 4", lines);
            Assert.Equal(Classes.Select((c, i) => (i + 1) + "\t" + c), Program.After(lines, "List of classes:"));
            Assert.Equal(new[] { "1\tk01", "2\tk10", "3\tV", "4\tD" }, Program.After(lines, "List of parameters in TAbsorption"));
            // All seven addressing forms, 1a to 2d, must resolve to k01.
            Assert.Equal(new[] { "1a", "1b", "1c", "2a", "2b", "2c", "2d" }.Select(m => m + "\tk01"), Program.After(lines, "Alternate symbol addressing modes:"));
        }

        [Fact]
        public void IterateObjects()
        {
            string[] lines = Program.Lines(Program.Run("Test_IterateObjects"));
            Assert.Contains("Number of objects : 8", lines);
            Assert.Equal(new[] { "D1", "D2", "D3", "D4", "D5", "I1", "I2", "I3" }.Select((o, i) => (i + 1) + "\t" + o), Program.After(lines, "List of objects:"));
            Assert.Contains("Class of object I3: TAbsorption", lines);
            Assert.Equal(new[] { "1\tk01\t0.6", "2\tk10\t0.2", "3\tV\t30", "4\tD\t300" }, Program.After(lines, "List of parameters in object I3:"));
            // For an object an eighth form, 1d, is added, and each form resolves to I3.k01.
            Assert.Equal(new[] { "1a", "1b", "1c", "1d", "2a", "2b", "2c", "2d" }.Select(m => m + "\tI3.k01"), Program.After(lines, "Alternate symbol addressing modes:"));
        }

        [Fact]
        public void SimulationGivesTheClassFormulaAtTheEndTime()
        {
            string[] lines = Program.Lines(Program.Run("Test_Simulation"));
            Assert.Contains("End time    : 24 h", lines);
            // A01a.mod: Di.D = 100 i, Di.k10 = 0.05 i, and TBolus computes A1 = D exp(-k10 t).
            for (int i = 1; i <= 5; i++)
            {
                // 'Value of D' + i + '.A1 : ' is 17 characters for a one-digit i; for i = 1 the
                // expected value is 100 · e^(−1.2) ≈ 30.12.
                double value = Program.Num(lines.Single(l => l.StartsWith("Value of D" + i + ".A1 : ")).Substring(17));
                Assert.Equal(100 * i * Math.Exp(-0.05 * i * 24), value, 9);
            }
        }

        [Fact]
        public void SimulationEventsReportEachOutputPoint()
        {
            string[] lines = Program.Lines(Program.Run("Test_SimulationEvents"));
            // 13 output points, index 0 to 12, at time 2 · index.
            Assert.Equal(Enumerable.Range(0, 13).Select(i => i + "\t\t" + 2 * i), Program.After(lines, "Index\t\tTime"));
            // The prompt must come right after row 9 (time 18).
            Assert.Equal("Press enter to continue ...", lines[Array.IndexOf(lines, "9\t\t18") + 1]);
        }

        [Fact]
        public void UnknownClassInTheModelGivesErrorCode3()
        {
            string dir = Program.CopyData();
            // Overwrites A01a.mod in the CopyData directory with an object of an unknown class.
            File.WriteAllText(Path.Combine(dir, "Models", "A01a.mod"), "[OBJECTS]\nX1 TNoSuchClass\n");
            Assert.Equal(3, Program.ErrorCode(Program.Run("Test_Simulation", dir)));
        }

        [Fact]
        public void SimulationStopsOnBreakAndAfterRemoveDeliversNothing()
        {
            XModManClass modMan = Program.Built("A01a.mod");
            int calls = 0;
            // Breaks on the third call.
            IXModManEvents_SimOutputEventHandler handler = (int OutIndex, int OutType, ref bool Break) => Break = ++calls == 3;
            modMan.SimOutput += handler;
            modMan.Simulate();
            Assert.Equal(3, calls);
            // Outputs at 0, 2 and 4 h fit the stop at Tsim 4.
            Assert.Equal(4, modMan.ModInfo.Tsim);

            modMan.SimOutput -= handler;
            modMan.Simulate();
            Assert.Equal(3, calls);
            // Once removed, the handler gets no calls and the run reaches 24.
            Assert.Equal(24, modMan.ModInfo.Tsim);

            // Removing the same handler a second time must complete without an exception.
            modMan.SimOutput -= handler;
        }
    }
}
