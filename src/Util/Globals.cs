/*
 * Constants shared across the assembly for the default output location and file name, the text
 * that separates and delimits project entries, and the element and attribute names read from the
 * settings XML. Keeping these names in one place means code that writes output and code that reads
 * the XML use the same strings. The class is internal and static, so it holds only these constants
 * and cannot be created. Changing an XML name here changes which element or attribute the reader
 * looks for.
 */
namespace IxdaVo.Util
{
    #region Globals
    internal static class Globals
    {
        //structural pieces
        public const string DefaultPath = ".";
        public const string DefaultFileName = "ServerSettings.txt";
        /// <summary>
        /// Two newline characters leave a blank line before the next project's block.
        /// </summary>
        public const string ProjectBarrierSpace = "\n\n";
        public const string ProjectBarrierBar = "-----------------------------------------------------------------------------";
        /// <summary>
        /// The string delimiter adds a space after the comma, while the char form below is a single
        /// comma.
        /// </summary>
        public const string DefaultProjectDelimeter = ", ";

        public const char DefaultDelimeter = ',';
        public const char Whitespace = ' ';

        //xml title strings
        public const string XmlSettings = "Settings";
        public const string XmlSetting = "Setting";
        public const string XmlSettingComponent = "Component";
        public const string XmlSettingSubtype = "Subtype";
        public const string XmlSettingName = "Name";
        public const string XmlSettingAttribute = "Attribute";
        public const string XmlSettingParent = "Parent";
        public const string XmlSettingType = "Type";
        public const string XmlSettingEnum = "Enumeration";
        public const string XmlSettingTranslation = "Translations";
        public const string XmlSettingOp = "Operation";
        // single colon
        public const char XmlTranslationSeperator = ':';
        /// <summary>
        /// Element names for a setting's component subtype, custom subtype and component interface,
        /// which match the ComponentSettingTypeEnum, CustomSettingEnum and ComponentInterfaceEnum
        /// values.
        /// </summary>
        public const string XmlSettingComponentSubtype = "ComponentSettingType";
        public const string XmlCustomSubtype = "CustomSubtype";
        public const string XmlComponentInterface = "ComponentInterface";
        public const string XmlSettingGuid = "GUID";
        public const string XmlSettingFindType = "FindType";
        public const string XmlSettingQueue = "Queue";
        public const string XmlSettingConvert = "Convert";
        public const string XmlSettingProperty = "Property";
        public const string XmlSettingPropertySet = "PropertySet";
    }
    #endregion
}
