/*
 * Loads and builds the A01a model and runs a simulation instead of a fit. It then prints the CPU
 * time and end time from the simulation, followed by the A1 values of objects D1 to D5. All
 * results are read after Simulate has returned.
 */
using ModManXN;

namespace TestFunc
{
public class Test_Simulation : Test_Base
{

    public override void Execute(string ModPath)
    {
        Println("-------------------------");
        Println("SIMULATION WITHOUT EVENTS");
        Println("-------------------------");

        Println("");
        Println("Loading classes   : ...");
        ModMan.LoadClasses(ModPath + "\\Classes\\Classes.ini");

        Println("Loading model     : ...");
        ModMan.LoadModel(ModPath + "\\Models\\A01a.mod");

        Println("Building model    : ...");
        ModMan.BuildModel(TCalcMode.cmDefault, TCommand.cmd_All);

        Println("Simulating model  : ...");
        // Simulate takes the place of Optimize. It produces no fitted values, so the results are
        // read from SimInfo and ModInfo.
        ModMan.Simulate();

        Println("");
        IXModInfo ModInfo = ModMan.ModInfo;
        IXSimInfo SimInfo = ModMan.SimInfo;

        // The fraction is dropped by the int cast, so 7.6 prints as 7.
        Println("CPU time    : " + (int)SimInfo.CPUtime + " msec");
        // Tsim is read after the run has finished.
        Println("End time    : " + ModInfo.Tsim + " h");

        Println("");
        // Each value is looked up by full dotted name and reflects the state after Simulate.
        Println("Value of D1.A1 : " + ((IXSymbol)ModInfo.Symbols(TSymType.stNone, "D1.A1", "")).Value);
        Println("Value of D2.A1 : " + ((IXSymbol)ModInfo.Symbols(TSymType.stNone, "D2.A1", "")).Value);
        Println("Value of D3.A1 : " + ((IXSymbol)ModInfo.Symbols(TSymType.stNone, "D3.A1", "")).Value);
        Println("Value of D4.A1 : " + ((IXSymbol)ModInfo.Symbols(TSymType.stNone, "D4.A1", "")).Value);
        Println("Value of D5.A1 : " + ((IXSymbol)ModInfo.Symbols(TSymType.stNone, "D5.A1", "")).Value);
        
        Println("");
        Println("Ready");
    }

}

}
