/*
 * Loads the F01b model, fits it, and prints the CPU time and a table of every fitted parameter
 * with its value and standard error. The steps run in a fixed order: load classes, load the model,
 * build, then optimize.
 */
using ModManXN;

namespace TestFunc
{
public class Test_Fitting : Test_Base
{

    public override void Execute(string ModPath)
    {
        int    i, n;
        string name, value, se;

        Println("----------------------");
        Println("FITTING WITHOUT EVENTS");
        Println("----------------------");

        Println("");
        Println("Loading classes   : ...");
        ModMan.LoadClasses(ModPath + "\\Classes\\Classes.ini");

        Println("Loading model     : ...");
        ModMan.LoadModel(ModPath + "\\Models\\F01b.mod");

        Println("Building model    : ...");
        ModMan.BuildModel(TCalcMode.cmDefault, TCommand.cmd_All);

        Println("Fitting model     : ...");
        ModMan.Optimize();

        Println("");
        IXModInfo ModInfo = ModMan.ModInfo;
        IXFitData FitData = ((IXFitInfo)ModMan.FitInfo).FitData;
        // Npar bounds the loop, and index i selects the i-th stPar symbol.
        n = ModInfo.Npar;

        // Casting to int drops the fraction, so 12.9 prints as 12.
        Println("CPU time    : " + (int)FitData.CPUtime + " msec");

        Println("");
        Println("Param\t\tMean\t\tSE");
        for (i = 0; i < n; i++)
        {
            IXSymbol Symbol = (IXSymbol)ModInfo.Symbols(TSymType.stPar, i, "");
            name  = fmt(Symbol.NameFull, 8);
            // Pads the value to width 8 with 4 decimals. For example, 0.5 becomes "  0.5000".
            value = fmt(Symbol.Value, 8, 4);
            se    = fmt(Symbol.Vse, 8, 4);
            Println(name + "\t" + value + "\t" + se);
        }

        Println("");
        Println("Ready");
    }

}

}
