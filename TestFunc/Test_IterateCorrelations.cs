/*
 * Loads and fits the F01b model, then prints the parameter correlation matrix. The rows and
 * columns are labelled with the full parameter names. Both the labels and the matrix cells are
 * indexed 0 to Npar-1, so row i and column j refer to the same parameters as stPar symbols i and
 * j.
 */
using ModManXN;

namespace TestFunc
{
public class Test_IterateCorrelations : Test_Base
{

    public override void Execute(string ModPath)
    {
        int i, j, n;

        Println("---------------------");
        Println("CORRELATION ITERATION");
        Println("---------------------");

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
        n = ModInfo.Npar;

		Print("Symbol\t");
        // The header row lists the column labels, which are the parameter names in index order.
        for (j = 0; j < n; j++)
        {
            IXSymbol Symbol = (IXSymbol)ModInfo.Symbols(TSymType.stPar, j, "");
            Print(Symbol.NameFull + "\t");
        }
        Println("");
        // There is one row per parameter, giving an n by n grid. For example, 3 parameters produce
        // 9 cells.
        for (i = 0; i < n; i++)
        {
            IXSymbol Symbol = (IXSymbol)ModInfo.Symbols(TSymType.stPar, i, "");
            Print(Symbol.NameFull + "\t");
            for (j = 0; j < n; j++)
            {
                IXCorrelation Correlation = (IXCorrelation)ModInfo.Correlations(i, j);
                // Each cell is printed with 4 decimals in a field of width 6.
                Print(fmt(Correlation.Value, 6, 4) + "\t");
            }
            Println("");
        }

        Println("");
        Println("Ready");
    }

}

}
