using System;
using System.IO;
using GalaSoft.MvvmLight;
using System.Xml.Linq;
using System.Globalization;
using DSSCOMMasterLib;
using System.Collections.Generic;
using System.Windows.Data;
using IxdaVo.Settings;

namespace IxdaVo.Util
{
    // Class for a basic text writer
    internal class BasicFileHandler
    {
        /// <summary>
        /// Shared handler that writes or reads one text file at a time. Only one of reader or
        /// writer is in use, as chosen by the last successful Open call.
        /// </summary>
        string FileName { get; set; }
        public bool IsOpened { get; private set; }
        private TextWriter _fileWriter;
        private TextReader _fileReader;
        FileStream _fileStream;
        OpenType _fMode;

        enum OpenType
        {
            Closed,
            Read,
            Write
        }

        /// <summary>
        /// The one instance handed out by GetInstance; every caller shares its open file and mode.
        /// </summary>
        static volatile BasicFileHandler _bfWriter;

        /// <summary>
        /// The constructor is private, so GetInstance is the only way to get a handler.
        /// </summary>
        BasicFileHandler()
        {
            IsOpened = false;
        }

        /// <summary>
        /// The handler is created on the first call and returned unchanged after that.
        /// </summary>
        public static BasicFileHandler GetInstance()
        {
            if (_bfWriter != null)
                return _bfWriter;

            _bfWriter = new BasicFileHandler();

            return _bfWriter;
        }

        public void OpenFileWrite(string path)
        {
            try
            {
                // Check if we got a directory or a file
                if (Directory.Exists(path))
                {
                    FileName = Path.Combine(path, Globals.DefaultFileName);
                    // FileShare.ReadWrite lets other processes open the file while this handler is
                    // writing to it.
                    _fileStream = new FileStream(FileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                }
                else
                {
                    FileName = path;
                    // For a file path, an existing file is truncated to zero length and a missing
                    // one is created. Either way, earlier contents are gone.
                    if (File.Exists(FileName))
                        _fileStream = new FileStream(FileName, FileMode.Truncate, FileAccess.Write, FileShare.ReadWrite);
                    else
                        _fileStream = new FileStream(FileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite);
                }

                _fileWriter = new StreamWriter(_fileStream);
            }
            catch(Exception ex)
            {
                // Callers see only a plain Exception carrying the inner message; the original
                // exception type is not kept.
                throw new Exception("Error opening file " + FileName + " for write. Message: " + ex.Message);
            }

            // IsOpened and the mode change only after the stream and writer were both created. A
            // failed open leaves them as they were.
            IsOpened = true;
            _fMode = OpenType.Write;
        }

        // Open files for reading
        public void OpenFileRead(string path)
        {
            try
            {
                // This exception is caught below and wrapped again, giving "Error opening file.
                // Message: Error opening file <path> for reading."
                if (!File.Exists(path))
                    throw new Exception("Error opening file " + path + " for reading.");

                FileName = path;

                // FileShare.Read lets others read the file but not write it while it is open here.
                _fileStream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read);

                _fileReader = new StreamReader(_fileStream);
            }
            catch(Exception ex)
            {
                throw new Exception("Error opening file. Message: " + ex.Message);
            }

            IsOpened = true;
            _fMode = OpenType.Read;
        }

        /// <summary>
        /// Needs a prior OpenFileRead. StreamReader returns null once the end of the file is
        /// reached.
        /// </summary>
        public string ReadLine()
        {
            return _fileReader.ReadLine();
        }

        /// <summary>
        /// Needs a prior OpenFileWrite. StreamWriter buffers the text, so it may not reach the file
        /// until CloseFile.
        /// </summary>
        public void WriteLine(string ln)
        {
            _fileWriter.WriteLine(ln);
        }

