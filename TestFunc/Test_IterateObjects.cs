/*
 * Loads and builds the A01a model without fitting or simulating it, and lists every object it
 * contains. It then shows the class and parameters of object I3. Finally it reaches the parameter
 * I3.k01 through eight lookup routes, using names, indices within the object, or a model-wide
 * index.
 */
using ModManXN;

namespace TestFunc
{
public class Test_IterateObjects : Test_Base
{

    public override void Execute(string ModPath)
    {
        int i, iObj, iSym, iMod, nObj, nPar, tBuild;

        Println("----------------");
        Println("OBJECT ITERATION");
        Println("----------------");

        Println("");
        Println("Loading classes   : ...");
        ModMan.LoadClasses(ModPath + "\\Classes\\Classes.ini");

        Println("Loading model     : ...");
        ModMan.LoadModel(ModPath + "\\Models\\A01a.mod");

        Println("Building model    : ...");
        ModMan.BuildModel(TCalcMode.cmDefault, TCommand.cmd_All);

        IXModInfo ModInfo = ModMan.ModInfo;
        IXGenInfo GenInfo = ModMan.GenInfo;
        // Nmod gives the number of objects, which bounds the loop over SubModels(i).
        nObj = ModInfo.Nmod;
        tBuild = (int)GenInfo.BuildTime;

        Println("Number of objects : " + nObj);
        Println("Build time        : " + tBuild + " msec");

        Println("");
        Println("List of objects:");
        for (i = 0; i < nObj; i++)
        {
            // Inside a model, a SubModel carries an object name (ObjName) as well as its class
            // name (ClsName).
            IXSubModel SubModel = (IXSubModel)ModInfo.SubModels(i);
            Println((i+1) + "\t" + SubModel.ObjName);
            // Waits for enter after every tenth object.
            Pause(i, 10);
        }

        IXSubModel SubModel2 = (IXSubModel)ModInfo.SubModels("I3");
        nPar = SubModel2.Npar;

        Println("");
        Println("Class of object I3: " + SubModel2.ClsName);

        Println("");
        Println("List of parameters in object I3:");
        for (i = 0; i < nPar; i++)
        {
            IXSymbol Symbol = (IXSymbol)SubModel2.Symbols(TSymType.stPar, i);
            // Value is the parameter value held after BuildModel. No fit or simulation has run at
            // this point.
            Println((i+1) + "\t" + Symbol.Name + "\t" + Symbol.Value);
        }

        iObj = ((IXSubModel)ModInfo.SubModels("I3")).ObjIndex;
        // SubIndex is the position of k01 inside I3. ModIndex is its position across the whole
        // model.
        iSym = ((IXSymbol)ModInfo.Symbols(TSymType.stNone, "I3.k01", "")).SubIndex;
        iMod = ((IXSymbol)ModInfo.Symbols(TSymType.stNone, "I3.k01", "")).ModIndex;

		Println("\nAlternate symbol addressing modes:");
        Println("1a\t" + ((IXSymbol)ModInfo.Symbols(TSymType.stNone, "I3.k01", "")).NameFull);
        Println("1b\t" + ((IXSymbol)ModInfo.Symbols(TSymType.stNone, "k01", "I3")).NameFull);
        // Route 1c pairs the index within the object with the object index.
        Println("1c\t" + ((IXSymbol)ModInfo.Symbols(TSymType.stPar, iSym, iObj)).NameFull);
        // Route 1d uses only the model-wide index, with an empty object name.
        Println("1d\t" + ((IXSymbol)ModInfo.Symbols(TSymType.stPar, iMod, "")).NameFull);
        // Routes 2a to 2d first select the I3 SubModel, by name or by ObjIndex, and then find k01
        // inside it.
        Println("2a\t" + ((IXSymbol)((IXSubModel)ModInfo.SubModels("I3")).Symbols(TSymType.stNone, "k01")).NameFull);
        Println("2b\t" + ((IXSymbol)((IXSubModel)ModInfo.SubModels("I3")).Symbols(TSymType.stPar, iSym)).NameFull);
        Println("2c\t" + ((IXSymbol)((IXSubModel)ModInfo.SubModels(iObj)).Symbols(TSymType.stNone, "k01")).NameFull);
        Println("2d\t" + ((IXSymbol)((IXSubModel)ModInfo.SubModels(iObj)).Symbols(TSymType.stPar, iSym)).NameFull);
    }

}

}
