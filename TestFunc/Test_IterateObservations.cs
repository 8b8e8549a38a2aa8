/*
 * Loads and fits the Z01b model, then prints its observations twice. The first list is merged,
 * indexed over NYobs. The second is grouped by data symbol, where each of the Ndat stData symbols
 * lists its own Nobs observations. Each row shows the time, the observed value and the predicted
 * value.
 */
using ModManXN;

namespace TestFunc
{
public class Test_IterateObservations : Test_Base
{

    public override void Execute(string ModPath)
    {
        int i, j, n, nDat, nObs;
        IXSymbol Symbol;
        IXObservation Observation;
        string sObj, sTime, sObs, sPred;

        Println("---------------------");
        Println("OBSERVATION ITERATION");
        Println("---------------------");

        Println("");
        Println("Loading classes   : ...");
        ModMan.LoadClasses(ModPath + "\\Classes\\Classes.ini");

        Println("Loading model     : ...");
        ModMan.LoadModel(ModPath + "\\Models\\Z01b.mod");

        Println("Building model    : ...");
        ModMan.BuildModel(TCalcMode.cmDefault, TCommand.cmd_All);

        Println("Fitting model     : ...");
        ModMan.Optimize();

        IXModInfo ModInfo = ModMan.ModInfo;
        // NYobs is the total number of observations across all data, while Ndat is the number of
        // data symbols.
        nObs = ModInfo.NYobs;
        nDat = ModInfo.Ndat;

        Println("");
        Println("Merged observation list:");
        Println("");
        Println("Time\t\tObs\t\tPred");
        for (i = 0; i < nObs; i++)
        {
            // Passing stAny with -1, -1 reads entry i of the combined list rather than an entry
            // for one symbol.
            Observation = (IXObservation)ModInfo.Observations(i, TSymType.stAny, -1, -1);
            sTime = fmt(Observation.DTime, 10, 4);
            sObs  = fmt(Observation.Value, 10, 4);
            sPred = fmt(Observation.Pred, 10, 4);
            Println(sTime + "\t" + sObs + "\t" + sPred);
            Pause(i, 10);
        }

        Println("");
        Println("Separated observation list:");
        Println("");
        Println("Time\t\tObs\t\tPred");
        for (i = 0; i < nDat; i++)
        {
            // Data symbols are indexed 0 to Ndat-1 among the stData symbols.
            Symbol = (IXSymbol)ModInfo.Symbols(TSymType.stData, i, "");
            sObj = Symbol.NameFull;
            // Nobs is this symbol's own count, and it bounds the inner loop.
            n = Symbol.Nobs;
            Println("");
            Println(sObj);
            for (j = 0; j < n; j++)
            {
                Observation = (IXObservation)Symbol.Observations(j);
                sTime = fmt(Observation.DTime, 10, 4);
                sObs  = fmt(Observation.Value, 10, 4);
                sPred = fmt(Observation.Pred, 10, 4);
                Println(sTime + "\t" + sObs + "\t" + sPred);
                // Because j restarts for each symbol, the pause count also restarts for every data
                // symbol.
                Pause(j, 10);
            }
        }

    }

}

}
