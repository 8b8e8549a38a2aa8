using ModManXN;

namespace TestFunc
{
public partial class Test_FittingEvents : Test_Base
{
    private IXModInfo ModInfo;
    private IXFitData FitData;

    public void FitOutput()
    {
        // called by fitting code

        Println(FitData.Nit + "\t" + FitData.Sosq);
        // Pauses whenever Nit + 1 is a multiple of ten.
        Pause(FitData.Nit, 10);
    }

}

}
