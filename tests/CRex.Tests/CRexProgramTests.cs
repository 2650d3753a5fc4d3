/*
 * Starts the built CRex.dll through the dotnet host with two semicolon-separated argument strings,
 * then reads the single line it prints and its exit code. Fields splits that line into twelve
 * numbers and AssertRated checks a successful result; one fact covers a winter case, the other an
 * unparsable field.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace CRex.Tests
{
    /// <summary>
    /// Runs the built CRex as its users do, with two arguments, in the invariant culture.
    /// </summary>
    public class CRexProgramTests
    {
        static (string Line, int ExitCode) Run(string datiCliente1, string datiCliente2)
        {
            // Redirecting standard output requires UseShellExecute to be false; only stdout is
            // captured.
            ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "CRex.dll"));
            start.ArgumentList.Add(datiCliente1);
            start.ArgumentList.Add(datiCliente2);
            // Invariant globalization makes the child print numbers with '.' whatever the
            // machine's culture, matching the InvariantCulture parse in Fields.
            start.Environment["DOTNET_SYSTEM_GLOBALIZATION_INVARIANT"] = "1";
            using Process process = Process.Start(start);
            // Reading to the end before WaitForExit keeps a full output pipe from blocking;
            // trimming line endings lets an empty output equal "".
            string line = process.StandardOutput.ReadToEnd().TrimEnd('\r', '\n');
            process.WaitForExit();
            return (line, process.ExitCode);
        }

        /// <summary>Twelve values, each followed by ';'; the last is Cod_Return.</summary>
        static double[] Fields(string line)
        {
            string[] parts = line.Split(';');
            // Twelve terminating semicolons give thirteen parts, the last of which must be empty.
            Assert.Equal(13, parts.Length);
            Assert.Equal("", parts[12]);
            return parts.Take(12).Select(p => double.Parse(p, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>Checks a rated result: positive drops and velocities, humidities in range, power and efficiencies, Cod_Return 0.</summary>
        static void AssertRated(double[] f)
        {
            Assert.All(new[] { f[0], f[1], f[5], f[6] }, v => Assert.True(v > 0));
            Assert.All(new[] { f[3], f[8] }, v => Assert.InRange(v, 0.01, 100));
            Assert.True(f[4] > 0);
            Assert.InRange(f[9], 30, 100);
            Assert.InRange(f[10], 30, 100);
            Assert.Equal(0, f[11]);
        }

        [Fact]
        public void Winter_WarmsSupplyAndCoolsExhaust()
        {
            (string line, int exitCode) = Run("1;1;600;600;30;0;;0;0", "1000;1000;-5;22;80;40");

            double[] f = Fields(line);
            Assert.Equal(0, exitCode);
            AssertRated(f);
            // Both outlet temperatures must lie between the -5 and 22 inlets, and index 2 must end
            // up warmer than index 7.
            Assert.InRange(f[2], -5, 22);
            Assert.InRange(f[7], -5, 22);
            Assert.True(f[2] > f[7]);
            Assert.True(f[3] < 80);
        }

        [Fact]
        public void UnparsableField_PrintsEmptyLineAndExitsWithOne()
        {
            (string line, int exitCode) = Run("1;1;600;abc;30;0;;0;0", "1000;1000;-5;22;80;40");

            // The fourth field of the first argument is "abc", so the program must print nothing
            // and exit with 1.
            Assert.Equal("", line);
            Assert.Equal(1, exitCode);
        }
    }
}
