/*
 * Lists the entries found under the NEPharm data path for five query options in turn, with a blank
 * line between lists. DatOutput is subscribed to DosMan.DatOutput only around the EnumList calls,
 * and it picks the columns to print from the vector's QueryOption.
 */
namespace TestFunc {
    using DosManXN;

    public class Test_QueryData : Test_Base {
        public override void Execute() {
            var xdb = DosMan.Database;

            xdb.DataPath = "NEPharm";

            // Subscribing before the first EnumList lets every list reach this handler.
            DosMan.DatOutput += DatOutput;
            xdb.EnumList(TXQueryOption.QUERY_ALL);
            Println("");
            xdb.EnumList(TXQueryOption.QUERY_DRUG);
            Println("");
            xdb.EnumList(TXQueryOption.QUERY_IND);
            Println("");
            xdb.EnumList(TXQueryOption.QUERY_ROA);
            Println("");
            xdb.EnumList(TXQueryOption.QUERY_POP);
            // Unsubscribing keeps later DatOutput events from reaching this handler.
            DosMan.DatOutput -= DatOutput;
        }

        /// <summary>
        /// Prints only the columns that belong to the active query option; other options print
        /// nothing.
        /// </summary>
        private void DatOutput(int i, int n, XDrugVector V, TXDatState S) {
            // Each row begins with i, a tab, then n, followed directly by the padded field with no
            // separator.
            switch (V.QueryOption) {
            case TXQueryOption.QUERY_ALL:
                // Fields are padded to fixed widths so rows line up.
                Println(i + "\t" + n + fmt(V.Drug, 30) + " " + 
                    fmt(V.Ind, 15) + " " + fmt(V.Roa, 5) + " " + fmt(V.Pop, 15));
                break;
            case TXQueryOption.QUERY_DRUG:
                Println(i + "\t" + n + fmt(V.Drug, 40));
                break;
            case TXQueryOption.QUERY_IND:
                Println(i + "\t" + n + fmt(V.Ind, 30));
                break;
            case TXQueryOption.QUERY_ROA:
                Println(i + "\t" + n + fmt(V.Roa, 5));
                break;
            case TXQueryOption.QUERY_POP:
                Println(i + "\t" + n + fmt(V.Pop, 20));
                break;
            }
        }
    }
}