        /// <summary>
        /// Writes four lines: a spacer, a bar, the project header and a closing bar.
        /// </summary>
        public void WriteProjectBarrier(string projectName)
        {
            _fileWriter.WriteLine(Globals.ProjectBarrierSpace);
            _fileWriter.WriteLine(Globals.ProjectBarrierBar);
            _fileWriter.WriteLine("SETTINGS FOR PROJECT: " + projectName);
            _fileWriter.WriteLine(Globals.ProjectBarrierBar);
        }

        /// <summary>
        /// Same as the project barrier but without the leading spacer line, so it writes three
        /// lines.
        /// </summary>
        public void WriteServerDefBarrier(string serverDef)
        {
            _fileWriter.WriteLine(Globals.ProjectBarrierBar);
            _fileWriter.WriteLine("SETTINGS FOR SERVER DEFINITION: " + serverDef);
            _fileWriter.WriteLine(Globals.ProjectBarrierBar);
        }

        /*  CloseFile
         *  
         *  Closes already opened writer/reader. Releases all held resources.
         */
        public void CloseFile()
        {
            // Calling this when nothing is open does nothing, so a second call is harmless.
            if (!IsOpened)
                return;

            // Cleared before closing, so the handler counts as closed even if Close throws. _fMode
            // keeps its last value; only IsOpened guards this method.
            IsOpened = false;

            if (_fMode == OpenType.Write)
            {
                // Closing the writer flushes its buffered lines to the file.
                _fileWriter.Close();
                _fileWriter.Dispose();
            }
            else if(_fMode == OpenType.Read)
            {
                _fileReader.Close();
                _fileReader.Dispose();
            }
           
            // The reader or writer has already closed the stream; Dispose on a closed stream is a
            // no-op.
            _fileStream.Dispose();
        }
    }

    /*
     * 
     * BasicXmlParser
     * 
     * Used to parse xml configuration files for settings.
     * 
     */
     
    internal class BasicXmlParser
    {
        /// <summary>
        /// Reads the settings XML and turns each setting element into a Setting.
        /// </summary>
        string FileName { get; }

        XElement _xmlDoc;

        public bool IsOpened { get; private set; }

        public BasicXmlParser(string fName)
        {
            // A relative name is resolved against the working directory at construction time. An
            // absolute fName is kept as it is by Path.Combine.
            FileName = Path.Combine(System.IO.Directory.GetCurrentDirectory(), fName);
            IsOpened = false;
        }

        public void OpenFile()
        {
            try
            {
                // XElement.Load returns the root element, so ParseSettings looks at the root's
                // direct children.
                _xmlDoc = XElement.Load(FileName);
            }
            catch (Exception e)
            {
                throw new Exception("Error opening settings file " + FileName + ". Message: " + e.Message);
            }

            IsOpened = true;
        }

        /*
         * 
         * ParseSettings
         * 
         *  Main function that handles the parsing of settings. Goes through all sections of the configurations 
         *  file. Calls the approriate function based on the type of node. Writes results of parsing into a list 
         *  that is supplied to the method.
         * 
         */

