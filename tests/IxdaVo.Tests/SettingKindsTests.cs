/*
 * Checks each kind of setting that ServerSettings.xml can describe against the values stored in
 * Servers/testserver.xml. Most tests share one default run with the shipped settings file, held by
 * a class fixture, and read its output section by section. Two tests write a small settings file
 * of their own and make a fresh run. A value that cannot be read becomes "none" or its raw value
 * on the output line, its message goes to an error list printed after a banner, and the run
 * carries on.
 */
using System;
using System.IO;
using Xunit;

namespace IxdaVo.Tests
{
    // The default run: each setting that the shipped ServerSettings.xml names, read from Servers/testserver.xml
    public class SettingKindsTests : IClassFixture<SettingKindsTests.DefaultRun>
    {
        // One run serves every test that reads it
        public sealed class DefaultRun : IDisposable
        {
            /// <summary>
            /// The shipped ServerSettings.xml is copied into the run's working directory before the
            /// run, so the default run reads it from there.
            /// </summary>
            public ProgramRun Run { get; } = new ProgramRun().WithShippedSettings();
            public string Printed { get; }

            public DefaultRun()
            {
                // This run happens once, when xUnit builds the fixture; every test that takes the
                // fixture only reads its printed text and its output file.
                Printed = Run.Run("-s", "testserver", "-l", "Administrator", "-o", Run.OutFile);
            }

            public void Dispose()
            {
                Run.Dispose();
            }
        }

        private readonly ProgramRun _run;
        private readonly string _printed;

        public SettingKindsTests(DefaultRun dump)
        {
            _run = dump.Run;
            _printed = dump.Printed;
        }

        private static string Errors(string printed)
        {
            // The assertion fails the test when no error list was printed. Returning only the text
            // from the banner onward keeps a message from matching anywhere else in the printout.
            var banner = printed.IndexOf("****ERRORS RECEIVED WHILE GATHERING SETTINGS, PLEASE REVIEW ****");
            Assert.True(banner >= 0);
            return printed.Substring(banner);
        }

        [Fact]
        public void Generic_ReadsConvertsAndFinds()
        {
            Assert.Contains("Maximum XML memory consumption (MB),256", _run.Section("SERVER DEFINITION: IS-TEST"));
            Assert.Contains("Initial threads of the first database queue,4", _run.Section("SERVER DEFINITION: IS-TEST"));
            Assert.Contains("Maximum result rows,32000", _run.Section("PROJECT: Tutorial"));
            Assert.Contains("Maximum result rows,50000", _run.Section("PROJECT: Human Resources"));

            // A value that could not be read is not converted: it stays none, and the run goes on
            using (var run = new ProgramRun())
            {
                // A settings file with a single project setting converted by KB, so each project
                // section holds exactly that one line.
                File.WriteAllText(Path.Combine(run.Folder, "ServerSettings.xml"),
                    "<ServerSettings><Settings><Setting><Type>Project</Type><Subtype>Generic</Subtype><Name>Result rows (K)</Name>" +
                    "<Enumeration>DssServerProjectMaxResultRowCount</Enumeration><Convert>KB</Convert></Setting></Settings></ServerSettings>");

                run.Run("-s", "testserver", "-l", "Administrator", "-o", run.OutFile);

                // 32000 / 1024 = 31.25, which is written as 31. Sales has no value for this
                // setting, so it reads none and nothing is converted.
                Assert.Equal(new[] { "Result rows (K),31" }, run.Section("PROJECT: Tutorial"));
                Assert.Equal(new[] { "Result rows (K),none" }, run.Section("PROJECT: Sales"));
            }
        }

        [Fact]
        public void Flag_TranslatesEachSource()
        {
            var server = _run.Section("SERVER DEFINITION: IS-TEST");
            Assert.Contains("Scheduler,Disabled", server);
            Assert.Contains("Lock accounts after failed logins,Disabled", server);
            Assert.Contains("Change journaling,Disabled", server);
            Assert.Contains("Metadata encryption level,Standard", server);
            Assert.Contains("Document caching,Enabled", _run.Section("PROJECT: Tutorial"));
            Assert.Contains("Intermediate table type,Common table expression", _run.Section("PROJECT: Tutorial"));
            Assert.Contains("Intermediate table type,Permanent table", _run.Section("PROJECT: Human Resources"));
        }

