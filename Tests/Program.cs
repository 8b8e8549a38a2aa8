using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using ModManXN;
using Xunit;

// The samples share Dump.bin in the output folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Runs Test.exe as a user does, in the output folder or in another one.</summary>
    internal static class Program
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        public static string Run(string Args, string WorkDir = null)
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Dir, "Test.exe") + "\" " + Args)
            {
                WorkingDirectory = WorkDir ?? Dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["LANG"] = "C";
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.EndsWith("Press enter to exit", output.TrimEnd());
                return output;
            }
        }

        /// <summary>A new folder holding a copy of the output folder's data.</summary>
        public static string CopyData()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            foreach (string file in new[] { "Classes", "Models", "NEPharm" }.SelectMany(d => Directory.GetFiles(Path.Combine(Dir, d))))
            {
                string copy = Path.Combine(dir, file.Substring(Dir.Length).TrimStart('/'));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            return dir;
        }

        public static string[] Lines(string Output)
        {
            return Output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        }

        /// <summary>The lines that follow a heading line, up to the next blank line, pauses left out.</summary>
        public static string[] After(string[] Lines, string Heading)
        {
            return Lines.SkipWhile(l => l != Heading).Skip(1).TakeWhile(l => l != "").Where(l => !l.StartsWith("Press")).ToArray();
        }

        /// <summary>A ModMan with the classes and the model loaded and built.</summary>
        public static XModManClass Built(string Model)
        {
            var modMan = new XModManClass();
            modMan.LoadClasses(Path.Combine(Dir, "Classes", "Classes.ini"));
            modMan.LoadModel(Path.Combine(Dir, "Models", Model));
            modMan.BuildModel(TCalcMode.cmDefault, TCommand.cmd_All);
            return modMan;
        }

        public static string[] Fields(string Line)
        {
            return Line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>A number as the samples print it, group separators and all.</summary>
        public static double Num(string Text)
        {
            return double.Parse(Text.Replace(",", ""), CultureInfo.InvariantCulture);
        }

        /// <summary>The code Test.exe prints for an engine error.</summary>
        public static int ErrorCode(string Output)
        {
            Assert.Contains("COMException:", Output);
            return int.Parse(Lines(Output).Single(l => l.StartsWith("ErrorCode   : ")).Substring(14));
        }
    }
}
