/*
 * Runs the same dose calculation as Test_CalcDos, but takes the drug parameters from the NEPharm
 * data. It resolves drug, indication, route and population names to IDs, fetches that record, sets
 * the body weight, then calculates and prints the regimens.
 */
namespace TestFunc {
    using DosManXN;

    public class Test_CalcDosNep : Test_Base {
        public override void Execute() {
            var xpatient = DosMan.Patient;
            var xdb = DosMan.Database;
            var xdv = DosMan.Database.DrugVector;
            var reg = DosMan.Dosage;

            // The path is set first because every GetID lookup and the later Fetch go through it.
            xdb.DataPath = "NEPharm";

            xdv.DrugID = xdb.GetID("captopril", TXQueryOption.QUERY_DRUG);
            xdv.IndID = xdb.GetID("hypertension", TXQueryOption.QUERY_IND);
            xdv.RoaID = xdb.GetID("po", TXQueryOption.QUERY_ROA);
            xdv.PopID = xdb.GetID("adult", TXQueryOption.QUERY_POP);

            // The fetch runs only after all four IDs of the drug vector are filled.
            xdb.Fetch();

            xpatient.Bw = 40.0;

            reg.CalcDos(true);
            reg.CalcPracDos(TXRegType.REG_EXA);

            for (int i = 0; i <= (int)TXRegType.REG_P4; ++i)
                PrintRegimen(reg.Regimen((TXRegType)i));
        }
    }
}
