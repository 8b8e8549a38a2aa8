namespace TestFunc {
    using DosManXN;

    /// <summary>
    /// Same flow as Test_CalcDos, but drug parameters come from the database instead of being set
    /// by hand.
    /// </summary>
    public class Test_CalcDosNep : Test_Base {
        public override void Execute() {
            var xpatient = DosMan.Patient;
            var xdb = DosMan.Database;
            var xdv = DosMan.Database.DrugVector;
            var reg = DosMan.Dosage;
            var RP = reg.Regimen(TXRegType.OptRegularDosing);

            xdb.DataPath = "NEPharm";

            // All four IDs must be set before Fetch, which reads the record they select.
            xdv.DrugID = xdb.GetID("captopril", TXQueryOption.QryDrug);
            xdv.IndID = xdb.GetID("hypertension", TXQueryOption.QryInd);
            xdv.RoaID = xdb.GetID("po", TXQueryOption.QryAdmRoute);
            xdv.PopID = xdb.GetID("adult", TXQueryOption.QryPop);

            xdb.Fetch();

            // Body weight is set after Fetch and before CalcDos.
            xpatient.Bw = 40.0;

            reg.CalcDos(true);
            reg.CalcPracDos(TXRegType.OptRegularDosing);

            for (int i = 0; i <= 9; ++i)
                PrintRegimen(reg.Regimen((TXRegType)i));
        }
    }
}
