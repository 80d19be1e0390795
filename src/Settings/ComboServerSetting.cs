using System;
using System.Collections.Generic;
using System.Linq;
using DSSCOMMasterLib;

namespace IxdaVo.Settings
{

    /*
     *
     * ComboServerSetting
     * 
     * Settings that take two DSS Enums and execute some basic math on them: add, multiply, divide, subtract.
     * 
     */
    internal class ComboServerSetting : Setting
    {
        public Operation Op;
        public List<string> EnumerationNames { get; }


        /// <summary>
        /// enumName holds ':'-separated setting IDs. operation must match an Operation member name
        /// exactly, or Enum.Parse throws ArgumentException.
        /// </summary>
        public ComboServerSetting(string enumName, string settingName, string operation, SettingType lType)
        {
            // Split enumerations into a list on ':'
            EnumerationNames = new List<string>();
            Op = (Operation)Enum.Parse(typeof(Operation), operation);
            foreach (string enumerator in enumName.Split(':'))
            {
                EnumerationNames.Add(enumerator);
            }

            Name = settingName;
            Value = "";
            MType = lType;
        }

        public string GetSettingValue()
        {
            return Value;
        }

        public override void ReadSetting<T>(ref T reference)
        {
            // Need to convert to an int
            List<int> sets = new List<int>();

            //Parse global settings
            if (MType == SettingType.Server)
            {
                // Every name is read in order, but only the first two feed the operation. Fewer
                // than two names makes sets[1] throw ArgumentOutOfRangeException.
                for (int i = 0; i < EnumerationNames.Count; i++)
                {
                    string val = EnumerationNames.ElementAt(i);

                    // Get the enum setting
                    EnumDSSServerSettingID eVal = (EnumDSSServerSettingID)Enum.Parse(typeof(EnumDSSServerSettingID), val);

                    // Get value of global setting
                    IDSSServerDef3 serverDef = (IDSSServerDef3)reference;

                    sets.Add(Convert.ToInt32(serverDef[eVal]));

                    // Double check for special value of -1. This means the operation resulted in an error or a special circumstance
                    if(sets[i] == -1)
                    {
                        Value = "-1";
                        return;
                    }
                        
                }
            }
            else if (MType == SettingType.Project) // Get values from project level
            {
                for (int i = 0; i < EnumerationNames.Count; i++)
                {
                    string val = EnumerationNames.ElementAt(i);

                    // Get the enum setting
                    EnumDSSServerProjectSettingID eVal = (EnumDSSServerProjectSettingID)Enum.Parse(typeof(EnumDSSServerProjectSettingID), val);

                    // Get value of project setting
                    IDSSProjectReference project = (IDSSProjectReference)reference;

                    sets.Add(Convert.ToInt32(project[eVal]));

                    // Double check for special value of -1. This means the operation resulted in an error or a special circumstance
                    if (sets[i] == -1)
                    {
                        Value = "-1";
                        return;
                    }

                }
            } else
            {
                throw new NotImplementedException("Type " + MType + " is not currently implemented for Generic settings");
            }

            // -1 remains when Op has no case or the divisor is zero, matching the -1 marker used
            // above.
            int ret = -1;
            switch(Op)
            {
                case Operation.Add :
                    // Unchecked int arithmetic: a sum past int.MaxValue wraps to a negative
                    // number.
                    ret = sets[0] + sets[1];
                    break;

                // Integer division truncates toward zero: 7 and 2 give 3, -7 and 2 give -3.
                case Operation.Divide:
                    // Check division by 0
                    if (sets[1] != 0)
                        ret = sets[0] / sets[1];
                    break;

                case Operation.Multiply:
                    ret = sets[0] * sets[1]
                        ;
                    break;

                case Operation.Subtract:
                    ret = sets[0] - sets[1] ;
                    break;

            }

            Value = ret.ToString();
        }
    }
}