        public void ParseSettings(ref List<Tuple<SettingType, Setting>> myList)
        {
            // Layout: root, then Globals.XmlSettings elements, then Globals.XmlSetting children.
            // Each setting needs both a type element and a subtype element. A missing element
            // makes .Value throw NullReferenceException.
            try
            {
                // Double check to see if configuration file is already open
                if (IsOpened == false)
                    OpenFile();

                // Sttings Def
                foreach (XElement settingDef in _xmlDoc.Elements(Globals.XmlSettings))
                {
                    foreach (XElement settings in settingDef.Elements(Globals.XmlSetting))
                    {
                        // Get Setting Type
                        string sType = settings.Element(Globals.XmlSettingType).Value; 

                        // Enum.Parse is case-sensitive and throws ArgumentException for an unknown
                        // name. It also accepts numeric text such as "3".
                        SettingType lType = (SettingType)Enum.Parse(typeof(SettingType), sType);

                        //get subtype value
                        string subType = settings.Element(Globals.XmlSettingSubtype).Value; 

                        //Subtype:
                        SettingSubtype lSubtype = (SettingSubtype)Enum.Parse(typeof(SettingSubtype), subType);

                        
                        // A subtype with no case below leaves this null, and the tuple is still
                        // added with a null Setting.
                        Setting lSetting = null;
                        switch (lSubtype)
                        {
                            // Handle Generic Setting Reading
                            case SettingSubtype.Generic:
                                lSetting = ParseGenericSetting(settings, lType);
                                break;

                            // Handle Flag Setting Reading
                            case SettingSubtype.Flag:
                                lSetting = ParseFlagSetting(settings, lType);
                                break;

                            case SettingSubtype.MultiFlag:
                                lSetting = ParseMultiFlagSetting(settings, lType);
                                break;

                                // Handle Combination Settings (bit shifting of values )
                            case SettingSubtype.Combo:
                                lSetting = ParseComboSetting(settings, lType);
                                break;

                            // Handle custom settings
                            case SettingSubtype.Custom:
                                lSetting = ParseCustomSetting(settings, lType);
                                break;

                            // Handle XML Settings
                            case SettingSubtype.Xml:
                                lSetting = ParseXmlSetting(settings, lType);
                                break;
                        }

                        // Appends to the caller's list without clearing it. If a later setting
                        // fails, the entries added so far stay in the list.
                        myList.Add(Tuple.Create(lType, lSetting));
                    }
                }
            }
            catch (Exception ex)
            {
                // The Parse* methods wrap their own errors in plain Exception. So only
                // ArgumentExceptions raised in this method, for the type or subtype names, get
                // this message.
                if (ex is System.ArgumentException)
                    throw new Exception("Error determining setting type. " + ex.ToString());
                throw ex;
            }
        }

        #region Differnet Setting Type Parsers
        /*
         * 
         * _Parse*Setting
         * 
         *   Read in and store properties for the specified setting type.
         */

        //Overload for parsing generic settings
        public Setting ParseGenericSetting(XElement setting, SettingType lType)
        {
            try
            {
                // Parse Generic Values
                string enumer = setting.Element(Globals.XmlSettingEnum).Value;
                string settingName = setting.Element(Globals.XmlSettingName).Value;

                // Get setting type
                XElement convertType = setting.Element(Globals.XmlSettingConvert);
                // The conversion element is optional and gives None when absent. Only exact,
                // case-sensitive "B" and "KB" are recognised.
                ConvertBaseEnum cBase = ConvertBaseEnum.None;
                if (convertType != null)
                {
                    string val = convertType.Value;

                    // Any other value is logged in SettingErrors, and the setting is still built
                    // with None.
                    if (val.Equals("B"))
                        cBase = ConvertBaseEnum.Byte;
                    else if (val.Equals("KB"))
                        cBase = ConvertBaseEnum.KiloByte;      
                    else
                        SettingErrors.AddError("Conversion base type " + val + " Not implemented when reading XML definition for setting " + settingName);              
                }
                
                // Construct setting based on xml info
                Setting lSetting = new GenericServerSetting(enumer, settingName, lType, cBase);

                // Get handling for type of setting viewer wanted
                if (lType == SettingType.ServerObjectSourceFind)
                {
                    // Get guid for setting we are to search for
                    string guid = setting.Element(Globals.XmlSettingGuid).Value;

                    // Get the type of search (findfirstobject, findallobjects, etc)
                    FindTypeEnum findEnum = (FindTypeEnum)Enum.Parse(typeof(FindTypeEnum), setting.Element(Globals.XmlSettingFindType).Value);

                    // The queue element is required only for DssDbRole3. Convert.ToInt32 throws
                    // FormatException on non-numeric text and OverflowException outside the int
                    // range.
                    if (findEnum == FindTypeEnum.DssDbRole3)
                    {
                        int queueType = Convert.ToInt32(setting.Element(Globals.XmlSettingQueue).Value);

                        lSetting.setQueue(queueType);
                    }

                    // Set GUID
                    lSetting.SetGUIDForSearch(guid);

                    // Set type for later lookup
                    lSetting.SetFindType(findEnum);
                }

                // Check if component subtype
                if (lType == SettingType.ServerComponent)
                {
                    // ServerComponent settings must also carry the component, interface and
                    // component-subtype elements.
                    HandleSubtypes(ref setting, lSetting);
                }

                return lSetting;
            }
            catch (Exception ex)
            {
                // ToString keeps the inner exception type and stack trace in the text, unlike
                // OpenFile, which keeps only Message.
                throw new Exception("Error parsing generic setting " + ex.ToString());
            }
        }

