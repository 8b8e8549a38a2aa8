/*
 * Walks the whole NEPharm data through Extract and counts each reported record, and separately
 * each one whose state is not DAT_OK. The counts then go to the output.
 */
namespace TestFunc {
    using DosManXN;

    public class Test_ExtractData : Test_Base {
        private int FTot = 0, FNok = 0;

        public override void Execute() {
            var xdb = DosMan.Database;

            xdb.DataPath = "NEPharm";

            // The handler is attached only for this one Extract call.
            DosMan.DatOutput += DatOutput;
            xdb.Extract();
            DosMan.DatOutput -= DatOutput;

            Println("");
            Println("Total  = " + FTot);
            Println("NOK    = " + FNok);
        }

        /// <summary>
        /// Any state other than DAT_OK counts as NOK.
        /// </summary>
        private void DatOutput(int i, int n, XDrugVector V, TXDatState S) {
            FTot++; string s;
            if (S == TXDatState.DAT_OK) s = "OK";
            else { s = "NOK"; FNok++; }
            Println(fmt(i.ToString(), 4) + " " + fmt(s, 4) + "  " + V.Drug + " (" + V.Pop + ", " + V.Ind + ", " + V.Roa + ")");
        }
    }
}
