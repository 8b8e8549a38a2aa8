/*
 * Sets values on the main instance and saves them. It then loads that file into a second, fresh
 * instance and prints the values before and after the load, to show that they come through the
 * file.
 */
namespace TestFunc {
    using DosManXN;

    public class Test_Persist : Test_Base {

        private XDosMan DosMan2;

        public override void Execute() {
            DosMan2 = new XDosManClass();
            DosMan.Patient.Bw = 77.0;
            DosMan.Database.DrugVector.DrugID = 777;
            DosMan.Save("Dump2.bin");

            // Before Load, these lines show the defaults of the fresh instance.
            Println("Bw     = " + DosMan2.Patient.Bw);
            Println("DrugID = " + DosMan2.Database.DrugVector.DrugID);

            DosMan2.Load("Dump2.bin");

            Println("Bw     = " + DosMan2.Patient.Bw);
            Println("DrugID = " + DosMan2.Database.DrugVector.DrugID);
        }
    }
}
