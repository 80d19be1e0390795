using System;
using System.IO;
using System.Linq;

namespace IxdaVo.Tests
{
    // Runs the command line as a user types it, from a working directory of its own, against Servers/
    public sealed class ProgramRun : IDisposable
    {
        /// <summary>
        /// A fresh folder per instance keeps runs apart; Dispose deletes it.
        /// </summary>
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "IxdaVo.Tests." + Guid.NewGuid().ToString("N"));
        public string OutFile => Path.Combine(Folder, "out.txt");

        public ProgramRun()
        {
            Directory.CreateDirectory(Folder);
            // This is a process-wide variable, but every instance sets it to the same value.
            Environment.SetEnvironmentVariable("DSSCOM_SERVERS", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Servers"));
        }

        public string Run(params string[] args)
        {
            var console = Console.Out;
            var printed = new StringWriter();
            var directory = Directory.GetCurrentDirectory();
            Console.SetOut(printed);
            // Console.Out and the working directory are process-wide. Both are restored in
            // finally, even if HandleOptions throws, so later runs neither print into this writer
            // nor start in a deleted folder.
            Directory.SetCurrentDirectory(Folder);
            try
            {
                Program.HandleOptions(args);
            }
            finally
            {
                Directory.SetCurrentDirectory(directory);
                Console.SetOut(console);
            }
            return printed.ToString();
        }

        public string Written => File.ReadAllText(OutFile);

        // The ServerSettings.xml that ships beside IxdaVo.exe, in the working directory
        public ProgramRun WithShippedSettings()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerSettings.xml"), Path.Combine(Folder, "ServerSettings.xml"));
            return this;
        }

        // The lines written under the barrier "SETTINGS FOR <section>", up to the next barrier
        public string[] Section(string section)
        {
            // Skip(2) drops the header and the line under it, and blank lines are dropped too. An
            // absent section gives an empty array.
            return File.ReadAllLines(OutFile).SkipWhile(line => line != "SETTINGS FOR " + section).Skip(2)
                .TakeWhile(line => !line.StartsWith("---")).Where(line => line.Length > 0).ToArray();
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
