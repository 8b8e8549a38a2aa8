using ModManXN;

namespace TestFunc
{
public partial class Test_SimulationEvents : Test_Base
{
    private IXModInfo ModInfo;

    /// <summary>
    /// OutIndex starts at zero, so the pause comes every tenth output line.
    /// </summary>
    public void SimOutput(int OutIndex, int OutType, ref bool Break)
    {
        // called by simulation code

        Println(OutIndex + "\t\t" + ModInfo.Tsim);
        Pause(OutIndex, 10);
    }

}

}
