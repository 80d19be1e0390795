using System;
using System.IO;

namespace IxdaVo.Tests
{
    // Runs the command line as a user types it, from a working directory of its own, against Servers/
    public sealed class ProgramRun : IDisposable
    {
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "IxdaVo.Tests." + Guid.NewGuid().ToString("N"));
        public string OutFile => Path.Combine(Folder, "out.txt");

        public ProgramRun()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("DSSCOM_SERVERS", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Servers"));
        }

        public string Run(params string[] args)
        {
            var console = Console.Out;
            var printed = new StringWriter();
            var directory = Directory.GetCurrentDirectory();
            Console.SetOut(printed);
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

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
