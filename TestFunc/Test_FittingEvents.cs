/*
 * Fits the F01b model while printing the iteration number and sum of squares from a FitOutput
 * handler. Execute stores FitData in a field before optimizing, so the handler can read it. The
 * handler is attached for the Optimize call only.
 */
using ModManXN;

namespace TestFunc
{
public class Test_FittingEvents : Test_Base
{
    /// <summary>
    /// These fields are shared with FitOutput, which has no parameters of its own.
    /// </summary>
    private IXModInfo ModInfo;
    private IXFitData FitData;

    public override void Execute(string ModPath)
    {
        Println("-------------------");
        Println("FITTING WITH EVENTS");
        Println("-------------------");

        Println("");
        Println("Loading classes   : ...");
        ModMan.LoadClasses(ModPath + "\\Classes\\Classes.ini");

        Println("Loading model     : ...");
        ModMan.LoadModel(ModPath + "\\Models\\F01b.mod");

        Println("Building model    : ...");
        ModMan.BuildModel(TCalcMode.cmDefault, TCommand.cmd_All);

        // FitOutput reads the iteration data from FitData, which the fit keeps up to date.
        ModInfo = ModMan.ModInfo;
        FitData = ((IXFitInfo)ModMan.FitInfo).FitData;

        Println("Fitting model     : ...");
        Println("");
        Println("Nit\tSosq");
        // The handler is added just before Optimize and removed right after it. This stops later
        // runs on the same ModMan from printing through it.
        ModMan.FitOutput += FitOutput;
        ModMan.Optimize();
        ModMan.FitOutput -= FitOutput;

        Println("");
        Println("Ready");
    }

    public void FitOutput()
    {
        // called by fitting code

        Println(FitData.Nit + "\t" + FitData.Sosq);
        // Pause fires when (Nit+1) is a multiple of 10, so it fires after iterations 9, 19, 29 and
        // so on.
        Pause(FitData.Nit, 10);
    }

}

}
