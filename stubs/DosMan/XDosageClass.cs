// Stand-in for the DosMan COM engine (there is no COM here): the ten dosing regimens, computed
// with one-compartment kinetics from the patient, the drug and the targets.
namespace DosManXN
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [Serializable]
    internal sealed class XProfileClass : XProfile
    {
        public double Cmax { get; set; }
        public double Cmin { get; set; }
        public double Cave { get; set; }
    }

    [Serializable]
    internal sealed class XRegimenClass : XRegimen
    {
        public TXRoaType Roa { get; set; } = TXRoaType.ROA_IN;
        public double Tinf { get; set; }
        /// <summary>Dose, mg</summary>
        public double Dl { get; set; }
        /// <summary>Dosing interval, h</summary>
        public double Tau { get; set; }
        public int Ndos { get; set; } = 5;
        public XProfile ProfileN { get; set; } = new XProfileClass();
        public XProfile ProfileSS { get; set; } = new XProfileClass();
    }

    [Serializable]
    public class XDosageClass : XDosage
    {
        /// <summary>Clearance CL (l/h), volume V (l), elimination rate k (1/h), absorption rate ka (1/h), bioavailability F.</summary>
        private struct Pk
        {
            public double CL, V, k, ka, F;
        }

        [NonSerialized]
        internal XDosManClass Owner;
        private readonly XRegimenClass[] m_Regimens = Enumerable.Range(0, 10).Select(i => new XRegimenClass()).ToArray();

        public XRegimen Regimen(TXRegType RegType)
        {
            return m_Regimens[(int)RegType];
        }

        /// <summary>
        /// REG_EXA meets the targets for the patient, REG_STD for the standard patient; REG_KUN,
        /// REG_DDM and REG_DTI follow from REG_STD; with Reset REG_USR becomes a copy of REG_EXA.
        /// DosOutput follows each regimen, and a handler that sets Break stops the calculation.
        /// </summary>
        public void CalcDos(bool Reset)
        {
            Pk pk = Kinetics(Owner.m_Patient.Bw, Owner.m_Patient.Ccr), std = Kinetics(70, 100);
            Exact(TXRegType.REG_EXA, pk);
            if (Output(TXRegType.REG_EXA)) return;
            if (Reset)
            {
                CopyReg(TXRegType.REG_EXA, TXRegType.REG_USR);
                if (Output(TXRegType.REG_USR)) return;
            }
            Exact(TXRegType.REG_STD, std);
            if (Output(TXRegType.REG_STD)) return;
            XRegimenClass S = m_Regimens[(int)TXRegType.REG_STD];
            double Q = pk.CL / std.CL;
            if (Set(TXRegType.REG_KUN, S.Dl / 2, Math.Log(2) / pk.k) || Set(TXRegType.REG_DDM, S.Dl * Q, S.Tau)) return;
            Set(TXRegType.REG_DTI, S.Dl, S.Tau / Q);
        }

        /// <summary>
        /// REG_P1..P4 from the regimen, the dose rounded to the dose units and the interval to the
        /// time units: P1 down/down, P2 down/up, P3 up/down, P4 up/up.
        /// </summary>
        public void CalcPracDos(TXRegType RegType)
        {
            XRegimenClass R = m_Regimens[(int)RegType];
            for (int i = 0; i < 4; i++)
            {
                CopyReg(RegType, TXRegType.REG_P1 + i);
                m_Regimens[(int)TXRegType.REG_P1 + i].Dl = Round(Owner.m_Settings.DoseUnits, R.Dl, i >= 2);
                m_Regimens[(int)TXRegType.REG_P1 + i].Tau = Round(Owner.m_Settings.TimeUnits, R.Tau, i % 2 == 1);
            }
        }

        /// <summary>The profile of the interval after Ndos doses, and at steady state.</summary>
        public void CalcProf(TXRegType RegType)
        {
            XRegimenClass R = m_Regimens[(int)RegType];
            Pk pk = Kinetics(Owner.m_Patient.Bw, Owner.m_Patient.Ccr);
            R.ProfileN = Profile(R, pk, R.Ndos);
            R.ProfileSS = Profile(R, pk, 0);
        }

        /// <summary>SimOutput at ten points per interval over Ndos intervals.</summary>
        public void Simulate(TXRegType RegType)
        {
            XRegimenClass R = m_Regimens[(int)RegType];
            Pk pk = Kinetics(Owner.m_Patient.Bw, Owner.m_Patient.Ccr);
            for (int i = 0; i < 10 * R.Ndos; i++)
            {
                double Tabs = i * R.Tau / 10;
                foreach (IXDosManEvents sink in Owner.Events.Sinks)
                    sink.SimOutput(i, Tabs, Conc(R, pk, Tabs, R.Ndos));
            }
        }

        public double Conc(TXRegType RegType, double Tabs)
        {
            XRegimenClass R = m_Regimens[(int)RegType];
            return Conc(R, Kinetics(Owner.m_Patient.Bw, Owner.m_Patient.Ccr), Tabs, R.Ndos);
        }

        public void CopyReg(TXRegType Src, TXRegType Dst)
        {
            XRegimenClass S = m_Regimens[(int)Src], D = m_Regimens[(int)Dst];
            D.Roa = S.Roa;
            D.Tinf = S.Tinf;
            D.Dl = S.Dl;
            D.Tau = S.Tau;
            D.Ndos = S.Ndos;
        }

        public void Generate(TXRegType RegType, TXGenType GenType) { throw new NotImplementedException(); }
        public void CalcNumDos(TXRegType RegType) { throw new NotImplementedException(); }
        public bool TestReg(TXRegType RegType, double PercOverCmax, double PercUnderCmin) { throw new NotImplementedException(); }
        public void CalcUnits() { throw new NotImplementedException(); }

        private Pk Kinetics(double Bw, double Ccr)
        {
            XDrugParmInfoClass d = Owner.m_Drug.m_ParmInfo;
            var pk = new Pk
            {
                CL = (d.Value(TXParmIndex.PAR_CLm) + d.Value(TXParmIndex.PAR_CLr) * Ccr / 100) * Bw * 0.06,
                V = d.Value(TXParmIndex.PAR_V1) * Bw,
                ka = d.Value(TXParmIndex.PAR_ka),
                F = d.Value(TXParmIndex.PAR_F)
            };
            pk.k = pk.CL / pk.V;
            return pk;
        }

        /// <summary>
        /// The interval whose steady-state Cmax/Cmin is Targets.Cmax/Cmin (bisection: the ratio
        /// grows with the interval), then the dose whose steady-state Cmax is Targets.Cmax.
        /// </summary>
        private void Exact(TXRegType RegType, Pk pk)
        {
            XRegimenClass R = m_Regimens[(int)RegType], E = m_Regimens[(int)TXRegType.REG_EXA];
            XTargetsClass targets = Owner.m_Settings.m_Targets;
            R.Roa = E.Roa;
            R.Tinf = E.Tinf;
            R.Dl = 1;
            double lo = R.Roa == TXRoaType.ROA_IF || R.Roa == TXRoaType.ROA_IFS ? R.Tinf : 0, hi = 1e4;
            for (int i = 0; i < 100; i++)
            {
                R.Tau = (lo + hi) / 2;
                XProfileClass P = Profile(R, pk, 0);
                if (P.Cmax / P.Cmin < targets.Cmax / targets.Cmin) lo = R.Tau;
                else hi = R.Tau;
            }
            R.Dl = targets.Cmax / Profile(R, pk, 0).Cmax;
        }

        /// <summary>Sets a regimen on REG_EXA's route and fires its DosOutput; true when a handler breaks.</summary>
        private bool Set(TXRegType RegType, double Dl, double Tau)
        {
            XRegimenClass R = m_Regimens[(int)RegType], E = m_Regimens[(int)TXRegType.REG_EXA];
            R.Roa = E.Roa;
            R.Tinf = E.Tinf;
            R.Dl = Dl;
            R.Tau = Tau;
            return Output(RegType);
        }

        private bool Output(TXRegType RegType)
        {
            bool Break = false;
            foreach (IXDosManEvents sink in Owner.Events.Sinks)
                sink.DosOutput((int)RegType, ref Break);
            return Break;
        }

        /// <summary>
        /// The nearest set unit below (Up: above) the value, else the nearest set unit the other
        /// way; with no unit set, the value.
        /// </summary>
        private static double Round(double[] Units, double Value, bool Up)
        {
            List<double> set = Units.Where(u => u > 0).ToList();
            if (set.Count == 0) return Value;
            List<double> below = set.FindAll(u => u <= Value), above = set.FindAll(u => u >= Value);
            return Up ? (above.Count > 0 ? above.Min() : set.Max()) : (below.Count > 0 ? below.Max() : set.Min());
        }

        /// <summary>Concentration (mg/l) t hours after the start of one dose.</summary>
        private static double Dose(XRegimenClass R, Pk pk, double t)
        {
            if (t < 0) return 0;
            switch (R.Roa)
            {
                case TXRoaType.ROA_IF:
                case TXRoaType.ROA_IFS:
                    double T = Math.Min(t, R.Tinf);
                    return R.Dl / R.Tinf / pk.CL * (1 - Math.Exp(-pk.k * T)) * Math.Exp(-pk.k * (t - T));
                case TXRoaType.ROA_EV:
                    return pk.F * R.Dl * pk.ka / (pk.V * (pk.ka - pk.k)) * (Math.Exp(-pk.k * t) - Math.Exp(-pk.ka * t));
                default:
                    return R.Dl / pk.V * Math.Exp(-pk.k * t);
            }
        }

        /// <summary>Concentration at time t of Ndos doses every Tau; with Ndos 0, at t into a steady-state interval.</summary>
        private static double Conc(XRegimenClass R, Pk pk, double t, int Ndos)
        {
            double sum = 0;
            for (int j = 0; Ndos > 0 ? j < Ndos : j < 1000000; j++)
            {
                double c = Dose(R, pk, Ndos > 0 ? t - j * R.Tau : t + j * R.Tau);
                sum += c;
                if (Ndos == 0 && j > 0 && c <= 1e-12 * sum) break;
            }
            return sum;
        }

        /// <summary>
        /// Cmax, Cmin (its end) and Cave (AUC/Tau) of the interval after Ndos doses, or with Ndos 0
        /// of a steady-state interval.
        /// </summary>
        private static XProfileClass Profile(XRegimenClass R, Pk pk, int Ndos)
        {
            double start = Ndos > 0 ? (Ndos - 1) * R.Tau : 0;
            List<double> s = Enumerable.Range(0, 200).Select(i => i * R.Tau / 200).Append(R.Tau).Append(R.Tinf).Where(x => x <= R.Tau).OrderBy(x => x).ToList();
            List<double> c = s.Select(x => Conc(R, pk, start + x, Ndos)).ToList();
            double auc = 0;
            for (int i = 1; i < s.Count; i++)
                auc += (s[i] - s[i - 1]) * (c[i] + c[i - 1]) / 2;
            return new XProfileClass { Cmax = c.Max(), Cmin = c[c.Count - 1], Cave = auc / R.Tau };
        }
    }
}
