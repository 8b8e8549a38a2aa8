/*
 * Sets up the patient, the drug parameters, the dose and time units, the target concentration
 * window and an infusion route for the REG_EXA regimen. It then runs the dose calculation and the
 * practical dose calculation, prints the regimens and saves the whole state to Dump.bin.
 * Test_Profile and Test_Simulate load that file, so this test has to run before them.
 */
namespace TestFunc {
    using DosManXN;

    public class Test_CalcDos : Test_Base {
        public override void Execute() {
            var xpatient = DosMan.Patient;
            var xdrugParm = DosMan.Drug.NormParm;
            var sett = DosMan.Settings;
            var targets = sett.Targets;
            var reg = DosMan.Dosage;
            var RP = reg.Regimen(TXRegType.REG_EXA);

            // Ccr is derived from whatever CrCor already holds, so it scales with CrCor instead of
            // being fixed.
            xpatient.Ccr = (200.0 * xpatient.CrCor);

            xdrugParm.Ncomp = 1;
            xdrugParm.CLm = 0.497297297297297;
            xdrugParm.CLr = 0.79;
            xdrugParm.V1 = 0.39;

            // Dose units fill slots 1 to 4 and time units fill slots 1 and 2.
            sett.set_DoseUnits(1, 100.0);
            sett.set_DoseUnits(2, 200.0);
            sett.set_DoseUnits(3, 500.0);
            sett.set_DoseUnits(4, 1000.0);

            sett.set_TimeUnits(1, 12.0);
            sett.set_TimeUnits(2, 24.0);

            targets.Cmin = 5.0;
            targets.Cmax = 35.0;

            RP.Roa = TXRoaType.ROA_IF;
            RP.Tinf = 1.0;

            // Every input above has to be set before CalcDos, and CalcDos runs before CalcPracDos.
            reg.CalcDos(true);
            reg.CalcPracDos(TXRegType.REG_EXA);

            // The cast assumes regimen types are consecutive integers from 0 to REG_P4.
            for (int i = 0; i <= (int)TXRegType.REG_P4; ++i)
                PrintRegimen(reg.Regimen((TXRegType)i));

            DosMan.Save("Dump.bin");
        }
    }
}
