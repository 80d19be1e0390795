/*
 * Drives the IxdaVo command line end to end through ProgramRun, which points the data source at
 * the server files under Servers/, then checks what the program prints and what it writes. Help,
 * argument errors and a missing project file must stop the run before any connection is attempted
 * and before any output file exists. Connection and login failures must surface as "ERROR:" lines.
 * With -a, the output holds the server definition first and then each project in server order, and
 * the project list can be narrowed with -pl on the command line or with -pf from a file.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace IxdaVo.Tests
{
    public class CommandLineTests
    {
        /// <summary>
        /// Server and user without -o are one required option short on their own; Args appends -o
        /// with the run's output file and then any extra options.
        /// </summary>
        private static readonly string[] Login = { "-s", "testserver", "-l", "Administrator" };

        private static string[] Args(ProgramRun run, params string[] more)
        {
            return Login.Concat(new[] { "-o", run.OutFile }).Concat(more).ToArray();
        }

        [Fact]
        public void Help_PrintsUsageAndOptions()
        {
            using (var run = new ProgramRun())
            {
                var printed = run.Run("-h");

                Assert.Contains("Usage: IxdaVo.exe -s <server>", printed);
                Assert.Contains("--projectlist=PROJECTS", printed);
                Assert.DoesNotContain("Attempting to connect", printed);
            }
        }

        [Fact]
        public void BadArguments_AreRefusedBeforeConnecting()
        {
            using (var run = new ProgramRun())
            {
                // Login alone lacks -o, which gives the required-option message and the usage,
                // while -p abc fails the conversion of the port to a number.
                var missing = run.Run(Login);
                var port = run.Run(Args(run, "-p", "abc"));

                Assert.Contains("The server, user, or output was not provided and is required", missing);
                Assert.Contains("Usage: IxdaVo.exe", missing);
                Assert.Contains("IxdaVo: Could not convert", port);
                Assert.DoesNotContain("Attempting to connect", missing + port);
            }
        }

        [Fact]
        public void AllSettings_WritesTheServerThenEachProject()
        {
            using (var run = new ProgramRun())
            {
                var printed = run.Run(Args(run, "-a"));
                var lines = File.ReadAllLines(run.OutFile).ToList();

                Assert.Contains("Projects Available: tutorial, human resources, sales", printed);
                Assert.Contains("Server settings saved successfully", printed);
                // The header is the second line and one line separates it from the settings, so
                // the five fixed server lines start at index 3.
                Assert.Equal("SETTINGS FOR SERVER DEFINITION: IS-TEST", lines[1]);
                Assert.Equal(new[]
                {
                    "Processing Unit Kernel Threads, 7", "Processing Unit Network Threads, 5",
                    "Network Web Threads, 120", "Network DSSNet Threads, 450", "DssServerMaxJobsPerServer,9000"
                }, lines.Skip(3).Take(5));
                // A setting with no value still writes its name followed by a comma.
                Assert.Equal("DssServerMaxUserConnectionPerServer,", lines[8]);
                Assert.Contains(@"DssServerBackupDirectory,C:\Backup", lines);
                // IndexOf gives -1 for a line that is absent. Since order[0] must exceed 8, any
                // later line that is missing puts a -1 out of order and fails the sorted check.
                // All six lines must therefore exist in this order, for example Tutorial, then its
                // 32000 row, then Human Resources.
                var order = new[]
                {
                    "SETTINGS FOR PROJECT: Tutorial", "DssServerProjectMaxResultRowCount,32000",
                    "SETTINGS FOR PROJECT: Human Resources", "DssServerProjectMaxResultRowCount,50000",
                    "SETTINGS FOR PROJECT: Sales", "DssServerProjectMaxResultRowCount,"
                }.Select(line => lines.IndexOf(line)).ToList();
                Assert.True(order[0] > 8);
                Assert.Equal(order.OrderBy(i => i), order);
            }
        }

        [Fact]
        public void ProjectList_DumpsOnlyThoseProjects()
        {
            using (var run = new ProgramRun())
            {
                // Names match regardless of case and the space after the comma is dropped, so
                // TUTORIAL and sales select Tutorial and Sales, echoed in lower case.
                var printed = run.Run(Args(run, "-a", "-pl", "TUTORIAL, sales"));

                Assert.Contains("Projects Selected: tutorial, sales", printed);
                Assert.Contains("SETTINGS FOR PROJECT: Tutorial", run.Written);
                Assert.Contains("SETTINGS FOR PROJECT: Sales", run.Written);
                Assert.DoesNotContain("Human Resources", run.Written);
            }
        }

        [Fact]
        public void ProjectFile_ReadsOneProjectALine()
        {
            using (var run = new ProgramRun())
            {
                var projects = Path.Combine(run.Folder, "projects.txt");
                // The leading space of " Sales" is trimmed, just as the spaces in a -pl list are.
                File.WriteAllLines(projects, new[] { "Human Resources", " Sales" });

                var printed = run.Run(Args(run, "-a", "-pf", projects));

                Assert.Contains("Projects Selected: human resources, sales", printed);
                Assert.Contains("SETTINGS FOR PROJECT: Human Resources", run.Written);
                Assert.Contains("SETTINGS FOR PROJECT: Sales", run.Written);
                Assert.DoesNotContain("Tutorial", run.Written);
            }
        }

        [Fact]
        public void MissingProjectFile_IsAnErrorAndWritesNothing()
        {
            using (var run = new ProgramRun())
            {
                var printed = run.Run(Args(run, "-a", "-pf", Path.Combine(run.Folder, "none.txt")));

                // The error must be the first thing printed and no output file may appear, so the
                // project file is read before connecting and before the output is opened.
                Assert.StartsWith("ERROR: Error opening file", printed);
                Assert.False(File.Exists(run.OutFile));
            }
        }

        [Fact]
        public void OutputFolder_GetsServerSettingsTxt()
        {
            using (var run = new ProgramRun())
            {
                // When -o names an existing folder, the program writes ServerSettings.txt inside
                // it.
                run.Run(Login.Concat(new[] { "-o", run.Folder, "-a" }).ToArray());

                Assert.Contains("SETTINGS FOR SERVER DEFINITION: IS-TEST", File.ReadAllText(Path.Combine(run.Folder, "ServerSettings.txt")));
            }
        }

        [Fact]
        public void ConnectionFailures_AreReportedAsErrors()
        {
            using (var run = new ProgramRun())
            {
                // Without -p the port is 34952, as the first message shows. The runs check four
                // failures: a server file that does not exist, a port that differs from the
                // file's, and a login whose password does not match, both with and without -d.
                var server = run.Run("-s", "nosuchserver", "-l", "Administrator", "-o", run.OutFile, "-a");
                var port = run.Run(Args(run, "-a", "-p", "34953"));
                var password = run.Run(Args(run, "-a", "-pw", "wrong"));
                var debug = run.Run(Args(run, "-a", "-pw", "wrong", "-d"));

                Assert.Contains("ERROR: Unable to connect to Intelligence Server nosuchserver on port 34952", server);
                Assert.Contains("ERROR: Unable to connect to Intelligence Server testserver on port 34953", port);
                Assert.Contains("ERROR: Login failed for user Administrator", password);
                // Only -d adds the stack trace, which is recognised here by the name of the
                // connecting method.
                Assert.DoesNotContain("IntelligenceServerConnection.Connect", password);
                Assert.Contains("IntelligenceServerConnection.Connect", debug);
                // All four runs share one output file, and none of the failures may leave it
                // behind.
                Assert.False(File.Exists(run.OutFile));
            }
        }
    }
}
