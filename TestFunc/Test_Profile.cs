/*
 * Loads the state saved by Test_CalcDos and scales the user regimen's Dl down by 100. For dose
 * counts 1 to 9 it recalculates the profile and prints it, then prints the steady-state profile.
 */
namespace TestFunc {
    using DosManXN;

    public class Test_Profile : Test_Base {
        public override void Execute() {
            DosMan.Load("Dump.bin");
                
            var reg = DosMan.Dosage;
            var RP = reg.Regimen(TXRegType.REG_EXA);
            var RN = reg.Regimen(TXRegType.REG_USR);

            // The division applies to the loaded value, so each run starts from the saved Dl.
            RN.Dl = RN.Dl/100.0;
            RN.Ndos = 1;

            Println("");
            PrintRegimen(RP);
            PrintRegimen(RN);
            Println("");

            for (int i = 1; i <= 9; ++i) {
                RN.Ndos = i;
                // CalcProf runs again on each pass because Ndos has changed.
                reg.CalcProf(TXRegType.REG_USR);
                Print(i + "  ");
                PrintProfile(RN.ProfileN);
            }
            Print("-  ");
            PrintProfile(RN.ProfileSS);
        }
    }
}
