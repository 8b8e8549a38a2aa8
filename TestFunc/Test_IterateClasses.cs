/*
 * Loads only the class library, with no model, and lists every class. It then prints the
 * parameters of TAbsorption. Finally it reaches the parameter k01 through seven different lookup
 * routes, by name or by index, either from ClsInfo directly or through the class's SubModel.
 */
using ModManXN;

namespace TestFunc
{
public class Test_IterateClasses : Test_Base
{

    public override void Execute(string ModPath)
    {
        int i, iCls, iSym, nCls, nPar, tLoad;

        Println("---------------");
        Println("CLASS ITERATION");
        Println("---------------");

        Println("");
        Println("Loading classes   : ...");
        ModMan.LoadClasses(ModPath + "\\Classes\\Classes.ini");

        IXClsInfo ClsInfo = ModMan.ClsInfo;
        // Ncls is taken from ClsInfo. It is available once LoadClasses has run, before any model
        // exists.
        nCls = ClsInfo.Ncls;
        tLoad = (int)ClsInfo.LoadTime;

        Println("Number of classes : " + nCls);
        Println("Load time         : " + tLoad + " msec");

        Println("");
        Println("List of classes:");
        for (i = 0; i < nCls; i++)
        {
            IXSubModel SubModel = (IXSubModel)ClsInfo.SubModels(i);
            Println((i+1) + "\t" + SubModel.ClsName);
            // Waits for enter after every tenth class listed.
            Pause(i, 10);
        }

        Println("");
        Println("List of parameters in TAbsorption");
        // SubModels accepts either a class name, as here, or an index, as in the loop above.
        IXSubModel SubModel2 = (IXSubModel)ClsInfo.SubModels("TAbsorption");
        nPar = SubModel2.Npar;
        for (i = 0; i < nPar; i++)
        {
            IXSymbol Symbol = (IXSymbol)SubModel2.Symbols(TSymType.stPar, i);
            Println((i+1) + "\t" + Symbol.Name);
        }

        // These two indices are used by the index-based routes 1c, 2b, 2c and 2d. ClsIndex is the
        // class's position, and SubIndex is the position of k01 inside its class.
        iCls = ((IXSubModel)ClsInfo.SubModels("TAbsorption")).ClsIndex;
        iSym = ((IXSymbol)ClsInfo.Symbols(TSymType.stNone, "TAbsorption.k01", "")).SubIndex;

		Println("\nAlternate symbol addressing modes:");
        // Routes 1a to 1c ask ClsInfo for the symbol: by dotted full name, by short name with the
        // class name as the third argument, or by stPar index plus class index. Routes 2a to 2d go
        // through the SubModel instead.
        Println("1a\t" + ((IXSymbol)ClsInfo.Symbols(TSymType.stNone, "TAbsorption.k01", "")).Name);
        Println("1b\t" + ((IXSymbol)ClsInfo.Symbols(TSymType.stNone, "k01", "TAbsorption")).Name);
        Println("1c\t" + ((IXSymbol)ClsInfo.Symbols(TSymType.stPar, iSym, iCls)).Name);
        Println("2a\t" + ((IXSymbol)((IXSubModel)ClsInfo.SubModels("TAbsorption")).Symbols(TSymType.stNone, "k01")).Name);
        Println("2b\t" + ((IXSymbol)((IXSubModel)ClsInfo.SubModels("TAbsorption")).Symbols(TSymType.stPar, iSym)).Name);
        Println("2c\t" + ((IXSymbol)((IXSubModel)ClsInfo.SubModels(iCls)).Symbols(TSymType.stNone, "k01")).Name);
        Println("2d\t" + ((IXSymbol)((IXSubModel)ClsInfo.SubModels(iCls)).Symbols(TSymType.stPar, iSym)).Name);
    }

}

}
