/*
 * Simulates the saved REG_EXA regimen twice, with a different output handler attached each time.
 * The first pass prints a table and tracks the peak concentration. The second pass draws one bar
 * of stars per point, scaled against that peak.
 */
namespace TestFunc {
    using DosManXN;

    public class Test_Simulate : Test_Base {
        /// <summary>
        /// Starts at 0 and is raised by SimOutput1.
        /// </summary>
        double FCmax;

        public override void Execute() {
            DosMan.Load("Dump.bin");

            var reg = DosMan.Dosage;

            // The table comes first, since it finds the peak that the bar chart scales against.
            DosMan.SimOutput += SimOutput1;
            reg.Simulate(TXRegType.REG_EXA);
            DosMan.SimOutput -= SimOutput1;

            Println("");
            DosMan.SimOutput += SimOutput2;
            reg.Simulate(TXRegType.REG_EXA);
            DosMan.SimOutput -= SimOutput2;
        }

        private void SimOutput1(int i, double Tabs, double Conc) {
            Println(i + "\t" + Tabs + "\t" + Conc);
            if (FCmax < Conc) FCmax = Conc;
        }

        private void SimOutput2(int i, double Tabs, double Conc) {
            // The bar has Conc/FCmax×79 stars, truncated. At the peak that gives 79 stars, and at
            // half the peak 39.5 becomes 39.
            for (int j = 1; j <= (int)(Conc/FCmax*79.0); ++j) Print("*");
            Println("");
        }
    }
}
