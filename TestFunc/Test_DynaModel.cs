/*
 * Builds a one-object model in memory instead of reading a model file, then fits it and prints the
 * results. Definition lines are written into the manager's ModFile section by section. The classes
 * are then loaded, the model is built and optimized. After that, the iteration count, the sum of
 * squares and the two fitted parameters are read back.
 */
using ModManXN;

namespace TestFunc
{
public class Test_DynaModel : Test_Base
{

    public override void Execute(string ModPath)
    {
        IXModFile ModFile = ModMan.ModFile;
        Println("------------------------");
        Println("DYNAMIC MODEL GENERATION");
        Println("------------------------");
        Println("");
        // Each WriteString call adds one text line under the named section, so the OBJECTS,
        // VARIABLES and PARAMETERS entries are built up line by line. These are written before
        // BuildModel is called.
        ModFile.WriteString("OBJECTS", "", "Exp    TExp1");
        ModFile.WriteString("VARIABLES", "", "Exp.C1   0   1");
        ModFile.WriteString("PARAMETERS", "", "Exp.L1  0.5 1");
        ModFile.WriteString("PARAMETERS", "", "Exp.P1  100 1");
        // The first matrix line is the header that names the columns: Time and the observed symbol
        // Exp.C1. Each later line is one time and value pair for that column.
        ModFile.WriteString("OBSERVATION MATRIX", "", "Time    Exp.C1");
        ModFile.WriteString("OBSERVATION MATRIX", "", "2.05    31");
        ModFile.WriteString("OBSERVATION MATRIX", "", "3.02    29.7");
        ModFile.WriteString("OBSERVATION MATRIX", "", "3.98    25.22");
        ModFile.WriteString("OBSERVATION MATRIX", "", "4.98    21.23");
        ModFile.WriteString("OBSERVATION MATRIX", "", "6.02    18.26");
        ModFile.WriteString("OBSERVATION MATRIX", "", "7.98    15.99");
        ModFile.WriteString("OBSERVATION MATRIX", "", "10      14.29");
        ModFile.WriteString("OBSERVATION MATRIX", "", "12.05   12.47");
        ModFile.WriteString("OBSERVATION MATRIX", "", "15.07   9.46");
        ModFile.WriteString("OBSERVATION MATRIX", "", "20      8.05");
        ModFile.WriteString("OBSERVATION MATRIX", "", "24.97   6.74");
        ModFile.WriteString("OBSERVATION MATRIX", "", "30.02   5.65");
        ModFile.WriteString("OBSERVATION MATRIX", "", "40      4.17");
        ModFile.WriteString("OBSERVATION MATRIX", "", "50.1    3.56");
        ModFile.WriteString("OBSERVATION MATRIX", "", "60.02   2.41");
        ModFile.WriteString("OBSERVATION MATRIX", "", "75.08   1.84");
        ModFile.WriteString("OBSERVATION MATRIX", "", "90.1    1.65");
        ModFile.WriteString("OBSERVATION MATRIX", "", "104.93  1.41");
        ModFile.WriteString("OBSERVATION MATRIX", "", "119.91  1.11");
        ModFile.WriteString("OBSERVATION MATRIX", "", "149.97  1.14");
        Println("Loading classes   : ...");
        // The class file is found under the Classes subfolder of ModPath. For example, a ModPath
        // of C:\M gives C:\M\Classes\Classes.ini.
        ModMan.LoadClasses(ModPath + "\\Classes\\Classes.ini");
        Println("Building model    : ...");
        ModMan.BuildModel(TCalcMode.cmDefault, TCommand.cmd_All);
        Println("Fitting model     : ...");
        ModMan.Optimize();
        Println("");

        // FitInfo must be cast to IXFitInfo to reach FitData. These values are only read after
        // Optimize has returned.
        Println("Nit    = " + ((IXFitInfo)ModMan.FitInfo).FitData.Nit);
        Println("Sosq   = " + ((IXFitInfo)ModMan.FitInfo).FitData.Sosq);
        // An empty third argument with stNone looks the symbol up by its full dotted name.
        Println("Exp.L1 = " + ((IXSymbol)ModMan.ModInfo.Symbols(TSymType.stNone, "Exp.L1", "")).Value);
        Println("Exp.P1 = " + ((IXSymbol)ModMan.ModInfo.Symbols(TSymType.stNone, "Exp.P1", "")).Value);

    }

}

}
