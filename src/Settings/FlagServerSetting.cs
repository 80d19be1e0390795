using System;
using System.Collections.Generic;
using DSSCOMMasterLib;
using IxdaVo.Util;

namespace IxdaVo.Settings
{
    /// <summary>
    /// This class will read a setting based on the Setting Enum 
    /// It is considered a flag because we must return a string for a flag setting, normally an enum value where there's a strict translation table 
    /// </summary>
    internal class FlagServerSetting : Setting
    {
        /// <summary>
        /// Maps raw integer setting values to display text. Filled from configuration through
        /// ParseTranslations or AddTranslation.
        /// </summary>
        private readonly Dictionary<int, string> _translations;

        /// <summary>
        /// Constructor used to populate the Enum name of the governing setting 
        /// This will be searched in dynamically on the COM Object 
        /// </summary>
        /// <param name="enumName">The COM Enum Description for the governing setting </param>
        /// <param name="settingName">The name of this setting </param>
        /// <param name="lType">The type of project the governing setting is found on </param>
        public FlagServerSetting(string enumName, string settingName, SettingType lType)
        {
            EnumerationName = enumName;
            Name = settingName;

            _translations = new Dictionary<int, string>();
            Value = "";
            MType = lType;
        }

        /// <summary>
        /// Used for ProjectVLDB reads, which look up PropertySet and PropertyName. EnumerationName
        /// is left unset here.
        /// </summary>
        public FlagServerSetting(string settingName, SettingType lType, string propertySet, string propertyName)
        {
            Name = settingName;
            MType = lType;
            PropertySet = propertySet;
            PropertyName = propertyName;

            Value = "";
            _translations = new Dictionary<int, string>();
        }

        /// <summary>
        /// Entries are split on Globals.XmlTranslationSeperator, each as "value,text": "0,Off" and
        /// "1,On" map 0 to Off and 1 to On. Text after a second comma is dropped. A non-integer
        /// value throws FormatException, and an entry without a comma throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void ParseTranslations(string translations)
        {
            var split = translations.Split(Globals.XmlTranslationSeperator);

            foreach (var pair in split)
            {
                var kvp = pair.Split(',');

                AddTranslation(Convert.ToInt32(kvp[0]), kvp[1]);
            }
        }

        /// <summary> Method that adds new entries to the Translation Table</summary>
        /// <param name="settingValue">The Integer value in the DSSCOM of the COM enum;  This will be placed as the key </param>
        /// <param name="settingName"> The string representation of the same setting , this will be the value </param>
        public void AddTranslation(int settingValue, string settingName)
        {
            // Dictionary.Add throws ArgumentException on a repeated value, so each raw value may
            // appear only once in the table.
            _translations.Add(settingValue, settingName);
        }

        /// <summary>Translate the setting from the raw value to the translation table value</summary>
        /// <returns>The string translation to return from the setting</returns>
        private string TranslateSetting(int value)
        {
            // An unmapped value is logged and returned as text with the raw number, so the read
            // still completes.
            try
            {
                return _translations[value];
            }
            catch (Exception)
            {
                SettingErrors.AddError("Error trying to translate " + Name + " index " + value);
            }

            return "No translation available. Raw Value: " + value;
        }

        /// <summary>This method is used to read the DSSCOM object and determine the value of the setting based on the
        /// translation table established on the parsing of the config</summary>
        public override void ReadSetting<T>(ref T reference)
        {
            // determine the type of setting, then read and translate the enumerator value from the DSSCOM 
            if (MType == SettingType.Server)
            {
                // EnumerationName must match a member name of the enum exactly, or Enum.Parse
                // throws ArgumentException.
                var tmpEnum = (EnumDSSServerSettingID)Enum.Parse(typeof(EnumDSSServerSettingID), EnumerationName);
                // reference must be the type this branch casts to for its MType, or the cast
                // throws InvalidCastException.
                var server = (IDSSServerDef3)reference;

                Value = TranslateSetting((int)server[tmpEnum]);
            }
            else if (MType == SettingType.Project)
            {
                var tmpEnum = (EnumDSSServerProjectSettingID)Enum.Parse(typeof(EnumDSSServerProjectSettingID), EnumerationName);
                var project = (IDSSProjectReference)reference;

                Value = TranslateSetting((int)project[tmpEnum]);
            }
            else if (MType == SettingType.ServerComponent)
            {
                // ComponentInterface and ComponentType are set outside these constructors.
                // Unhandled combinations either throw or store "Component not implemented".
                if (ComponentInterface == ComponentInterfaceEnum.ClientServices6)
                {
                    var server = (IDSSClientServices6)reference;

                    if (ComponentType == ComponentSettingTypeEnum.Security)
                    {
                        var tmpEnum = (EnumDSSSecurityPolicy)Enum.Parse(typeof(EnumDSSSecurityPolicy), EnumerationName);

                        Value = TranslateSetting(Convert.ToInt32(server.SecurityService.get_SecurityPolicy(tmpEnum)));
                    }
                    else
                    {
                        throw new NotImplementedException("Component subtype " + ComponentType + " is currently not implemented for Flag Server Setting");
                    }
                }
                else if (ComponentInterface == ComponentInterfaceEnum.Dssource6)
                {
                    var server = (IDSSSource6)reference;

                    if (ComponentType == ComponentSettingTypeEnum.ChangeJournaling)
                    {
                        // false maps to translation 0 and true to translation 1, so the table
                        // needs both keys.
                        var cj = server.QueryChangeJournal(null);

                        if (!cj)
                        {
                            Value = TranslateSetting(0);
                        }
                        else if (cj)
                        {
                            Value = TranslateSetting(1);
                        }
                        else
                        {
                            Value = "Error determining Change Journaling status";
                        }
                    }
                    else
                    {
                        throw new NotImplementedException("Component subtype " + ComponentType + " is currently not implemented for Flag Server Setting");
                    }
                }
                else
                {
                    Value = "Component not implemented";
                }
            }
            else if (MType == SettingType.ServerObjectSourceCommand)
            {
                var server = (IDSSSource)reference;
                var tmpEnum = (EnumDSSSourceCommands)Enum.Parse(typeof(EnumDSSSourceCommands), EnumerationName);

                // Type.Missing passed by ref fills the optional COM argument with its default.
                object empty = Type.Missing;
                Value = TranslateSetting((int)server.ExecuteCommand(tmpEnum, ref empty, 0));
            }
            else if (MType == SettingType.ProjectVLDB)
            {
                // A missing property set or property, or a value that does not convert to int,
                // gives "none" and a logged error. An unmapped value still goes through
                // TranslateSetting.
                try
                {
                    var pGroup = (IDSSPropertyGroup)reference;

                    var pSet = pGroup.Item(PropertySet);
                    object parameter = PropertyName;
                    var pProperty = pSet.Item(parameter);

                    Value = TranslateSetting(Convert.ToInt32(pProperty.get_Value()));
                }
                catch (Exception)
                {
                    Value = "none";
                    SettingErrors.AddError("Error trying to read/convert Property " + PropertyName + " in property set " + PropertySet);
                }
            }
            else
            {
                throw new NotImplementedException("Type " + MType + " is not currently implemented for Flag Settings");
            }
        }
    }
}
