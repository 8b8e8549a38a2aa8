namespace TestFunc {
    using DosManXN;

    public class Test_ExtractData : Test_Base {
        /// <summary>
        /// Running totals of records seen and records not in the Ok state.
        /// </summary>
        private int FTot = 0, FNok = 0;

        private void DatOutput(int i, int n, XDrugVector V, TXDatState S) {
            FTot++; string s;
            // Any state other than Ok counts as NOK.
            if (S == TXDatState.Ok) s = "OK";
            else { s = "NOK"; FNok++; }
            Println(fmt(i.ToString(), 4) + " " + fmt(s, 4) + "  " + V.Drug + " (" + V.Pop + ", " + V.Ind + ", " + V.Roa + ")");
        }
    }
}