        [Fact]
        public void MultiFlag_NamesTheFlagThatIsSet()
        {
            Assert.Contains("Statistics logged for,One project", _run.Section("SERVER DEFINITION: IS-TEST"));
            Assert.Contains("Compressed deliveries,File", _run.Section("PROJECT: Tutorial"));
            Assert.Contains("Compressed deliveries,File", _run.Section("PROJECT: Human Resources"));
            // For Sales the line has nothing after the comma.
            Assert.Contains("Compressed deliveries,", _run.Section("PROJECT: Sales"));
        }

        [Fact]
        public void Combo_ComputesFromTwoSettings()
        {
            Assert.Contains("Maximum non-interactive jobs,6000", _run.Section("SERVER DEFINITION: IS-TEST"));
            Assert.Contains("Jobs per user connection,4", _run.Section("PROJECT: Tutorial"));
        }

        [Fact]
        public void Xml_ReadsTheAttributeOfTheParent()
        {
            Assert.Contains("LDAP server,ldap.test", _run.Section("SERVER DEFINITION: IS-TEST"));
            Assert.Contains("First allowed URL,https://tutorial.test", _run.Section("PROJECT: Tutorial"));
        }

        [Fact]
        public void Custom_NetworkReadsTheDssNetChannel()
        {
            // The Custom Network setting gives the DSSNet channel's thread count, the same 450
            // that the -a output shows on its Network DSSNet Threads line.
            Assert.Contains("Network threads,450", _run.Section("SERVER DEFINITION: IS-TEST"));
            Assert.Contains("Server settings saved successfully", _printed);
        }

        [Fact]
        public void FlagWithoutTranslation_ShowsTheRawValueAndAnError()
        {
            // Sales stores 7, which the flag has no text for, so the line shows the raw number and
            // the error list names the setting and the index.
            Assert.Contains("Document caching,No translation available. Raw Value: 7", _run.Section("PROJECT: Sales"));
            Assert.Contains("Error trying to translate Document caching index 7", Errors(_printed));
        }

        [Fact]
        public void Combo_ZeroDivisorAndMinusOneOperandGiveMinusOne()
        {
            // For these two projects the computation writes -1 instead of stopping the run.
            Assert.Contains("Jobs per user connection,-1", _run.Section("PROJECT: Human Resources"));
            Assert.Contains("Jobs per user connection,-1", _run.Section("PROJECT: Sales"));
        }

        [Fact]
        public void MissingValues_ReadNoneAndAreListed()
        {
            var sales = _run.Section("PROJECT: Sales");
            Assert.Contains("Maximum result rows,none", sales);
            Assert.Contains("First allowed URL,none", sales);
            Assert.Contains("Intermediate table type,none", sales);
            // Each missing value writes none on its own line and adds a message naming the setting
            // and, where there is one, the XML attribute or the property set it came from.
            Assert.Contains("Error parsing Project setting value for DssServerProjectMaxResultRowCount", Errors(_printed));
            Assert.Contains("Error reading setting DssServerProjectURLWhiteList and attribute parent url", Errors(_printed));
            Assert.Contains("Error trying to read/convert Property Intermediate Table Type in property set VLDB Select", Errors(_printed));
        }

        [Fact]
        public void UnknownSettingType_IsReportedAndTheRunGoesOn()
        {
            using (var run = new ProgramRun())
            {
                // Cluster is not a known setting Type, and the Server setting ahead of it must
                // still be written.
                File.WriteAllText(Path.Combine(run.Folder, "ServerSettings.xml"),
                    "<ServerSettings><Settings>" +
                    "<Setting><Type>Server</Type><Subtype>Custom</Subtype><Name>Network threads</Name><CustomSubtype>Network</CustomSubtype></Setting>" +
                    "<Setting><Type>Cluster</Type><Subtype>Generic</Subtype><Name>Nodes</Name></Setting>" +
                    "</Settings></ServerSettings>");

                var printed = run.Run("-s", "testserver", "-l", "Administrator", "-o", run.OutFile);

                // The unknown type is printed as an error, yet the file is still saved, and the
                // server section holds only the Network threads line.
                Assert.Contains("ERROR: Error determining setting type.", printed);
                Assert.Contains("Server settings saved successfully", printed);
                Assert.Equal(new[] { "Network threads,450" }, run.Section("SERVER DEFINITION: IS-TEST"));
            }
        }
    }
}
