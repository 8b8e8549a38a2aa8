namespace TestFunc {
    using DosManXN;

    public class Test_Simulate : Test_Base {
        double FCmax;

        /// <summary>
        /// Tracks the peak concentration that SimOutput2 scales against.
        /// </summary>
        private void SimOutput1(int i, double Tabs, double Conc) {
            Println(i + "\t" + Tabs + "\t" + Conc);
            if (FCmax < Conc) FCmax = Conc;
        }

        private void SimOutput2(int i, double Tabs, double Conc) {
            // Bar length is Conc/FCmax*79, so the peak gets 79 stars and half the peak gets 39;
            // FCmax of zero gives no usable length.
            for (int j = 1; j <= (int)(Conc/FCmax*79.0); ++j) Print("*");
            Println("");
        }
    }
}
