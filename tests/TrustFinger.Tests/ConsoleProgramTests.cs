/*
 * Runs the console program as a child process in a fresh temporary folder, types menu commands
 * into its standard input, then checks its output and the files it writes. xUnit makes a new
 * instance for each test, so each test gets its own folder. Each test must call Start, because
 * Dispose waits on the process. Finger writes the reader image from the test process, and Start
 * passes the same path to the child through its environment.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace TrustFinger.Tests
{
    /// <summary>
    /// The console program as its user runs it: commands typed line by line, output and files in
    /// its working folder.
    /// </summary>
    public class ConsoleProgramTests : IDisposable
    {
        /// <summary>
        /// Dispose deletes this folder along with everything the program wrote into it.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("trustfinger-console").FullName;
        private Process program;

        public ConsoleProgramTests()
        {
            Finger.Whorl();
        }

        public void Dispose()
        {
            // Waits up to 10 seconds for the typed 0 to end the program, then kills it so the
            // folder can be deleted.
            if (!program.WaitForExit(10000))
            {
                program.Kill();
            }
            Directory.Delete(folder, true);
            Finger.Lift();
        }

        private void Start()
        {
            // Runs the built program through dotnet, with its working folder set so that every
            // file the commands save lands in the test's folder.
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "TrustFingernetcoretest.dll"))
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.Environment["TRUSTFINGER_FINGER"] = Finger.Path;
            program = Process.Start(start);
        }

        /// <summary>
        /// Types the commands, each followed by the Enter that its output waits for.
        /// </summary>
        private void Type(params string[] commands)
        {
            foreach (string command in commands)
            {
                // Each command is followed by an empty line, the Enter that the program waits for
                // after printing a result.
                program.StandardInput.Write(command + "\n\n");
            }
            program.StandardInput.Flush();
        }

        /// <summary>
        /// Reads the output up to the line that holds the text, and returns that line.
        /// </summary>
        private string ReadUntil(string text)
        {
            string line;
            // Skips lines until one contains the text. A null line means the output ended first,
            // and the assertion then fails.
            while ((line = program.StandardOutput.ReadLine()) != null && !line.Contains(text))
            {
            }
            Assert.NotNull(line);
            return line;
        }

        [Fact]
        public void EveryMenuCommandGivesItsOutputAndFiles()
        {
            Start();
            // Every menu number from 1 to 15, then a non-number, an out-of-range number, and 0 to
            // quit.
            Type("1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "15", "abc", "99", "0");
            string output = program.StandardOutput.ReadToEnd();
            Assert.True(program.WaitForExit(10000));
            Assert.Equal(0, program.ExitCode);
            // Keeps only the result lines: blank lines, separator lines containing --- and prompts
            // beginning with Please are dropped. The two error texts are checked separately
            // against the full output.
            string[] results = output.Split('\n').Select(line => line.Trim()).Where(line => line.Length > 0 && !line.Contains("---") && !line.StartsWith("Please")).ToArray();
            // The first ten results must appear in exactly this order: four captures, three
            // extractions, the composite, the verify and the count.
            Assert.Equal(new[] { "Capture successfully", "Capture successfully", "Capture successfully", "Capture successfully",
                "Extract successfully", "Extract successfully", "Extract successfully", "Composite successfully",
                "Verify Result:True Verify Score:100", "Count:1" }, results.Take(10));
            Assert.Contains("ImagePixelWidth:256", results);
            Assert.Equal(4, results.Count(line => line == "Set Led Status successfully"));
            Assert.Contains("Please input CORRECT command", output);
            Assert.Contains("Please enter the correct command.", output);
            // 256 x 360 gives 92160 raw bytes. The BMP adds 1078 header bytes: a 14-byte file
            // header, a 40-byte info header and 256 palette entries of 4 bytes. Each ISO or ANSI
            // image record adds a 50-byte header.
            Assert.Equal(256 * 360, new FileInfo(Path.Combine(folder, "RawData.raw")).Length);
            Assert.Equal(256 * 360 + 1078, new FileInfo(Path.Combine(folder, "BmpData.bmp")).Length);
            Assert.Equal(256 * 360 + 50, new FileInfo(Path.Combine(folder, "ISOData.iso-fir")).Length);
            Assert.Equal(256 * 360 + 50, new FileInfo(Path.Combine(folder, "ANSIData.ansi-fir")).Length);
            foreach (string feature in new[] { "FeaData.bione", "ISOFeaData.iso-fmr", "ANSIFeaData.ansi-fmr", "Template.bione" })
            {
                // Every feature file and the template are 512 bytes.
                Assert.Equal(512, new FileInfo(Path.Combine(folder, feature)).Length);
            }
        }

        [Fact]
        public void VerifyMatchesTheTemplateFingerOnly()
        {
            Start();
            // Command 8 builds the template. Waiting for its line keeps the later reads from
            // catching earlier output.
            Type("8");
            ReadUntil("Composite successfully");
            Type("9");
            Assert.StartsWith("Verify Result:True", ReadUntil("Verify Result"));
            // With an arch on the reader, the same template no longer matches.
            Finger.Arch();
            Type("9");
            Assert.StartsWith("Verify Result:False", ReadUntil("Verify Result"));
            Finger.Lift();
            // With the finger lifted the capture fails with a timeout, and the 0 then ends the
            // program for Dispose.
            Type("9", "0");
            Assert.Contains("Timeout", ReadUntil("Capture finger fail"));
        }
    }
}
