using ModManXN;

namespace TestFunc
{
public class Test_IterateClasses : Test_Base
{

    public override void Execute(string ModPath)
    {
        int i1, i2, i3, i4, i5, i6;

        Println("---------------");
        Println("CLASS ITERATION");
        Println("---------------");

        Println("");
        Println("Loading classes   : ...");
        ModMan.LoadClasses(ModPath + "\\Classes\\Classes.ini");

        IXClsInfo ClsInfo = ModMan.ClsInfo;
        i4 = ClsInfo.Ncls;
        // Load time is reported as a double and truncated to whole milliseconds for display.
        i6 = (int)ClsInfo.LoadTime;

        Println("Number of classes : " + i4);
        Println("Load time         : " + i6 + " msec");

        Println("");
        Println("List of classes:");
        // Class indexes run from zero to Ncls - 1; the printed number is shifted by one.
        for (i1 = 0; i1 < i4; i1++)
        {
            IXSubModel SubModel = (ModManXN.IXSubModel)ClsInfo.SubModels(i1);
            Println((i1+1) + "\t" + SubModel.ClsName);
            Pause(i1, 10);
        }

        Println("");
        Println("List of parameters in TAbsorption");
        IXSubModel SubModel2 = (ModManXN.IXSubModel)ClsInfo.SubModels("TAbsorption");
        i5 = SubModel2.Npar;
        for (i1 = 0; i1 < i5; i1++)
        {
            IXSymbol Symbol = (ModManXN.IXSymbol)SubModel2.Symbols(TSymType.stPar, i1);
            Println((i1+1) + "\t" + Symbol.Name);
        }

        // Class index and parameter sub-index are read here so the numeric addressing forms below
        // select the same symbol as the name forms.
        i2 = ((ModManXN.IXSubModel)ClsInfo.SubModels("TAbsorption")).ClsIndex;
        i3 = ((ModManXN.IXSymbol)ClsInfo.Symbols(TSymType.stNone, "TAbsorption.k01", "")).SubIndex;

		// Every line below resolves TAbsorption.k01 by a different route, either by full name, by
		// short name plus class, or by index, so all should print the same name.
		Println("\nAlternate symbol addressing modes:");
        Println("1a\t" + ((ModManXN.IXSymbol)ClsInfo.Symbols(TSymType.stNone, "TAbsorption.k01", "")).Name);
        Println("1b\t" + ((ModManXN.IXSymbol)ClsInfo.Symbols(TSymType.stNone, "k01", "TAbsorption")).Name);
        Println("1c\t" + ((ModManXN.IXSymbol)ClsInfo.Symbols(TSymType.stPar, i3, i2)).Name);
        Println("2a\t" + ((ModManXN.IXSymbol)((ModManXN.IXSubModel)ClsInfo.SubModels("TAbsorption")).Symbols(TSymType.stNone, "k01")).Name);
        Println("2b\t" + ((ModManXN.IXSymbol)((ModManXN.IXSubModel)ClsInfo.SubModels("TAbsorption")).Symbols(TSymType.stPar, i3)).Name);
        Println("2c\t" + ((ModManXN.IXSymbol)((ModManXN.IXSubModel)ClsInfo.SubModels(i2)).Symbols(TSymType.stNone, "k01")).Name);
        Println("2d\t" + ((ModManXN.IXSymbol)((ModManXN.IXSubModel)ClsInfo.SubModels(i2)).Symbols(TSymType.stPar, i3)).Name);
    }

}

}
