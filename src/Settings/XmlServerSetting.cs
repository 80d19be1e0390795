/*
 * Reads a setting whose server value is an XML string and exposes one attribute from it as the
 * setting's value. ReadSetting gets the server or project setting ID by parsing EnumerationName
 * and reads the raw value through the matching interface. It then pulls the attribute named
 * AttributeValue from the child element named ParentValue. Most failed reads and XML lookups set
 * the value to "none" and record the error in SettingErrors. An unknown setting type or
 * enumeration name throws instead.
 */
using System;
using System.Xml.Linq;
using DSSCOMMasterLib;
using IxdaVo.Util;


namespace IxdaVo.Settings
{
    /// <summary>
    /// Class to enable treating XML Server or Project Settings as regular settings.
    /// </summary>
    class XmlServerSetting : Setting
    {
        public string AttributeValue { get; }
        public string ParentValue { get; }

        public XmlServerSetting(string enumName, string atName, string atValue, string pValue, SettingType lType)
        {
            this.Name = atName;
            AttributeValue = atValue;
            ParentValue = pValue;
            this.EnumerationName = enumName;
            this.Value = "";
            this.MType = lType;
        }

        /// <summary>
        /// Mimic the behaviour of Setting
        /// </summary>
        /// <returns></returns>
        public string GetSettingValue() { return this.Value; }


        /// <summary>
        /// The reference must be an IDSSServerDef3 for server settings and an IDSSProjectReference
        /// for project settings; any other type fails the cast.
        /// </summary>
        public override void ReadSetting<T>(ref T reference)
        {
            var rawValue = "";
            if (this.MType == SettingType.Server)
            {
                // Turns the string into a DSSCOMMasterLib Setting ID
                var serverSetting = (EnumDSSServerSettingID)System.Enum.Parse(typeof(EnumDSSServerSettingID), this.EnumerationName);

                var serverReference = (IDSSServerDef3)reference;  // Have to cast to IDSServerDef3!
                try
                {
                    rawValue = serverReference[serverSetting].ToString();
                    

                }
                catch (Exception ex)
                {
                    // When ToString cannot be bound on the returned value, the value is read again
                    // as an int and used as-is, skipping the XML step.
                    if (ex is Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
                    {
                        int t = (int)serverReference[serverSetting];
                        Value = t.ToString();
                        return;
                    }
                    else
                    {
                        // rawValue stays empty here, so the XML step below also sets "none" and
                        // returns.
                        Value = "none";
                        SettingErrors.AddError("Error parsing Server Setting value for " + serverSetting + " Error message: " + ex.ToString());
                    }
                }

            }
            else if (this.MType == SettingType.Project)
            {
                var projSetting =
                    (EnumDSSServerProjectSettingID)System.Enum.Parse(typeof(EnumDSSServerProjectSettingID)
                        , this.EnumerationName);

                var projReference = (IDSSProjectReference)reference; // Have to cast to IDSSProjectReference!
                try
                {
                    rawValue = projReference[projSetting].ToString();
                }
                catch (Exception ex)
                {
                    if (ex is Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
                    {
                        int t = (int)projReference[projSetting];
                        Value = t.ToString();
                        return;
                    }
                    else
                    {
                        Value = "none";
                        SettingErrors.AddError("Error parsing Project Setting value for " + projSetting + " Error message: " + ex.ToString());
                    }
                }
                
                
            }
            else
            {
                throw new System.NotImplementedException("Type " + MType + " is not currently implemented for XML Settings");
            }

            try
            {
                if (string.IsNullOrEmpty(rawValue))
                {
                    Value = "none";
                    return;
                }
                
                // The parse result is the root element, so ParentValue must name a direct child.
                // For <s><p a="5"/></s> with ParentValue p and AttributeValue a, Value becomes 5.
                // A missing element or attribute yields null and lands in the catch.
                var el = XElement.Parse(rawValue).Element(ParentValue).Attribute(this.AttributeValue);
                Value = el.Value;
            }
            catch (Exception)
            {
                Value = "none";
                SettingErrors.AddError($"Error reading setting { EnumerationName } and attribute parent { this.ParentValue } and attribute name { this.AttributeValue }");
            }
        }
    }
}
