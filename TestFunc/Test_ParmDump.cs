/*
 * Fetches the captopril/hypertension/po/adult record from NEPharm. It then prints a tab-separated
 * table with the name, value, unit and state of every parameter in ParmInfo.
 */
namespace TestFunc {
    using DosManXN;

    public class Test_ParmDump : Test_Base {
        public override void Execute() {
            var xdb = DosMan.Database;
            var xdv = DosMan.Database.DrugVector;
            var xparminfo = DosMan.Drug.ParmInfo;

            xdb.DataPath = "NEPharm";

            xdv.DrugID = xdb.GetID("captopril", TXQueryOption.QUERY_DRUG);
            xdv.IndID = xdb.GetID("hypertension", TXQueryOption.QUERY_IND);
            xdv.RoaID = xdb.GetID("po", TXQueryOption.QUERY_ROA);
            xdv.PopID = xdb.GetID("adult", TXQueryOption.QUERY_POP);

            // The fetch has to come before the loop, which reads the parameters it has loaded.
            xdb.Fetch();
			
            Println("LIST OF DOSMAN PARAMETERS:");
            Println("");
            Println("Name\tValue\tUnit\t\tState\t");
            // Lists every parameter of TXParmIndex.
            for (int i = 0; i < (int)TXParmIndex.PAR_COUNT; ++i) {
                // PAR_COUNT is the exclusive upper bound, and each column is padded with fmt so
                // that it lines up under the tab-separated header.
                Print(fmt(xparminfo.Parm((TXParmIndex)i).Name, 5) + "\t");
                Print(fmt(xparminfo.Parm((TXParmIndex)i).Value, 6, 4) + "\t");
                Print(fmt(xparminfo.Parm((TXParmIndex)i).PUnit, 10) + "\t");
                Print(xparminfo.Parm((TXParmIndex)i).State + "\n");
            }
        }
    }
}
