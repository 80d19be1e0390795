/*
 * Reports which of several COM settings is switched on by checking them in order and returning the
 * label of the first whose value is at least 1. Names and labels are kept in matching order, so
 * the label at position i belongs to the name at position i. ParseTranslations must run before
 * ReadSetting, since a hit looks up its label by that position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DSSCOMMasterLib;
using IxdaVo.Util;

namespace IxdaVo.Settings
{
    // Class that handles a number of tests in a if / else style check , pick first true parameter (true precidence ) 
    // Return the index value from the parameter as the string value
    // IE IDSSProjectReference[DssServerRPCLoggerEnabled] or IDSSServerDefProperties[DssServerDefGWEnableThreadCounters], in this example the index position does not match a straight 1:1 relationship 
    internal class MultiFlagServerSetting : Setting
    {
        public List<string> EnumerationNames { get; }
        private readonly Dictionary<int, string> _translations;
        public MultiFlagServerSetting(string enumName, string settingName, SettingType lType)
        {
            EnumerationNames = new List<string>();

            // Names are separated by ':', and their order sets precedence: with "A:B", B is
            // checked only when A reads below 1.
            foreach (var name in enumName.Split(':'))
            {
                EnumerationNames.Add(name);
            }
            Name = settingName;

            _translations = new Dictionary<int, string>();
            Value = "";
            MType = lType;
        }

        public MultiFlagServerSetting()
        {
        }

        public void ParseTranslations(string translations)
        {
            // Entries are keyed by position alone; each entry is the label as it stands, not a
            // value,label pair.
            var split = translations.Split(Globals.XmlTranslationSeperator);
            int i = 0;
            foreach (var pair in split)
            {
                AddTranslation(i, pair);
                i++;
            }
        }

        public void AddTranslation(int settingIndex, string settingName)
        {
            _translations.Add(settingIndex, settingName);
        }

        private string TranslateSetting(int value)
        {
            // Throws KeyNotFoundException when a name's position has no label, for example three
            // names but only two labels.
            return _translations[value];
        }

        // *** NOTE*** Only a Server Definition and Project Setting are currently implemented 
        public override void ReadSetting<T>(ref T reference)
        {
            if (MType == SettingType.Server)
            {
                for (int i = 0; i < EnumerationNames.Count; i++)
                {
                    var tmpName = EnumerationNames.ElementAt(i);

                    var tmpEnum = (EnumDSSServerSettingID)Enum.Parse(typeof(EnumDSSServerSettingID), tmpName);

                    var server = (IDSSServerDef3)reference;
                    try
                    {
                        // Example: names A:B:C reading 0, 2 and 1 give the label at position 1; B
                        // stops the loop, so C is never read.
                        if (Convert.ToInt32(server[tmpEnum]) >= 1)
                        {
                            Value = TranslateSetting(i);
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        // A value that cannot be converted is skipped, except for the statistics
                        // GUID setting, whose label is taken without breaking, so a later name
                        // reading at least 1 replaces it.
                        if (tmpEnum == EnumDSSServerSettingID.DssServerStatsLogging2ProjectGUID)
                        {
                            Value = TranslateSetting(i);
                            // If the GUID is empty, throws an error on the Convert 
                        }
                    }
                }
            }
            else if (MType == SettingType.Project)
            {
                // Clearing first means a project where no name reads at least 1 ends with an empty
                // string; the Server branch keeps the previous value in that case.
                Value = "";
                for (int i = 0; i < EnumerationNames.Count; i++)
                {
                    var tmpName = EnumerationNames.ElementAt(i);
                    var tmpEnum = (EnumDSSServerProjectSettingID)Enum.Parse(typeof(EnumDSSServerProjectSettingID), tmpName);

                    var project = (IDSSProjectReference)reference;
                    if ((int)(project[tmpEnum]) >= 1)
                    {
                        Value = TranslateSetting(i);
                        break;
                    }
                }
            }
            else
            {
                throw new NotImplementedException("Type " + MType + " is not currently implemented for MultiFlag settings");
            }
        }
    }
}