        public Setting ParseCustomSetting(XElement setting, SettingType lType)
        {
            try
            {
                // Parse Generic Values
                string settingName = setting.Element(Globals.XmlSettingName).Value;

                // Check component type
                string cType = setting.Element(Globals.XmlCustomSubtype).Value;

                // Ensure that we are able to handle this type of component subtype
                CustomSettingEnum customType = (CustomSettingEnum)Enum.Parse(typeof(CustomSettingEnum), cType);

                // Check setting type
                Setting lSetting;
                // Only Network is built here. Any other CustomSettingEnum member throws
                // NotImplementedException, which is wrapped below.
                switch (customType)
                {
                    case CustomSettingEnum.Network:
                        lSetting = new NetworkServerSetting(settingName, lType);
                        break;

                    default:
                        throw new NotImplementedException("Setting type " + customType.ToString() + " is not currently implemented");
                }
                
                // Check if component subtype
                if (lType == SettingType.ServerComponent)
                {
                    HandleSubtypes(ref setting, lSetting);
                }

                return lSetting;
        
            }
            catch (Exception ex)
            {
                throw new Exception("Error parsing custom setting " + ex.ToString());
            }
        }

        public Setting ParseXmlSetting(XElement setting, SettingType lType)
        {
            try
            {
                // All four elements are required. XmlServerSetting takes attribute before parent,
                // which is the reverse of the order they are read here.
                string enumer = setting.Element(Globals.XmlSettingEnum).Value;
                string settingName = setting.Element(Globals.XmlSettingName).Value;
                string parent = setting.Element(Globals.XmlSettingParent).Value;
                string attribute = setting.Element(Globals.XmlSettingAttribute).Value;

                // Construct setting based on xml info
                Setting lSetting = new XmlServerSetting(enumer, settingName, attribute, parent, lType);

                // Get handling for type of setting viewer wanted
                if (lType == SettingType.ServerObjectSourceFind)
                {
                    // Get guid for setting we are to search for
                    string guid = setting.Element(Globals.XmlSettingGuid).Value;

                    // Get the type of search (findfirstobject, findallobjects, etc)
                    FindTypeEnum findEnum = (FindTypeEnum)Enum.Parse(typeof(FindTypeEnum), setting.Element(Globals.XmlSettingFindType).Value);

                    if (findEnum == FindTypeEnum.DssDbRole3)
                    {
                        int queueType = Convert.ToInt32(setting.Element(Globals.XmlSettingQueue).Value);

                        lSetting.setQueue(queueType);
                    }

                    // Set GUID
                    lSetting.SetGUIDForSearch(guid);

                    // Set type for later lookup
                    lSetting.SetFindType(findEnum);
                }

                // Check if component subtype
                if (lType == SettingType.ServerComponent)
                {                
                    HandleSubtypes(ref setting, lSetting);
                }

                return lSetting;
                
            }
            catch (Exception ex)
            {
                throw new Exception("Error parsing XML setting " + ex.ToString());
            }

        }

