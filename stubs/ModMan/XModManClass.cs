// Stand-in for the ModMan COM engine (there is no COM here): loads the class library and the
// model from plain-text section files, builds the model, simulates it and fits it to its
// observations, and fires the engine's events through the interop's event provider.
namespace ModManXN
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using DynamicExpresso;
    using MathNet.Numerics.LinearAlgebra;
    using Stubs;

    public class XModManClass : XModMan, IXModFile, IXGenInfo, IXSimInfo
    {
        internal const int ERROFF = unchecked((int)0x80040000);

        private readonly ConnectionPoint<IXModManEvents> m_Events = new ConnectionPoint<IXModManEvents>();
        private readonly IXModManEvents_Event m_Provider;
        private readonly ClsInfo m_ClsInfo = new ClsInfo();
        private readonly ModInfo m_ModInfo = new ModInfo();
        private readonly FitInfo m_FitInfo = new FitInfo();
        /// <summary>The model held in memory: its sections in order, each with its lines.</summary>
        private List<KeyValuePair<string, List<string>>> m_Model = new List<KeyValuePair<string, List<string>>>();
        private bool m_Built;
        private double m_Tend, m_Tout;

        public XModManClass()
        {
            m_Provider = new IXModManEvents_EventProvider(m_Events);
        }

        public IXModFile ModFile { get { return this; } }
        public IXModInfo ModInfo { get { return m_ModInfo; } }
        public IXClsInfo ClsInfo { get { return m_ClsInfo; } }
        public IXGenInfo GenInfo { get { return this; } }
        public IXSimInfo SimInfo { get { return this; } }
        public object FitInfo { get { return m_FitInfo; } }
        public double BuildTime { get; private set; }
        public double CPUtime { get; private set; }

        public event IXModManEvents_McsOutputEventHandler McsOutput { add { m_Provider.McsOutput += value; } remove { m_Provider.McsOutput -= value; } }
        public event IXModManEvents_FitControlEventHandler FitControl { add { m_Provider.FitControl += value; } remove { m_Provider.FitControl -= value; } }
        public event IXModManEvents_PreFitOutputEventHandler PreFitOutput { add { m_Provider.PreFitOutput += value; } remove { m_Provider.PreFitOutput -= value; } }
        public event IXModManEvents_FitOutputEventHandler FitOutput { add { m_Provider.FitOutput += value; } remove { m_Provider.FitOutput -= value; } }
        public event IXModManEvents_SimOutputEventHandler SimOutput { add { m_Provider.SimOutput += value; } remove { m_Provider.SimOutput -= value; } }

        internal static COMException Error(int Code, string Message)
        {
            return new COMException(Message, ERROFF + Code);
        }

        public void WriteString(string Section, string Ident, string Value)
        {
            Lines(Section).Add(Value);
        }

        /// <summary>
        /// Classes.ini: a section per class with lines "PAR name ...", "VAR name ..." and one line
        /// "NAME = expression" per variable, in t and the class's symbols.
        /// </summary>
        public void LoadClasses(string FileName)
        {
            var sw = Stopwatch.StartNew();
            var interpreter = new Interpreter();
            m_ClsInfo.Subs = new List<SubModel>();
            foreach (var section in ReadSections(FileName))
            {
                var cls = new SubModel { Name = section.Key, ClsName = section.Key, ObjName = "", ClsIndex = m_ClsInfo.Subs.Count, ObjIndex = -1 };
                var formulas = new List<string>();
                foreach (string line in section.Value)
                {
                    string[] f = Fields(line, 1);
                    if (f[0] == "PAR" || f[0] == "VAR")
                        foreach (string name in f.Skip(1))
                            cls.Add(name, f[0] == "PAR" ? TSymType.stPar : TSymType.stVar);
                    else
                        formulas.Add(line);
                }
                var args = new[] { new Parameter("t", typeof(double)) }.Concat(cls.Syms.Select(s => new Parameter(s.Name, typeof(double)))).ToArray();
                foreach (string line in formulas)
                {
                    int eq = line.IndexOf('=');
                    Symbol target = eq < 0 ? null : cls.Syms.Find(s => s.Type == TSymType.stVar && s.Name == line.Substring(0, eq).Trim());
                    if (target == null) throw Error(2, "Cannot read line of class " + cls.Name + ": " + line);
                    try
                    {
                        cls.Formulas.Add(new KeyValuePair<Symbol, Lambda>(target, interpreter.Parse(line.Substring(eq + 1), args)));
                    }
                    catch (DynamicExpresso.Exceptions.DynamicExpressoException e)
                    {
                        throw Error(2, "Cannot read formula of " + cls.Name + "." + target.Name + ": " + e.Message);
                    }
                }
                m_ClsInfo.Subs.Add(cls);
            }
            m_ClsInfo.Number();
            m_ClsInfo.LoadTime = sw.Elapsed.TotalMilliseconds;
            Mcs("Loaded " + m_ClsInfo.Ncls + " classes from " + FileName);
        }

        public void LoadModel(string FileName)
        {
            m_Model = ReadSections(FileName);
            m_Built = false;
            Mcs("Loaded model " + FileName);
        }

        public void BuildModel(TCalcMode CalcMode, TCommand Command)
        {
            var sw = Stopwatch.StartNew();
            m_Built = false;
            m_ModInfo.Subs = new List<SubModel>();
            foreach (string line in Lines("OBJECTS"))
            {
                string[] f = Fields(line, 2);
                SubModel cls = m_ClsInfo.Subs.Find(c => c.ClsName == f[1]);
                if (cls == null) throw Error(3, "Unknown class " + f[1]);
                m_ModInfo.Subs.Add(cls.Instance(f[0], m_ModInfo.Subs.Count));
            }
            foreach (string line in Lines("PARAMETERS"))
            {
                string[] f = Fields(line, 2);
                Symbol par = (Symbol)m_ModInfo.Symbols(TSymType.stPar, f[0], "");
                par.Value = Num(f[1]);
                par.Fit = f.Length > 2 && f[2] == "1";
            }
            foreach (string line in Lines("VARIABLES"))
            {
                string[] f = Fields(line, 2);
                ((Symbol)m_ModInfo.Symbols(TSymType.stVar, f[0], "")).Value = Num(f[1]);
            }
            List<string> matrix = Lines("OBSERVATION MATRIX");
            if (matrix.Count > 0)
            {
                string[] head = Fields(matrix[0], 2);
                List<Symbol> data = head.Skip(1).Select(n => (Symbol)m_ModInfo.Symbols(TSymType.stVar, n, "")).ToList();
                data.ForEach(s => s.Type = TSymType.stData);
                foreach (string row in matrix.Skip(1))
                {
                    string[] f = Fields(row, head.Length);
                    for (int i = 0; i < data.Count; i++)
                        data[i].Obs.Add(new Observation { Sym = data[i], DTime = Num(f[0]), Value = Num(f[i + 1]) });
                }
            }
            m_Tend = 0;
            m_Tout = 1;
            foreach (string line in Lines("SIMULATION"))
            {
                string[] f = Fields(line, 2);
                if (f[0] == "Tend") m_Tend = Num(f[1]);
                else if (f[0] == "Tout") m_Tout = Num(f[1]);
                else throw Error(2, "Cannot read simulation line: " + line);
            }
            m_ModInfo.Number();
            m_ModInfo.Correl = Matrix<double>.Build.DenseIdentity(m_ModInfo.Npar).ToArray();
            m_Built = true;
            BuildTime = sw.Elapsed.TotalMilliseconds;
            Mcs("Built model of " + m_ModInfo.Nmod + " objects");
        }

        /// <summary>
        /// Computes all variables at t = 0, Tout, 2 Tout ... Tend, firing SimOutput at each point.
        /// </summary>
        public void Simulate()
        {
            if (!m_Built) throw Error(5, "Model not built");
            var sw = Stopwatch.StartNew();
            int n = m_Tout > 0 ? (int)Math.Round(m_Tend / m_Tout) : 0;
            bool Break = false;
            for (int k = 0; k <= n && !Break; k++)
            {
                m_ModInfo.Tsim = k * m_Tout;
                foreach (SubModel obj in m_ModInfo.Subs)
                {
                    object[] values = Eval(obj, m_ModInfo.Tsim);
                    foreach (Symbol s in obj.Syms.Where(s => s.Type != TSymType.stPar))
                        s.Value = (double)values[s.Slot];
                }
                foreach (IXModManEvents sink in m_Events.Sinks)
                    sink.SimOutput(k, k == n ? 1 : 0, ref Break);
            }
            CPUtime = sw.Elapsed.TotalMilliseconds;
        }

        /// <summary>
        /// Least squares of the fitted parameters against all observations: Gauss-Newton steps
        /// with Levenberg-Marquardt damping, one FitControl and FitOutput per iteration.
        /// </summary>
        public void Optimize()
        {
            List<Symbol> fit = m_Built ? m_ModInfo.All(TSymType.stPar).FindAll(s => s.Fit) : new List<Symbol>();
            List<Observation> obs = m_ModInfo.Obs(TSymType.stAny, -1, -1);
            if (fit.Count == 0 || obs.Count == 0) throw Error(5, m_Built ? "Nothing to fit" : "Model not built");
            var sw = Stopwatch.StartNew();
            m_FitInfo.Nit = 0;
            m_FitInfo.Sosq = Sosq(obs);
            foreach (IXModManEvents sink in m_Events.Sinks)
                sink.PreFitOutput();
            double lambda = 1e-3;
            for (int it = 1; it <= 100; it++)
            {
                bool Break = false;
                foreach (IXModManEvents sink in m_Events.Sinks)
                    sink.FitControl(ref Break);
                if (Break) break;
                Matrix<double> J = Jacobian(fit, obs);
                Matrix<double> A = J.TransposeThisAndMultiply(J);
                Vector<double> g = J.TransposeThisAndMultiply(Vector<double>.Build.Dense(obs.Select(o => o.Value - o.Pred).ToArray()));
                double[] start = fit.Select(s => s.Value).ToArray();
                double before = m_FitInfo.Sosq;
                bool better = false;
                while (!better && lambda < 1e10)
                {
                    Vector<double> step = (A + Matrix<double>.Build.DenseOfDiagonalVector(A.Diagonal() * lambda)).Solve(g);
                    for (int i = 0; i < fit.Count; i++)
                        fit[i].Value = start[i] + step[i];
                    double sosq = Sosq(obs);
                    better = sosq < before;
                    if (better) { m_FitInfo.Sosq = sosq; lambda /= 10; }
                    else lambda *= 10;
                }
                if (!better)
                {
                    for (int i = 0; i < fit.Count; i++)
                        fit[i].Value = start[i];
                    Sosq(obs);
                }
                m_FitInfo.Nit = it;
                foreach (IXModManEvents sink in m_Events.Sinks)
                    sink.FitOutput();
                if (before - m_FitInfo.Sosq <= 1e-10 * before) break;
            }
            Matrix<double> C = Jacobian(fit, obs).TransposeThisAndMultiply(Jacobian(fit, obs)).Inverse();
            double s2 = obs.Count > fit.Count ? m_FitInfo.Sosq / (obs.Count - fit.Count) : 0;
            m_ModInfo.All(TSymType.stPar).ForEach(s => s.Vse = 0);
            for (int i = 0; i < fit.Count; i++)
            {
                fit[i].Vse = Math.Sqrt(s2 * C[i, i]);
                for (int j = 0; j < fit.Count; j++)
                    m_ModInfo.Correl[fit[i].ModIndex, fit[j].ModIndex] = C[i, j] / Math.Sqrt(C[i, i] * C[j, j]);
            }
            m_FitInfo.CPUtime = sw.Elapsed.TotalMilliseconds;
        }

        /// <summary>Sets each observation's Pred at the current parameter values; returns the sum of squares.</summary>
        private static double Sosq(List<Observation> Obs)
        {
            double sum = 0;
            foreach (Observation o in Obs)
            {
                o.Pred = (double)Eval(o.Sym.Owner, o.DTime)[o.Sym.Slot];
                sum += (o.Value - o.Pred) * (o.Value - o.Pred);
            }
            return sum;
        }

        /// <summary>Forward differences of the predictions by the fitted parameters; leaves Pred at the current values.</summary>
        private static Matrix<double> Jacobian(List<Symbol> Fit, List<Observation> Obs)
        {
            Sosq(Obs);
            double[] pred = Obs.Select(o => o.Pred).ToArray();
            var J = Matrix<double>.Build.Dense(Obs.Count, Fit.Count);
            for (int j = 0; j < Fit.Count; j++)
            {
                double value = Fit[j].Value, h = 1e-7 * Math.Max(Math.Abs(value), 1e-3);
                Fit[j].Value = value + h;
                Sosq(Obs);
                for (int i = 0; i < Obs.Count; i++)
                    J[i, j] = (Obs[i].Pred - pred[i]) / h;
                Fit[j].Value = value;
            }
            Sosq(Obs);
            return J;
        }

        /// <summary>
        /// The values of an object's symbols at time t, each at its slot: parameters as they are,
        /// variables computed in order by the class's formulas.
        /// </summary>
        private static object[] Eval(SubModel Obj, double t)
        {
            var values = new object[Obj.Syms.Count + 1];
            values[0] = t;
            foreach (Symbol s in Obj.Syms)
                values[s.Slot] = s.Type == TSymType.stPar ? s.Value : 0.0;
            foreach (var f in Obj.Class.Formulas)
                values[f.Key.Slot] = Convert.ToDouble(f.Value.Invoke(values));
            return values;
        }

        private void Mcs(string Msg)
        {
            foreach (IXModManEvents sink in m_Events.Sinks)
                sink.McsOutput(Msg);
        }

        private List<string> Lines(string Section)
        {
            var section = m_Model.Find(s => s.Key == Section);
            if (section.Value == null)
                m_Model.Add(section = new KeyValuePair<string, List<string>>(Section, new List<string>()));
            return section.Value;
        }

        /// <summary>A file of sections: a line [NAME] opens one, other non-blank lines are its entries.</summary>
        private static List<KeyValuePair<string, List<string>>> ReadSections(string FileName)
        {
            if (!File.Exists(FileName)) throw Error(1, "File not found: " + FileName);
            var sections = new List<KeyValuePair<string, List<string>>>();
            foreach (string line in File.ReadAllLines(FileName).Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                if (line.StartsWith("[") && line.EndsWith("]"))
                    sections.Add(new KeyValuePair<string, List<string>>(line.Substring(1, line.Length - 2).Trim(), new List<string>()));
                else if (sections.Count == 0)
                    throw Error(2, "Line outside a section in " + FileName + ": " + line);
                else
                    sections[sections.Count - 1].Value.Add(line);
            }
            return sections;
        }

        private static string[] Fields(string Line, int Min)
        {
            string[] f = Line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length < Min) throw Error(2, "Cannot read line: " + Line);
            return f;
        }

        private static double Num(string Text)
        {
            if (!double.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                throw Error(2, "Not a number: " + Text);
            return value;
        }
    }
}
