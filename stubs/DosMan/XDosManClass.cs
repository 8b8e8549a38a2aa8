// Stand-in for the DosMan COM engine (there is no COM here): the dosage manager with its patient,
// drug, settings, dosage and database, saved to a file and loaded back, firing the engine's
// events through the interop's event provider.
namespace DosManXN
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization.Formatters.Binary;
    using Stubs;

    public class XDosManClass : XDosMan
    {
        internal const int ERROFF = unchecked((int)0x80040000);

        internal readonly ConnectionPoint<IXDosManEvents> Events = new ConnectionPoint<IXDosManEvents>();
        private readonly IXDosManEvents_Event m_Provider;
        internal XPatientClass m_Patient = new XPatientClass();
        internal XDrugClass m_Drug = new XDrugClass();
        internal XSettingsClass m_Settings = new XSettingsClass();
        internal XDosageClass m_Dosage = new XDosageClass();
        internal XDatabaseClass m_Database = new XDatabaseClass();

        public XDosManClass()
        {
            m_Provider = new IXDosManEvents_EventProvider(Events);
            m_Dosage.Owner = m_Database.Owner = this;
        }

        public XPatient Patient { get { return m_Patient; } }
        public XDrug Drug { get { return m_Drug; } }
        public XSettings Settings { get { return m_Settings; } }
        public XDosage Dosage { get { return m_Dosage; } }
        public XDatabase Database { get { return m_Database; } }

        public event IXDosManEvents_DosOutputEventHandler DosOutput { add { m_Provider.DosOutput += value; } remove { m_Provider.DosOutput -= value; } }
        public event IXDosManEvents_DatOutputEventHandler DatOutput { add { m_Provider.DatOutput += value; } remove { m_Provider.DatOutput -= value; } }
        public event IXDosManEvents_SimOutputEventHandler SimOutput { add { m_Provider.SimOutput += value; } remove { m_Provider.SimOutput -= value; } }

        internal static COMException Error(int Code, string Message)
        {
            return new COMException(Message, ERROFF + Code);
        }

        /// <summary>Writes patient, drug, settings, regimens and database selection to the file.</summary>
        public void Save(string FileName)
        {
            using (Stream stream = File.Create(FileName))
                new BinaryFormatter().Serialize(stream, new object[] { m_Patient, m_Drug, m_Settings, m_Dosage, m_Database });
        }

        public void Load(string FileName)
        {
            if (!File.Exists(FileName)) throw Error(1, "File not found: " + FileName);
            object[] state;
            using (Stream stream = File.OpenRead(FileName))
                state = (object[])new BinaryFormatter().Deserialize(stream);
            m_Patient = (XPatientClass)state[0];
            m_Drug = (XDrugClass)state[1];
            m_Settings = (XSettingsClass)state[2];
            m_Dosage = (XDosageClass)state[3];
            m_Database = (XDatabaseClass)state[4];
            m_Dosage.Owner = m_Database.Owner = this;
        }

        public void Reset() { throw new NotImplementedException(); }
        public void CalcParms() { throw new NotImplementedException(); }
        public double NormCLcr() { throw new NotImplementedException(); }
    }

    [Serializable]
    public class XPatientClass : XPatient
    {
        /// <summary>Body weight, kg</summary>
        public double Bw { get; set; } = 70;
        /// <summary>Creatinine clearance, ml/min</summary>
        public double Ccr { get; set; } = 100;
        public double CrCor { get { return Bw / 70; } }

        public void Reset() { throw new NotImplementedException(); }
        public void CalcParms() { throw new NotImplementedException(); }
    }

    [Serializable]
    public class XDrugClass : XDrug
    {
        internal readonly XDrugParmInfoClass m_ParmInfo = new XDrugParmInfoClass();
        internal readonly XNormParmClass m_NormParm;

        public XDrugClass()
        {
            m_NormParm = new XNormParmClass { ParmInfo = m_ParmInfo };
        }

        public XNormParm NormParm { get { return m_NormParm; } }
        public XDrugParmInfo ParmInfo { get { return m_ParmInfo; } }

        public void Reset() { throw new NotImplementedException(); }
        public void CalcParms() { throw new NotImplementedException(); }
    }

    /// <summary>CLm and CLr in ml/min/kg, V1 in l/kg: the values of the drug's parameters.</summary>
    [Serializable]
    internal sealed class XNormParmClass : XNormParm
    {
        public XDrugParmInfoClass ParmInfo;
        public int Ncomp { get; set; } = 1;
        public double CLm { get { return ParmInfo.Value(TXParmIndex.PAR_CLm); } set { ParmInfo.Set(TXParmIndex.PAR_CLm, value); } }
        public double CLr { get { return ParmInfo.Value(TXParmIndex.PAR_CLr); } set { ParmInfo.Set(TXParmIndex.PAR_CLr, value); } }
        public double V1 { get { return ParmInfo.Value(TXParmIndex.PAR_V1); } set { ParmInfo.Set(TXParmIndex.PAR_V1, value); } }
    }

    [Serializable]
    internal sealed class XParameterClass : XParameter
    {
        public string Name { get; set; }
        public double Value { get; set; }
        public string PUnit { get; set; }
        public TXParmState State { get; set; }
    }

    /// <summary>
    /// The drug's parameters: given ones certified, CLx and the rate constants derived from them
    /// (assumed), the rest undefined.
    /// </summary>
    [Serializable]
    public class XDrugParmInfoClass : XDrugParmInfo
    {
        private static readonly string[] Units = { "ml/min/kg", "1/h", "ml/min/kg", "1/h", "ml/min/kg", "1/h", "mg/l", "mg/h/kg", "l/kg", "ml/min/kg",
                                                   "l/kg", "1/h", "1/h", "ml/min/kg", "l/kg", "1/h", "1/h", "", "1/h", "" };
        private readonly XParameterClass[] m_Parms = Enumerable.Range(0, (int)TXParmIndex.PAR_COUNT)
            .Select(i => new XParameterClass { Name = ((TXParmIndex)i).ToString().Substring(4), PUnit = Units[i] }).ToArray();

        public XParameter Parm(TXParmIndex ParmIndex)
        {
            return m_Parms[(int)ParmIndex];
        }

        internal double Value(TXParmIndex ParmIndex)
        {
            return m_Parms[(int)ParmIndex].Value;
        }

        /// <summary>Sets a given value, or with null makes it undefined, and derives the others again.</summary>
        internal void Set(TXParmIndex ParmIndex, double? Value)
        {
            m_Parms[(int)ParmIndex].Value = Value ?? 0;
            m_Parms[(int)ParmIndex].State = Value.HasValue ? TXParmState.STATE_CERTIFIED : TXParmState.STATE_UNDEFINED;
            double CLm = this.Value(TXParmIndex.PAR_CLm), CLr = this.Value(TXParmIndex.PAR_CLr), V1 = this.Value(TXParmIndex.PAR_V1);
            Derive(TXParmIndex.PAR_CLx, CLm + CLr, TXParmIndex.PAR_CLm, TXParmIndex.PAR_CLr);
            Derive(TXParmIndex.PAR_kelx, (CLm + CLr) * 0.06 / V1, TXParmIndex.PAR_CLm, TXParmIndex.PAR_CLr, TXParmIndex.PAR_V1);
            Derive(TXParmIndex.PAR_kelm, CLm * 0.06 / V1, TXParmIndex.PAR_CLm, TXParmIndex.PAR_V1);
            Derive(TXParmIndex.PAR_kelr, CLr * 0.06 / V1, TXParmIndex.PAR_CLr, TXParmIndex.PAR_V1);
        }

        private void Derive(TXParmIndex ParmIndex, double Value, params TXParmIndex[] From)
        {
            bool known = From.All(f => m_Parms[(int)f].State != TXParmState.STATE_UNDEFINED);
            m_Parms[(int)ParmIndex].Value = known ? Value : 0;
            m_Parms[(int)ParmIndex].State = known ? TXParmState.STATE_ASSUMED : TXParmState.STATE_UNDEFINED;
        }
    }

    [Serializable]
    internal sealed class XTargetsClass : XTargets
    {
        public double Cmin { get; set; }
        public double Cmax { get; set; }
    }

    /// <summary>Targets, and the dose and time units that practical regimens are rounded to (0: not set).</summary>
    [Serializable]
    public class XSettingsClass : XSettings
    {
        internal readonly XTargetsClass m_Targets = new XTargetsClass();
        internal readonly double[] DoseUnits = new double[32], TimeUnits = new double[32];

        public XTargets Targets { get { return m_Targets; } }

        public double get_DoseUnits(int Index) { return DoseUnits[Index]; }
        public void set_DoseUnits(int Index, double Value) { DoseUnits[Index] = Value; }
        public double get_TimeUnits(int Index) { return TimeUnits[Index]; }
        public void set_TimeUnits(int Index, double Value) { TimeUnits[Index] = Value; }

        public double get_DoseCombi(int Index) { throw new NotImplementedException(); }
        public void set_DoseCombi(int Index, double Value) { throw new NotImplementedException(); }
        public void ClearDoseUnits() { throw new NotImplementedException(); }
        public void ClearTimeUnits() { throw new NotImplementedException(); }
    }
}
