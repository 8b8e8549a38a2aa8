using ModManXN;

namespace TestFunc
{
public class Test_IterateObjects : Test_Base
{

    public override void Execute(string ModPath)
    {
        int i1, i2, i3, i4, i5, i7;

        Println("----------------");
        Println("OBJECT ITERATION");
        Println("----------------");

        Println("");
        Println("Loading classes   : ...");
        ModMan.LoadClasses(ModPath + "\\Classes\\Classes.ini");

        Println("Loading model     : ...");
        // The model file needs the classes loaded first, because its objects are instances of
        // those classes.
        ModMan.LoadModel(ModPath + "\\Models\\A01a.mod");

        Println("Building model    : ...");
        // Objects and their symbols can be read only after the build; before it the object count
        // would not reflect the model.
        ModMan.BuildModel(TCalcMode.cmDefault, TCommand.cmd_All);

        IXModInfo ModInfo = ModMan.ModInfo;
        IXGenInfo GenInfo = ModMan.GenInfo;
        i4 = ModInfo.Nmod;
        i7 = (int)GenInfo.BuildTime;

        Println("Number of objects : " + i4);
        Println("Build time        : " + i7 + " msec");

        Println("");
        Println("List of objects:");
        for (i1 = 0; i1 < i4; i1++)
        {
            IXSubModel SubModel = (ModManXN.IXSubModel)ModInfo.SubModels(i1);
            Println((i1+1) + "\t" + SubModel.ObjName);
            Pause(i1, 10);
        }

        IXSubModel SubModel2 = (ModManXN.IXSubModel)ModInfo.SubModels("I3");
        i5 = SubModel2.Npar;

        Println("");
        Println("Class of object I3: " + SubModel2.ClsName);

        Println("");
        Println("List of parameters in object I3:");
        for (i1 = 0; i1 < i5; i1++)
        {
            IXSymbol Symbol = (ModManXN.IXSymbol)SubModel2.Symbols(TSymType.stPar, i1);
            Println((i1+1) + "\t" + Symbol.Name + "\t" + Symbol.Value);
        }

        // ObjIndex and SubIndex address k01 within object I3, while ModIndex is its position among
        // all parameters of the model, which is why form 1d needs no object.
        i2 = ((ModManXN.IXSubModel)ModInfo.SubModels("I3")).ObjIndex;
        i3 = ((ModManXN.IXSymbol)ModInfo.Symbols(TSymType.stNone, "I3.k01", "")).SubIndex;
        i4 = ((ModManXN.IXSymbol)ModInfo.Symbols(TSymType.stNone, "I3.k01", "")).ModIndex;

		// Each line names I3.k01 through a different addressing route; all should print the same
		// full name.
		Println("\nAlternate symbol addressing modes:");
        Println("1a\t" + ((ModManXN.IXSymbol)ModInfo.Symbols(TSymType.stNone, "I3.k01", "")).NameFull);
        Println("1b\t" + ((ModManXN.IXSymbol)ModInfo.Symbols(TSymType.stNone, "k01", "I3")).NameFull);
        Println("1c\t" + ((ModManXN.IXSymbol)ModInfo.Symbols(TSymType.stPar, i3, i2)).NameFull);
        Println("1d\t" + ((ModManXN.IXSymbol)ModInfo.Symbols(TSymType.stPar, i4, "")).NameFull);
        Println("2a\t" + ((ModManXN.IXSymbol)((ModManXN.IXSubModel)ModInfo.SubModels("I3")).Symbols(TSymType.stNone, "k01")).NameFull);
        Println("2b\t" + ((ModManXN.IXSymbol)((ModManXN.IXSubModel)ModInfo.SubModels("I3")).Symbols(TSymType.stPar, i3)).NameFull);
        Println("2c\t" + ((ModManXN.IXSymbol)((ModManXN.IXSubModel)ModInfo.SubModels(i2)).Symbols(TSymType.stNone, "k01")).NameFull);
        Println("2d\t" + ((ModManXN.IXSymbol)((ModManXN.IXSubModel)ModInfo.SubModels(i2)).Symbols(TSymType.stPar, i3)).NameFull);
    }

}

}
