// Stand-in for the DosMan COM engine (there is no COM here): the drug database, one table
// Drugs.csv in the folder DataPath names (';'-separated, a header row; an empty cell is not
// given): Drug;Ind;Roa;Pop;RoaType;Ncomp;CLm;CLr;V1;ka;F;Cmin;Cmax.
namespace DosManXN
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    /// <summary>A record's drug, indication, route and population, by name and by ID.</summary>
    [Serializable]
    internal sealed class XDrugVectorClass : XDrugVector
    {
        public readonly int[] IDs = new int[4];
        public readonly string[] Names = { "", "", "", "" };

        public int DrugID { get { return IDs[0]; } set { IDs[0] = value; } }
        public int IndID { get { return IDs[1]; } set { IDs[1] = value; } }
        public int RoaID { get { return IDs[2]; } set { IDs[2] = value; } }
        public int PopID { get { return IDs[3]; } set { IDs[3] = value; } }
        public string Drug { get { return Names[0]; } }
        public string Ind { get { return Names[1]; } }
        public string Roa { get { return Names[2]; } }
        public string Pop { get { return Names[3]; } }
        public TXQueryOption QueryOption { get; set; }
    }

    [Serializable]
    public class XDatabaseClass : XDatabase
    {
        /// <summary>The columns of a drug vector, in its order.</summary>
        private static readonly string[] Keys = { "Drug", "Ind", "Roa", "Pop" };

        [NonSerialized]
        internal XDosManClass Owner;
        private readonly XDrugVectorClass m_Vector = new XDrugVectorClass();

        public string DataPath { get; set; } = "";
        public XDrugVector DrugVector { get { return m_Vector; } }

        /// <summary>The ID of a name: its 1-based place among the distinct values of the option's column.</summary>
        public int GetID(string Str, TXQueryOption Option)
        {
            int id = ID(Records(), Columns(Option)[0], Str);
            if (id == 0) throw XDosManClass.Error(2, "Unknown name " + Str);
            return id;
        }

        /// <summary>Loads the record the vector's four IDs select: drug parameters, targets and route.</summary>
        public void Fetch()
        {
            List<Dictionary<string, string>> records = Records();
            Dictionary<string, string> r = records.Find(x => Enumerable.Range(0, 4).All(k => ID(records, Keys[k], x[Keys[k]]) == m_Vector.IDs[k]));
            if (r == null) throw XDosManClass.Error(3, "No record for the IDs " + string.Join(", ", m_Vector.IDs));
            XDrugParmInfoClass parms = Owner.m_Drug.m_ParmInfo;
            parms.Set(TXParmIndex.PAR_CLm, Cell(r, "CLm"));
            parms.Set(TXParmIndex.PAR_CLr, Cell(r, "CLr"));
            parms.Set(TXParmIndex.PAR_V1, Cell(r, "V1"));
            parms.Set(TXParmIndex.PAR_ka, Cell(r, "ka"));
            parms.Set(TXParmIndex.PAR_F, Cell(r, "F"));
            Owner.m_Drug.m_NormParm.Ncomp = (int)(Cell(r, "Ncomp") ?? 1);
            Owner.m_Settings.m_Targets.Cmin = Cell(r, "Cmin") ?? 0;
            Owner.m_Settings.m_Targets.Cmax = Cell(r, "Cmax") ?? 0;
            var roa = (TXRoaType)Enum.Parse(typeof(TXRoaType), r["RoaType"]);
            for (int i = 0; i < 10; i++)
                Owner.m_Dosage.Regimen((TXRegType)i).Roa = roa;
            Fill(m_Vector, records, r, Keys);
        }

        /// <summary>DatOutput for each record (QUERY_ALL) or each distinct entry of the option's columns.</summary>
        public void EnumList(TXQueryOption Option)
        {
            List<Dictionary<string, string>> records = Records();
            string[] columns = Columns(Option);
            List<Dictionary<string, string>> entries = records.GroupBy(r => string.Join(";", columns.Select(c => r[c]))).Select(g => g.First()).ToList();
            for (int i = 0; i < entries.Count; i++)
                Output(i, entries.Count, Fill(new XDrugVectorClass { QueryOption = Option }, records, entries[i], columns), TXDatState.DAT_OK);
        }

        /// <summary>DatOutput for each record, DAT_NOK where CLm, CLr or V1 is missing or Cmin is not below Cmax.</summary>
        public void Extract()
        {
            List<Dictionary<string, string>> records = Records();
            for (int i = 0; i < records.Count; i++)
            {
                Dictionary<string, string> r = records[i];
                bool ok = Cell(r, "CLm").HasValue && Cell(r, "CLr").HasValue && Cell(r, "V1").HasValue && !(Cell(r, "Cmin") >= Cell(r, "Cmax"));
                Output(i, records.Count, Fill(new XDrugVectorClass { QueryOption = TXQueryOption.QUERY_ALL }, records, r, Keys), ok ? TXDatState.DAT_OK : TXDatState.DAT_NOK);
            }
        }

        public void SaveList(TXQueryOption Option) { throw new NotImplementedException(); }
        public void Load() { throw new NotImplementedException(); }

        private void Output(int i, int n, XDrugVectorClass Vector, TXDatState State)
        {
            foreach (IXDosManEvents sink in Owner.Events.Sinks)
                sink.DatOutput(i, n, Vector, State);
        }

        private List<Dictionary<string, string>> Records()
        {
            string file = Path.Combine(DataPath, "Drugs.csv");
            if (!File.Exists(file)) throw XDosManClass.Error(1, "Database not found: " + file);
            string[] lines = File.ReadAllLines(file).Where(l => l.Trim().Length > 0).ToArray();
            string[] head = lines[0].Split(';');
            return lines.Skip(1).Select(l => head.Zip(l.Split(';'), (h, c) => new KeyValuePair<string, string>(h.Trim(), c.Trim())).ToDictionary(p => p.Key, p => p.Value)).ToList();
        }

        private static string[] Columns(TXQueryOption Option)
        {
            switch (Option)
            {
                case TXQueryOption.QUERY_DRUG: return new[] { "Drug" };
                case TXQueryOption.QUERY_IND: return new[] { "Ind" };
                case TXQueryOption.QUERY_ROA: return new[] { "Roa" };
                case TXQueryOption.QUERY_IND_ROA: return new[] { "Ind", "Roa" };
                case TXQueryOption.QUERY_POP: return new[] { "Pop" };
                default: return Keys;
            }
        }

        /// <summary>1-based place of the value among the distinct values of the column, 0 if absent.</summary>
        private static int ID(List<Dictionary<string, string>> Records, string Column, string Value)
        {
            return Records.Select(r => r[Column]).Distinct().ToList().IndexOf(Value) + 1;
        }

        private static XDrugVectorClass Fill(XDrugVectorClass Vector, List<Dictionary<string, string>> Records, Dictionary<string, string> Record, string[] Columns)
        {
            foreach (string c in Columns)
            {
                int k = Array.IndexOf(Keys, c);
                Vector.Names[k] = Record[c];
                Vector.IDs[k] = ID(Records, c, Record[c]);
            }
            return Vector;
        }

        private static double? Cell(Dictionary<string, string> Record, string Column)
        {
            return Record[Column] == "" ? (double?)null : double.Parse(Record[Column], CultureInfo.InvariantCulture);
        }
    }
}
