namespace TestFunc {
    using DosManXN;

    public class Test_QueryData : Test_Base {
        /// <summary>
        /// Prints only the columns that belong to the active query option; other options print
        /// nothing.
        /// </summary>
        private void DatOutput(int i, int n, XDrugVector V, TXDatState S) {
            switch (V.QueryOption) {
            case TXQueryOption.QryAll:
                // Fields are padded to fixed widths so rows line up.
                Println(i + "\t" + n + fmt(V.Drug, 30) + " " + 
                    fmt(V.Ind, 15) + " " + fmt(V.Roa, 5) + " " + fmt(V.Pop, 15));
                break;
            case TXQueryOption.QryDrug:
                Println(i + "\t" + n + fmt(V.Drug, 40));
                break;
            case TXQueryOption.QryInd:
                Println(i + "\t" + n + fmt(V.Ind, 30));
                break;
            case TXQueryOption.QryAdmRoute:
                Println(i + "\t" + n + fmt(V.Roa, 5));
                break;
            case TXQueryOption.QryPop:
                Println(i + "\t" + n + fmt(V.Pop, 20));
                break;
            }
        }
    }
}