        public Setting ParseComboSetting(XElement setting, SettingType lType)
        {
            try
            {
                // Get Enumeration
                string enumer = setting.Element(Globals.XmlSettingEnum).Value;
                string settingName = setting.Element(Globals.XmlSettingName).Value;
                // The operation element is required and is passed to ComboServerSetting unparsed.
                string operation = setting.Element(Globals.XmlSettingOp).Value;

                // Construct setting based on xml info
                Setting lSetting = new ComboServerSetting(enumer, settingName, operation, lType);

                // Get handling for type of setting viewer wanted
                if (lType == SettingType.ServerObjectSourceFind)
                {
                    // Get guid for setting we are to search for
                    string guid = setting.Element(Globals.XmlSettingGuid).Value;

                    // Get the type of search (findfirstobject, findallobjects, etc)
                    FindTypeEnum findEnum = (FindTypeEnum)Enum.Parse(typeof(FindTypeEnum), setting.Element(Globals.XmlSettingFindType).Value);

                    if (findEnum == FindTypeEnum.DssDbRole3)
                    {
                        int queueType = Convert.ToInt32(setting.Element(Globals.XmlSettingQueue).Value);

                        lSetting.setQueue(queueType);
                    }

                    // Set GUID
                    lSetting.SetGUIDForSearch(guid);

                    // Set type for later lookup
                    lSetting.SetFindType(findEnum);
                }

                // Check if component subtype
                if (lType == SettingType.ServerComponent)
                {
                    HandleSubtypes(ref setting, lSetting);
                }

                return lSetting;
                
            }
            catch (Exception ex)
            {
                throw new Exception("Error parsing generic setting " + ex.ToString());
            }
        }

        public Setting ParseFlagSetting(XElement setting, SettingType lType)
        {
            try
            {
                string settingName = setting.Element(Globals.XmlSettingName).Value;
                string trans = setting.Element(Globals.XmlSettingTranslation).Value;

                
                FlagServerSetting lSetting;
                // Create instance of setting
                if (lType != SettingType.ProjectVLDB) // Project VLDB settings are not enum based. They are integers representing the bit location
                {
                    lSetting = new FlagServerSetting(setting.Element(Globals.XmlSettingEnum).Value, settingName, lType);
                }
                else
                {
                    string pSet = setting.Element(Globals.XmlSettingPropertySet).Value;
                    string prop = setting.Element(Globals.XmlSettingProperty).Value;
                    lSetting = new FlagServerSetting(settingName, lType, pSet, prop);
                }

                // Get handling for type of setting viewer wanted
                if (lType == SettingType.ServerObjectSourceFind)
                {
                    // Get guid for setting we are to search for
                    string guid = setting.Element(Globals.XmlSettingGuid).Value;

                    // Get the type of search (findfirstobject, findallobjects, etc)
                    FindTypeEnum findEnum = (FindTypeEnum)Enum.Parse(typeof(FindTypeEnum), setting.Element(Globals.XmlSettingFindType).Value);

                    if (findEnum == FindTypeEnum.DssDbRole3)
                    {   
                        int queueType = Convert.ToInt32(setting.Element(Globals.XmlSettingQueue).Value);
                        
                        lSetting.setQueue(queueType);
                    }

                    // Set GUID
                    lSetting.SetGUIDForSearch(guid);

                    // Set type for later lookup
                    lSetting.SetFindType(findEnum);
                }

                // Check if component subtype
                if (lType == SettingType.ServerComponent)
                {
                    HandleSubtypes(ref setting, lSetting);
                }

                // Translations are parsed last, so an error here discards the whole setting even
                // though the component and find data were already set.
                lSetting.ParseTranslations(trans);

                return lSetting;
            }
            catch (Exception ex)
            {
                throw new Exception("Error parsing flag setting " + ex.ToString());
            }   
        }

