/*
 * Reads the maximum connection count of the server's channel named "DSSNet" into Value; only the
 * Server type is supported, and any other type throws.
 */
using System;
using DSSCOMMasterLib;

namespace IxdaVo.Settings
{
    internal class NetworkServerSetting : Setting
    {
        public NetworkServerSetting(string settingName, SettingType lType)
        {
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
            if (MType == SettingType.Server)
            {
                var server = (IDSSServerDef3)reference;

                foreach (IDSSChannel channel in server.Channels)
                {
                    var maxConnection = channel.MaxConnection;

                    // The name match is exact and case-sensitive; if no channel matches, Value
                    // keeps its earlier content, and if several match, the last one wins.
                    if (channel.Name.Equals("DSSNet"))
                    {
                        Value = maxConnection.ToString();
                    }
                }
            }
            else
            {
                throw new NotImplementedException("Type " + MType + " is not currently implemented for Network settings");
            }
        }
    }
}
