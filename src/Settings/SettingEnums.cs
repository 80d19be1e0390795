/*
 * Enumerations that describe how a setting is read and shown. They name the source a setting comes
 * from, how its value is shaped, a unit conversion and the arithmetic operations that can be
 * applied to it. Several include None for when no choice applies.
 */
namespace IxdaVo.Settings
{
    #region Enum Types
    public enum ConvertBaseEnum
    {
        Byte,
        KiloByte,
        None
    }

    public enum SettingType
    {
        Server,
        Project,
        ServerComponent,
        ServerObjectSourceCommand,
        ServerObjectSourceFind,
        ProjectVLDB
    }

    public enum SettingSubtype
    {
        Generic,
        Flag,
        MultiFlag,
        Combo,
        Xml,
        Custom
    }

    public enum ComponentSettingTypeEnum
    {
        Security,
        ChangeJournaling,
        None
    }

    public enum FindTypeEnum
    {
        DssDbRole3,
        None
    }

    public enum CustomSettingEnum
    {
        Network
    }

    public enum ComponentInterfaceEnum
    {
        ClientServices6,
        Dssource6,
        None
    }

    /// <summary>
    /// Operation is internal, unlike the other enums, so it is visible only inside this assembly.
    /// </summary>
    internal enum Operation
    {
        Add,
        Divide,
        Subtract,
        Multiply
    }
    #endregion
}
