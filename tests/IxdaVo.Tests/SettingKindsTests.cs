using System.IO;
using Xunit;

namespace IxdaVo.Tests
{
    // The default run: each setting that the shipped ServerSettings.xml names, read from Servers/testserver.xml
    public class SettingKindsTests
    {
        private static ProgramRun Dump(out string printed)
        {
            var run = new ProgramRun().WithShippedSettings();
            printed = run.Run("-s", "testserver", "-l", "Administrator", "-o", run.OutFile);
            return run;
        }

        private static string Errors(string printed)
        {
            var banner = printed.IndexOf("****ERRORS RECEIVED WHILE GATHERING SETTINGS, PLEASE REVIEW ****");
            Assert.True(banner >= 0);
            return printed.Substring(banner);
        }

        [Fact]
        public void Generic_ReadsConvertsAndFinds()
        {
            using (var run = Dump(out _))
            {
                Assert.Contains("Maximum XML memory consumption (MB),256", run.Section("SERVER DEFINITION: IS-TEST"));
                Assert.Contains("Initial threads of the first database queue,4", run.Section("SERVER DEFINITION: IS-TEST"));
                Assert.Contains("Maximum result rows,32000", run.Section("PROJECT: Tutorial"));
                Assert.Contains("Maximum result rows,50000", run.Section("PROJECT: Human Resources"));
            }
        }

        [Fact]
        public void Flag_TranslatesEachSource()
        {
            using (var run = Dump(out _))
            {
                var server = run.Section("SERVER DEFINITION: IS-TEST");
                Assert.Contains("Scheduler,Disabled", server);
                Assert.Contains("Lock accounts after failed logins,Disabled", server);
                Assert.Contains("Change journaling,Disabled", server);
                Assert.Contains("Metadata encryption level,Standard", server);
                Assert.Contains("Document caching,Enabled", run.Section("PROJECT: Tutorial"));
                Assert.Contains("Intermediate table type,Common table expression", run.Section("PROJECT: Tutorial"));
                Assert.Contains("Intermediate table type,Permanent table", run.Section("PROJECT: Human Resources"));
            }
        }

        [Fact]
        public void MultiFlag_NamesTheFlagThatIsSet()
        {
            using (var run = Dump(out _))
            {
                Assert.Contains("Statistics logged for,One project", run.Section("SERVER DEFINITION: IS-TEST"));
                Assert.Contains("Compressed deliveries,File", run.Section("PROJECT: Tutorial"));
                Assert.Contains("Compressed deliveries,Email", run.Section("PROJECT: Human Resources"));
            }
        }

        [Fact]
        public void Combo_ComputesFromTwoSettings()
        {
            using (var run = Dump(out _))
            {
                Assert.Contains("Maximum non-interactive jobs,6000", run.Section("SERVER DEFINITION: IS-TEST"));
                Assert.Contains("Jobs per user connection,4", run.Section("PROJECT: Tutorial"));
            }
        }

        [Fact]
        public void Xml_ReadsTheAttributeOfTheParent()
        {
            using (var run = Dump(out _))
            {
                Assert.Contains("LDAP server,ldap.test", run.Section("SERVER DEFINITION: IS-TEST"));
                Assert.Contains("First allowed URL,https://tutorial.test", run.Section("PROJECT: Tutorial"));
            }
        }

        [Fact]
        public void Custom_NetworkReadsTheDssNetChannel()
        {
            using (var run = Dump(out var printed))
            {
                Assert.Contains("Network threads,450", run.Section("SERVER DEFINITION: IS-TEST"));
                Assert.Contains("Server settings saved successfully", printed);
            }
        }

        [Fact]
        public void FlagWithoutTranslation_ShowsTheRawValueAndAnError()
        {
            using (var run = Dump(out var printed))
            {
                Assert.Contains("Document caching,No translation available. Raw Value: 7", run.Section("PROJECT: Sales"));
                Assert.Contains("Error trying to translate Document caching index 7", Errors(printed));
            }
        }

        [Fact]
        public void Combo_ZeroDivisorAndMinusOneOperandGiveMinusOne()
        {
            using (var run = Dump(out _))
            {
                Assert.Contains("Jobs per user connection,-1", run.Section("PROJECT: Human Resources"));
                Assert.Contains("Jobs per user connection,-1", run.Section("PROJECT: Sales"));
            }
        }

        [Fact]
        public void MissingValues_ReadNoneAndAreListed()
        {
            using (var run = Dump(out var printed))
            {
                var sales = run.Section("PROJECT: Sales");
                Assert.Contains("Maximum result rows,none", sales);
                Assert.Contains("First allowed URL,none", sales);
                Assert.Contains("Intermediate table type,none", sales);
                Assert.Contains("Error parsing Project setting value for DssServerProjectMaxResultRowCount", Errors(printed));
                Assert.Contains("Error reading setting DssServerProjectURLWhiteList and attribute parent url", Errors(printed));
                Assert.Contains("Error trying to read/convert Property Intermediate Table Type in property set VLDB Select", Errors(printed));
            }
        }

        [Fact]
        public void UnknownSettingType_IsReportedAndTheRunGoesOn()
        {
            using (var run = new ProgramRun())
            {
                File.WriteAllText(Path.Combine(run.Folder, "ServerSettings.xml"),
                    "<ServerSettings><Settings>" +
                    "<Setting><Type>Server</Type><Subtype>Custom</Subtype><Name>Network threads</Name><CustomSubtype>Network</CustomSubtype></Setting>" +
                    "<Setting><Type>Cluster</Type><Subtype>Generic</Subtype><Name>Nodes</Name></Setting>" +
                    "</Settings></ServerSettings>");

                var printed = run.Run("-s", "testserver", "-l", "Administrator", "-o", run.OutFile);

                Assert.Contains("ERROR: Error determining setting type.", printed);
                Assert.Contains("Server settings saved successfully", printed);
                Assert.Equal(new[] { "Network threads,450" }, run.Section("SERVER DEFINITION: IS-TEST"));
            }
        }
    }
}
