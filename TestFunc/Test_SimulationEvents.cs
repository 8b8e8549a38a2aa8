/*
 * Simulates the A01a model and, at each output point, prints the output index and current time
 * from a SimOutput handler. Execute stores ModInfo in a field before simulating, so the handler
 * can read Tsim. The handler is attached only for the Simulate call.
 */
using ModManXN;

namespace TestFunc
{
public class Test_SimulationEvents : Test_Base
{
    /// <summary>
    /// This field is shared with SimOutput, which receives only index and type values.
    /// </summary>
    private IXModInfo ModInfo;

    public override void Execute(string ModPath)
    {
        Println("----------------------");
        Println("SIMULATION WITH EVENTS");
        Println("----------------------");

        Println("");
        Println("Loading classes   : ...");
        ModMan.LoadClasses(ModPath + "\\Classes\\Classes.ini");

        Println("Loading model     : ...");
        ModMan.LoadModel(ModPath + "\\Models\\A01a.mod");

        Println("Building model    : ...");
        ModMan.BuildModel(TCalcMode.cmDefault, TCommand.cmd_All);

        // SimOutput reads the clock from ModInfo at each output point.
        ModInfo = ModMan.ModInfo;

        Println("Simulating model  : ...");
        Println("");
        Println("Index\t\tTime");
        // The handler is added just before Simulate and removed right after it, so later runs do
        // not call it.
        ModMan.SimOutput += SimOutput;
        ModMan.Simulate();
        ModMan.SimOutput -= SimOutput;

        Println("");
        Println("Ready");
    }

    public void SimOutput(int OutIndex, int OutType, ref bool Break)
    {
        // called by simulation code

        Println(OutIndex + "\t\t" + ModInfo.Tsim);
        // Waits for enter whenever (OutIndex+1) is a multiple of 10, for example at indices 9 and
        // 19.
        Pause(OutIndex, 10);
    }

}

}