        // Common code for getting component info for a setting
        public void HandleSubtypes(ref XElement setting, Setting lSetting)
        {
            try
            {
                // Get our value
                var comp = (EnumDSSComponentRole)Enum.Parse(typeof(EnumDSSComponentRole), setting.Element(Globals.XmlSettingComponent).Value);

                // Ensure that we are able to handle this type of component type
                ComponentInterfaceEnum compIntType = (ComponentInterfaceEnum)Enum.Parse(typeof(ComponentInterfaceEnum), setting.Element(Globals.XmlComponentInterface).Value);

                // Ensure that we are able to handle this type of component subtype
                ComponentSettingTypeEnum compSetType = (ComponentSettingTypeEnum)Enum.Parse(typeof(ComponentSettingTypeEnum), setting.Element(Globals.XmlSettingComponentSubtype).Value);

                lSetting.SetComponentSubtype(comp);
                lSetting.SetComponentType(compSetType);
                lSetting.SetComponentInterface(compIntType);
            }
            catch (Exception ex)
            {
                // The calling parser wraps this again, giving e.g. "Error parsing generic setting
                // System.Exception: Error getting component information : ...".
                throw new Exception("Error getting component information : " + ex.Message);
            }
        }

        public Setting ParseMultiFlagSetting(XElement setting, SettingType lType)
        {
            try
            {
                // Get Enumeration
                string enumer = setting.Element(Globals.XmlSettingEnum).Value;
                string settingName = setting.Element(Globals.XmlSettingName).Value;
                string trans = setting.Element(Globals.XmlSettingTranslation).Value;

                // Always enum-based. Unlike ParseFlagSetting, there is no ProjectVLDB branch here.
                MultiFlagServerSetting lSetting = new MultiFlagServerSetting(enumer, settingName, lType);

                // Get handling for type of setting viewer wanted
                if (lType == SettingType.ServerObjectSourceFind)
                {
                    // Get guid for setting we are to search for
                    string guid = setting.Element(Globals.XmlSettingGuid).Value;

                    // Get the type of search (findfirstobject, findallobjects, etc)
                    FindTypeEnum findEnum = (FindTypeEnum)Enum.Parse(typeof(FindTypeEnum), setting.Element(Globals.XmlSettingFindType).Value);

                    if (findEnum == FindTypeEnum.DssDbRole3)
                    {
                        int queueType = Convert.ToInt32(setting.Element(Globals.XmlSettingQueue).Value);

                        lSetting.setQueue(queueType);
                    }

                    // Set GUID
                    lSetting.SetGUIDForSearch(guid);

                    // Set type for later lookup
                    lSetting.SetFindType(findEnum);
                }

                // Check if component subtype
                if (lType == SettingType.ServerComponent)
                {
                    HandleSubtypes(ref setting, lSetting);
                }

                // The translation element is required here just as for flag settings.
                lSetting.ParseTranslations(trans);

                return lSetting;
             }
            catch (Exception ex)
            {
                throw new Exception("Error parsing flag setting " + ex.ToString());
            }
        }

        #endregion

    }

    /*
     * 
     * SettingErrors
     * 
     * This object represents a static list of errors. This is to be used when reading the XML configuration
     * files. Errors are added here and can be printed as appropriate.
     * 
     */

    public static class SettingErrors
    {
        /// <summary>
        /// Process-wide and never cleared, so errors build up across every parse in the run.
        /// </summary>
        public static List<string> mErrorList { get; private set; }
        public static int mErrorCount { get; private set; }

        static SettingErrors()
        {
            mErrorList = new List<string>();
            mErrorCount = 0;
                    
        }

        public static void AddError(string msg)
        {
            // AddError keeps the count and the list in step. Changes made directly to the list are
            // not counted.
            mErrorCount++;
            mErrorList.Add(msg);
        }
    }

    // Override ValueConverter for string DSSDataSource
    public class DataSourceConverter : BaseValueConverter, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value passes through as null; a value of any other type throws
            // InvalidCastException.
            return (DSSDataSource)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (IDSSDataSource)value;
        }
    }
}
