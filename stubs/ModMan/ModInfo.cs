// Stand-in for the ModMan COM engine (there is no COM here): the objects behind its properties,
// the classes and symbols of the library, the objects, symbols and observations of the model.
namespace ModManXN
{
    using System.Collections.Generic;
    using System.Linq;
    using DynamicExpresso;

    /// <summary>
    /// A class of the library or an object of the model, with its symbols in the order the class
    /// declares them.
    /// </summary>
    internal sealed class SubModel : IXSubModel
    {
        public string Name;
        public SubModel Class;
        public List<Symbol> Syms = new List<Symbol>();
        /// <summary>The class's variables in the order they are computed, each with its formula.</summary>
        public List<KeyValuePair<Symbol, Lambda>> Formulas = new List<KeyValuePair<Symbol, Lambda>>();

        public string ClsName { get; set; }
        public string ObjName { get; set; }
        public int ClsIndex { get; set; }
        public int ObjIndex { get; set; }
        public int Npar { get { return Syms.Count(s => s.Type == TSymType.stPar); } }

        public object Symbols(TSymType SymType, object Index)
        {
            return SymbolTable.Pick(Syms, SymType, Index);
        }

        public Symbol Add(string SymName, TSymType SymType)
        {
            var sym = new Symbol { Owner = this, Name = SymName, Type = SymType, Slot = Syms.Count + 1 };
            Syms.Add(sym);
            return sym;
        }

        /// <summary>A new object of this class, its symbols in the class's order.</summary>
        public SubModel Instance(string Obj, int Index)
        {
            var obj = new SubModel { Name = Obj, Class = this, ClsName = ClsName, ObjName = Obj, ClsIndex = ClsIndex, ObjIndex = Index };
            foreach (Symbol s in Syms)
                obj.Add(s.Name, s.Type);
            return obj;
        }
    }

    internal sealed class Symbol : IXSymbol
    {
        public SubModel Owner;
        public TSymType Type;
        /// <summary>Place of the symbol's value among the arguments of the class's formulas.</summary>
        public int Slot;
        public bool Fit;
        public List<Observation> Obs = new List<Observation>();

        public string Name { get; set; }
        public string NameFull { get { return Owner.Name + "." + Name; } }
        public double Value { get; set; }
        public double Vse { get; set; }
        public int SubIndex { get; set; }
        public int ModIndex { get; set; }
        public int Nobs { get { return Obs.Count; } }

        public object Observations(int Index)
        {
            return Obs[Index];
        }
    }

    internal sealed class Observation : IXObservation
    {
        public Symbol Sym;
        public double DTime { get; set; }
        public double Value { get; set; }
        public double Pred { get; set; }
    }

    internal sealed class Correlation : IXCorrelation
    {
        public double Value { get; set; }
    }

    /// <summary>
    /// Sub-models and the symbol addressing that the class library and the model share.
    /// </summary>
    internal class SymbolTable
    {
        public List<SubModel> Subs = new List<SubModel>();

        /// <summary>The symbols of one type (stNone or stAny: all), sub-model by sub-model.</summary>
        public List<Symbol> All(TSymType SymType)
        {
            return Subs.SelectMany(s => s.Syms).Where(s => Fits(s, SymType)).ToList();
        }

        public object SubModels(object Index)
        {
            string name = Index as string;
            SubModel sub = name != null ? Subs.Find(s => s.Name == name) : Subs.ElementAtOrDefault((int)Index);
            return sub ?? throw XModManClass.Error(4, "Unknown object or class " + Index);
        }

        public object Symbols(TSymType SymType, object Index, object Owner)
        {
            string name = Index as string;
            if ("".Equals(Owner) && name != null)
            {
                int dot = name.LastIndexOf('.');
                if (dot < 0) throw XModManClass.Error(4, "Unknown symbol " + name);
                Owner = name.Substring(0, dot);
                Index = name.Substring(dot + 1);
            }
            else if ("".Equals(Owner))
                return Pick(All(SymType), SymType, Index);
            return ((SubModel)SubModels(Owner)).Symbols(SymType, Index);
        }

        /// <summary>Numbers each symbol within its sub-model and within the whole table, by type.</summary>
        public void Number()
        {
            var global = new Dictionary<TSymType, int>();
            foreach (SubModel sub in Subs)
            {
                var local = new Dictionary<TSymType, int>();
                foreach (Symbol s in sub.Syms)
                {
                    local.TryGetValue(s.Type, out int i);
                    global.TryGetValue(s.Type, out int g);
                    s.SubIndex = i;
                    s.ModIndex = g;
                    local[s.Type] = i + 1;
                    global[s.Type] = g + 1;
                }
            }
        }

        internal static bool Fits(Symbol s, TSymType SymType)
        {
            return SymType == TSymType.stNone || SymType == TSymType.stAny || s.Type == SymType;
        }

        /// <summary>A symbol by short name, or by its place among the symbols of that type.</summary>
        internal static Symbol Pick(List<Symbol> Syms, TSymType SymType, object Index)
        {
            List<Symbol> list = Syms.FindAll(s => Fits(s, SymType));
            string name = Index as string;
            Symbol sym = name != null ? list.Find(s => s.Name == name) : list.ElementAtOrDefault((int)Index);
            return sym ?? throw XModManClass.Error(4, "Unknown symbol " + Index);
        }
    }

    internal sealed class ClsInfo : SymbolTable, IXClsInfo
    {
        public int Ncls { get { return Subs.Count; } }
        public double LoadTime { get; set; }
    }

    internal sealed class ModInfo : SymbolTable, IXModInfo
    {
        public double[,] Correl = new double[0, 0];

        public int Npar { get { return All(TSymType.stPar).Count; } }
        public int Nmod { get { return Subs.Count; } }
        public int NYobs { get { return Obs(TSymType.stAny, -1, -1).Count; } }
        public int Ndat { get { return All(TSymType.stData).Count; } }
        public double Tsim { get; set; }

        public object Correlations(int Index1, int Index2)
        {
            return new Correlation { Value = Correl[Index1, Index2] };
        }

        public object Observations(int Index, TSymType SymType, int ObjIndex, int SymIndex)
        {
            return Obs(SymType, ObjIndex, SymIndex)[Index];
        }

        /// <summary>
        /// The observations of the data symbols that the filter takes (-1: any object or symbol),
        /// in time order.
        /// </summary>
        public List<Observation> Obs(TSymType SymType, int ObjIndex, int SymIndex)
        {
            return All(TSymType.stData).Where(s => Fits(s, SymType) && (ObjIndex < 0 || s.Owner.ObjIndex == ObjIndex) && (SymIndex < 0 || s.SubIndex == SymIndex))
                .SelectMany(s => s.Obs).OrderBy(o => o.DTime).ToList();
        }
    }

    internal sealed class FitInfo : IXFitInfo, IXFitData
    {
        public IXFitData FitData { get { return this; } }
        public int Nit { get; set; }
        public double Sosq { get; set; }
        public double CPUtime { get; set; }
    }
}
