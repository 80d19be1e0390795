/*
 * Command-line entry point that parses options, builds a project filter, connects to an
 * Intelligence Server and writes its server and project settings to a text file. HandleOptions
 * checks the arguments and passes a connection, the output path, lowercased project names and the
 * all-settings flag to ConnectAndDump. ConnectAndDump connects, optionally loads setting
 * definitions from ServerSettings.xml, and calls DumpServerDefinition. DumpServerDefinition writes
 * the server block through WriteServerSettings and one block per selected project through
 * WriteProjectSettings. All file I/O goes through the shared BasicFileHandler singleton, so the
 * project file must be closed before the output file is opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using IxdaVo.Util;
using Mono.Options;

namespace IxdaVo
{
    public static class Program
    {
        /// <summary>
        /// Set by the -d option during parsing and read by ReportError, which is called from every
        /// stage; when set, stack traces are printed.
        /// </summary>
        private static bool _debug;
        private const int SwHide = 0;
        private const int SwShow = 5;

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [STAThread]
        public static void Main(string[] args)
        {
            // Both branches parse the arguments. With none given, the missing server, user and
            // output make HandleOptions print the required-field message and the usage text.
            if(args.Length == 0)
            {
                Console.WriteLine("GUI is currently disabled...");
                HandleOptions(args);
            }
            else
            {
                HandleOptions(args);
            }
        }

        /// <summary>
        /// Parses the command line, then does one of three things: prints help, reports missing
        /// required values, or resolves the project filter and starts the dump. An empty project
        /// filter means every project on the server.
        /// </summary>
        public static void HandleOptions(string[] args)
        {
            var lServerName = "";
            // Used when -p is absent. A non-numeric -p value fails the int conversion and surfaces
            // as an OptionException in the parse below.
            var port = 34952;
            var lLogin = "";
            var lPassword = "";
            var lOutFile = "";
            var lDispHelp = false;
            bool allSettings = false;
            var lProjectFile = "";
            string lProjects = "";
            List<string> lProjectsToCheck = new List<string>();

            // Flags without '=' get a non-null value when present, so v != null turns them into
            // true. Options ending in '=' take the following argument as their value.
            var opts = new OptionSet
            {
                { "s|server=", "The {NAME or IP} of the Intelligence Server Machine", v => lServerName = v },
                { "p|port=", "The {PORT} the Intelligence Server is running on(default 34952)", (int v) => port = v },
                { "l|user=", "The MicroStrategy user {LOGIN}", v => lLogin = v },
                { "pw|password=", "The {PASSWORD} to the MicroStrategy login(default is empty)", v => lPassword = v },
                { "pl|projectlist=", "The list of {PROJECTS} you wish to read settings from. Comma seperated in double quotes (Default is all)", v => lProjects = v },
                { "pf|projectfile=", "The name of the {FILE} which contains the list of projects to read settings from seperated by carriage return", v => lProjectFile = v},
                { "o|output=", "Location to write the {OUTPUT} to", v => lOutFile = v},
                { "a|all settings", "Check all settings. Ignores configuration XMLs", v => allSettings = v != null },
                { "d|debug", "Enable additional information", v => _debug = v != null },
                { "h|help", "Show help", v => lDispHelp = v != null }
            };

            // A parse or conversion error prints a hint and ends the run before anything connects.
            try
            {
                opts.Parse(args);
            }
            catch(OptionException e)
            {
                Console.Write("IxdaVo: ");
                Console.WriteLine(e.Message);
                Console.WriteLine("Try 'IxdaVo -help' for more information.");
                return;
            }
            if(lDispHelp)
            {
                ShowHelp(opts);
                return;
            }

            // Server, login and output path are required; the password may stay empty.
            if(VerifyParam(lServerName, lLogin, lOutFile))
            {
                //assume if user provides project list, they do not want to provide project file. Default to list
                if (lProjects.Length >= 1 && lProjectFile.Length == 0)
                {
                    lProjectsToCheck = GenerateList(lProjects, Globals.DefaultDelimeter);
                }
                else if(lProjectFile.Length >= 1)
                {
                    //read in using basic file handler. Line delminator is carriage return
                    try
                    {
                        // Reading uses the shared handler and closes it on both paths, so
                        // DumpServerDefinition later finds it not open and reopens it for writing.
                        BasicFileHandler.GetInstance().OpenFileRead(lProjectFile);
                        var currentLine = BasicFileHandler.GetInstance().ReadLine();
                        while (currentLine != null)
                        {
                            // Names are normalised as in GenerateList, with leading whitespace
                            // removed and the text lowercased, so they match the lowercased
                            // project names compared later.
                            lProjectsToCheck.Add(currentLine.TrimStart(Globals.Whitespace).ToLower());
                            currentLine = BasicFileHandler.GetInstance().ReadLine();
                        }

                        BasicFileHandler.GetInstance().CloseFile();
                    }
                    catch (Exception e)
                    {
                        // Any open or read error aborts before connecting, and the names read so
                        // far are dropped.
                        BasicFileHandler.GetInstance().CloseFile();
                        ReportError(e);
                        return;
                    }
                }
                // The command line always uses standard authentication.
                ConnectAndDump(
                    new ServerConnection.IntelligenceServerConnection(DSSCOMMasterLib.EnumDSSAuthModes.DssAuthStandard,
                        lServerName, port, lLogin, lPassword), lOutFile, lProjectsToCheck, allSettings);
            }
            else
            {
                Console.Out.WriteLine("The server, user, or output was not provided and is required");
                ShowHelp(opts);
            }
        }

        /// <summary>
        /// Splits on lSeperator, then removes leading characters found in Globals.Whitespace and
        /// lowercases each item. Trailing whitespace stays, and an empty segment becomes an empty
        /// entry. Example with a comma separator: 'Sales, HR' gives 'sales' and 'hr'.
        /// </summary>
        public static List<string> GenerateList(string lProjects, char lSeperator)
        {
            var result = new List<string>();
            var items = lProjects.Split(lSeperator);
            foreach(var item in items)
            {
                result.Add(item.TrimStart(Globals.Whitespace).ToLower());
            }

            return result;
        }

        /// <summary>
        /// Returns false when any of the three strings is empty.
        /// </summary>
        public static bool VerifyParam(string lsName, string lLogin, string lOutFile)
        {
            if (lsName.Length == 0 || lLogin.Length == 0 || lOutFile.Length == 0)
                return false;
            else
                return true;

        }

        /// <summary>
        /// Connects, echoes the available and selected projects, loads setting definitions unless
        /// allSettings is set, writes the dump and closes the session. Any exception from
        /// connecting or dumping is reported instead of propagating.
        /// </summary>
        public static void ConnectAndDump(ServerConnection.IServerConnection mServerConnection, string lPath, List<string> lProjectsToCheck, bool allSettings)
        {
            try
            {
                Console.WriteLine("Attempting to connect to " + mServerConnection.ServerAddress + " on port " +
                                  mServerConnection.Port);
                mServerConnection.Connect();
                // When called from HandleOptions, lPath is never empty because VerifyParam
                // requires an output path. Globals.DefaultPath only appears for other callers.
                Console.WriteLine("Successfully connected, writing data to " + (lPath.Length == 0 ? Globals.DefaultPath : lPath));
                Console.WriteLine("Projects Available: " + mServerConnection.GetProjects());
                Console.Out.Write("Projects Selected: ");
                if (lProjectsToCheck.Count >= 1)
                {
                    // Each name is followed by the delimiter, and Count >= 1 guarantees at least
                    // one was appended, so the trailing one can be cut. Example: 'sales' and 'hr'
                    // become 'sales'+d+'hr'+d, which then loses its final d.
                    string listString = "";
                    foreach (var project in lProjectsToCheck)
                        listString += project + Globals.DefaultProjectDelimeter;
                    //remove the comma
                    listString = listString.Substring(0, listString.Length - Globals.DefaultProjectDelimeter.Length);
                    
                    Console.Out.WriteLine(listString);
                }
                else
                {
                    Console.Out.WriteLine("All");
                }

                // Setting definitions tagged with their type. An empty list makes
                // WriteServerSettings and WriteProjectSettings fall back to writing every defined
                // setting ID.
                var lSettingList = new List<Tuple<Settings.SettingType, Settings.Setting>>();
                //by default read the configuration xmls
                if (!allSettings)
                {
                    try
                    {
                        // A missing or unreadable XML is reported, and the run continues with
                        // whatever the list holds. If that is nothing, the full dump is written.
                        var configXml = new BasicXmlParser("ServerSettings.xml");
                        configXml.ParseSettings(ref lSettingList);
                    }
                    catch (Exception e)
                    {
                        ReportError(e);
                        //shoud be non fatal
                    }
                }

                // The call without a path uses the default parameter value Globals.DefaultPath.
                if(lPath.Length == 0)
                {
                    DumpServerDefinition(lProjectsToCheck, ref mServerConnection, ref lSettingList);
                }
                else
                {
                    DumpServerDefinition(lProjectsToCheck, ref mServerConnection, ref lSettingList, lPath);
                }
                // The session is closed only after DumpServerDefinition has closed the output
                // file.
                mServerConnection.CloseSession();

                // Setting errors collected during the dump are printed, but they do not stop the
                // success message that follows.
                if (SettingErrors.mErrorCount >= 1)
                {
                    Console.WriteLine("****ERRORS RECEIVED WHILE GATHERING SETTINGS, PLEASE REVIEW ****");
                    foreach (var error in SettingErrors.mErrorList)
                        Console.WriteLine(error);
                }
                Console.WriteLine("Server settings saved successfully");
            }
            catch(Exception e)
            {
                ReportError(e);
            }
        }

        public static void ShowHelp(OptionSet opts)
        {
            Console.Out.WriteLine(
                "Usage: IxdaVo.exe -s <server> -p <port> -l <login> -pw <password> -pr <project>... -o <output file>");
            Console.Out.WriteLine("Use All for all projects, otherwise -pr for each additional project" );
            Console.Out.WriteLine("Use no flags to launch GUI");
            Console.Out.WriteLine();
            Console.Out.WriteLine("Options:");
            opts.WriteOptionDescriptions(Console.Out);
        }

        public static void ReportError(Exception e)
        {
            Console.WriteLine("ERROR: " + e.Message);
            if (_debug)
            {
                Console.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Writes a server barrier and the server settings, then a barrier and a settings block for
        /// each selected project, in the server's project order. The output file is opened here
        /// only if the shared handler is not already open. The finally block closes it even when a
        /// read throws, and the exception still reaches ConnectAndDump.
        /// </summary>
        private static void DumpServerDefinition(List<string> lProjectsToCheck, ref ServerConnection.IServerConnection mServerConnection, ref List<Tuple<Settings.SettingType, Settings.Setting>> lSettingList, string lFilePath = Globals.DefaultPath)
        {
            try
            {
                if (! BasicFileHandler.GetInstance().IsOpened)
                {
                    BasicFileHandler.GetInstance().OpenFileWrite(lFilePath);
                }

                var lServerName = mServerConnection.GetServerDef().Info.Name;

                BasicFileHandler.GetInstance().WriteServerDefBarrier(lServerName);
                WriteServerSettings(ref mServerConnection, lFilePath, ref lSettingList);

                var lCheckSelectedProj = lProjectsToCheck.Count >= 1;

                foreach(DSSCOMMasterLib.IDSSProjectReference projRef in mServerConnection.GetServerDef().ProjectReferences)
                {
                    var lProjName = projRef.Name;
                    // Selected names were lowercased when read, so the case of the server's
                    // project name does not matter. With no selection, every project is written.
                    if (!lCheckSelectedProj || lProjectsToCheck.Contains(lProjName.ToLower()))
                    {
                        Console.WriteLine("Dumping settings for project " + lProjName);
                        WriteProjectSettings(projRef, lFilePath, ref lSettingList, ref mServerConnection);
                    }
                }
            }
            finally
            {
                BasicFileHandler.GetInstance().CloseFile();
            }
        }

        /// <summary>
        /// With a non-empty list, reads and writes only the listed non-project settings, each as
        /// name, delimiter and value, then returns. With an empty list it writes processing-unit
        /// thread counts, channel connection limits and every defined server setting ID instead.
        /// </summary>
        private static void WriteServerSettings(ref ServerConnection.IServerConnection mServerConnection, string lFilePath, ref List<Tuple<Settings.SettingType, Settings.Setting>> lSettingList)
        {
            
            var lServerDef = mServerConnection.GetServerDef();

            if (lSettingList.Any())
            {
                foreach (var settingTuple in lSettingList)
                {
                    //skip the project ones as those don't get loaded with the server def
                    var lServSetting = settingTuple.Item2;
                    if (settingTuple.Item1 != Settings.SettingType.Project &&
                        settingTuple.Item1 != Settings.SettingType.ProjectVLDB)
                    {
                        // Each type reads from a different object: the server definition, a
                        // component chosen by the setting's ComponentSubtype, or the object
                        // source. A type not matched here is still written with the Value it
                        // already holds.
                        switch (settingTuple.Item1)
                        {
                            case Settings.SettingType.Server:
                                lServSetting.ReadSetting(ref lServerDef);
                                break;
                            case Settings.SettingType.ServerComponent:
                                
                                var serverComp = mServerConnection.GetComponent(lServSetting.ComponentSubtype);
                                Settings.SettingUtil.GetInterfaceAndRead(ref lServSetting, ref serverComp);
                                break;
                            case Settings.SettingType.ServerObjectSourceCommand:
                                var objectSource = mServerConnection.GetObjectSource();

                                lServSetting.ReadSetting(ref objectSource);
                                break;
                            case Settings.SettingType.ServerObjectSourceFind:
                                var objectSourceF = mServerConnection.GetObjectSource();

                                lServSetting.ReadSetting(ref objectSourceF);
                                break;

                        }
                        var lOutput = lServSetting.Name + Globals.DefaultDelimeter + lServSetting.Value;
                        BasicFileHandler.GetInstance().WriteLine(lOutput);
                    }
                }
                return;
            }

            foreach (DSSCOMMasterLib.IDSSProcessingUnit processingUnit in lServerDef.ProcessingUnits)
            {
                var lName = processingUnit.Name;
                // The reported count is the largest MaxThreadCount among the queue and its
                // sub-queues. Example: a queue of 4 with sub-queues of 2 and 6 writes 6.
                int lThreads = processingUnit.Queue.MaxThreadCount;
                foreach (DSSCOMMasterLib.IDSSQueue subQueue in processingUnit.Queue.SubQueues)
                {
                    if (lThreads < subQueue.MaxThreadCount)
                        lThreads = subQueue.MaxThreadCount;
                }
                BasicFileHandler.GetInstance().WriteLine("Processing Unit " + lName + " Threads, " + lThreads);
            }

            foreach (DSSCOMMasterLib.IDSSChannel channel in lServerDef.Channels)
            {
                var lName = channel.Name;
                var lTotalCon = channel.MaxConnection;
                BasicFileHandler.GetInstance().WriteLine("Network " + lName + " Threads, " + lTotalCon);
            }

            // IDs 0 through 156 are tried. Enum.GetName returns null for values with no enum
            // member, so gaps are skipped rather than written.
            for (var i = 0; i < 157; i++)
            {
                var lOutput = Enum.GetName(typeof(DSSCOMMasterLib.EnumDSSServerSettingID), i);
                if (lOutput != null)
                {
                    lOutput += Globals.DefaultDelimeter;
                    lOutput += lServerDef[(DSSCOMMasterLib.EnumDSSServerSettingID)i];
                    BasicFileHandler.GetInstance().WriteLine(lOutput);
                }
            }
        }

        /// <summary>
        /// Writes a project barrier, then either the configured project settings or every defined
        /// project setting ID, in the same way as WriteServerSettings. Non-project entries in the
        /// list are skipped here because they were already written in the server block.
        /// </summary>
        private static void WriteProjectSettings(DSSCOMMasterLib.IDSSProjectReference lProjRef, string lFilePath, ref List<Tuple<Settings.SettingType, Settings.Setting>> lSettings, ref ServerConnection.IServerConnection mServerConnection)
        {
            BasicFileHandler.GetInstance().WriteProjectBarrier(lProjRef.Name);
            if (lSettings.Any())
            {
                foreach (var settingTuple in lSettings)
                {
                    if (settingTuple.Item1 == Settings.SettingType.Project ||
                        settingTuple.Item1 == Settings.SettingType.ProjectVLDB)
                    {
                        var lServSetting = settingTuple.Item2;

                        if (settingTuple.Item1 == Settings.SettingType.Project)
                        {
                            lServSetting.ReadSetting(ref lProjRef);
                        }
                        else if (settingTuple.Item1 == Settings.SettingType.ProjectVLDB)
                        {
                            // VLDB settings read from the property sets of the project definition,
                            // which is fetched by ID once for each such setting.
                            var propSets = GetProjectPropertyGroup(mServerConnection.GetProjectDef(lProjRef.ID));
                            lServSetting.ReadSetting(ref propSets);
                        }

                        var lOutput = lServSetting.Name + Globals.DefaultDelimeter + lServSetting.Value;
                        BasicFileHandler.GetInstance().WriteLine(lOutput);
                    }
                }
                return;
            }

            // Same scan as the server dump, over IDs 0 through 153 of the project setting
            // enumeration.
            for (var i = 0; i < 154; i++)
            {
                var lOutput = Enum.GetName(typeof(DSSCOMMasterLib.EnumDSSServerProjectSettingID), i);
                if (lOutput != null)
                {
                    lOutput += Globals.DefaultDelimeter;
                    lOutput += lProjRef[(DSSCOMMasterLib.EnumDSSServerProjectSettingID)i];
                    BasicFileHandler.GetInstance().WriteLine(lOutput);
                }
            }
        }

        /// <summary>
        /// Supplies the property sets that VLDB settings are read from.
        /// </summary>
        private static DSSCOMMasterLib.IDSSPropertyGroup GetProjectPropertyGroup(DSSCOMMasterLib.IDSSProject5 lProject)
        {
            return lProject.Info.PropertySets;
        }
    }
}
