/*
 * Reads one raw setting from a COM object passed by reference and stores it as text in Value,
 * optionally scaled down by a power of two. ReadSetting picks the source by MType: an indexed
 * server or project setting named by EnumerationName, or the initial thread count of one sub-queue
 * of a database role found by GUID. That last branch needs FindType, GUID and Queue set beforehand
 * through the base class setters. The scaling step runs after whichever branch stored a value.
 */
using System;
using DSSCOMMasterLib;
using IxdaVo.Util;

namespace IxdaVo.Settings
{
    internal class GenericServerSetting : Setting
    {
        /// <summary>
        /// Scale applied to a numeric result after reading; None keeps the text as read.
        /// </summary>
        private ConvertBaseEnum _convertBase;
        public GenericServerSetting(string enumName, string settingName, SettingType lType, ConvertBaseEnum nConv = ConvertBaseEnum.None)
        {
            EnumerationName = enumName;
            Name = settingName;

            Value = "";
            MType = lType;
            _convertBase = nConv;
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

                // Enum.Parse sits outside the try, so an EnumerationName that is not in the enum
                // throws an ArgumentException to the caller instead of being logged.
                var tmpEnum = (EnumDSSServerSettingID)Enum.Parse(typeof(EnumDSSServerSettingID), EnumerationName);

                try
                {
                    Value = server[tmpEnum].ToString();
                }
                catch (Exception ex)
                {
                    // The indexer result is bound at run time; when ToString fails to bind, the
                    // value is read again into a plain object so ToString is called on it
                    // directly. Any failure in this second read reaches the caller.
                    if (ex is Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
                    {
                        object dynamicServer = server[tmpEnum];
                        Value = dynamicServer.ToString();
                    }
                    else
                    {
                        // Any other error leaves the marker "none" and is recorded in
                        // SettingErrors rather than thrown.
                        Value = "none";
                        SettingErrors.AddError("Error parsing Server setting value for " + tmpEnum + " error: " + ex);
                    }
                }

            }
            else if (MType == SettingType.Project)
            {
                var tProject = (IDSSProjectReference)reference;

                var tmpEnum = (EnumDSSServerProjectSettingID)Enum.Parse(typeof(EnumDSSServerProjectSettingID), EnumerationName);

                try
                {
                    Value = tProject[tmpEnum].ToString();
                }
                catch (Exception ex)
                {
                    if (ex is Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
                    {
                        object dynamicProject = tProject[tmpEnum];
                        Value = dynamicProject.ToString();
                    }
                    else
                    {
                        Value = "none";

                        SettingErrors.AddError("Error parsing Project setting value for " + tmpEnum + " error: " + ex);
                    }
                }
            }
            else if (MType == SettingType.ServerObjectSourceFind)
            {
                var server = (IDSSSource)reference;
                var tmpEnum = (EnumDSSObjectType)Enum.Parse(typeof(EnumDSSObjectType), EnumerationName);
                // Only the DssDbRole3 find is handled; for any other FindType, or when the role
                // has no sub-queues, Value keeps whatever it held before, which is "" after
                // construction.
                if (FindType == FindTypeEnum.DssDbRole3)
                {
                    var dbRole =
                        (IDSSDBRole3)server.FindObject(GUID, tmpEnum, EnumDSSSourceFlags.DssSourceDefault);

                    if (dbRole.Queue.SubQueues.Count() >= 1)
                    {
                        object parameter = Queue;
                        Value = dbRole.Queue.SubQueues.Item(parameter).InitThreadCount.ToString();
                    }
                }
            }

            else
            {
                throw new NotImplementedException("Type " + MType + " is not currently implemented for Generic settings");
            }

            // A value that failed to read ("none") or was not found is left as it is
            if (_convertBase != ConvertBaseEnum.None && Int32.TryParse(Value, out int myInt))
            {
                // Shifting divides by a power of two and truncates: for Byte, 104857600 >> 20
                // gives 100 and 1572864 >> 20 gives 1; for KiloByte, 2048 >> 10 gives 2.
                switch (_convertBase)
                {
                    case ConvertBaseEnum.Byte:
                        myInt = myInt >> 20;
                        break;
                    case ConvertBaseEnum.KiloByte:
                        myInt = myInt >> 10;
                        break;
                }

                Value = myInt.ToString();
            }
        }
    }
}
