// Stand-in for MicroStrategy's DSSCOMMasterLib (not to be had here): the enumerations that src/ and
// src/ServerSettings.xml name and nobody declares. Only those members; the numbers are the stand-in's own.
namespace DSSCOMMasterLib
{
    public enum EnumDSSAuthModes
    {
        DssAuthStandard,
        DssAuthLDAP,
        DssAuthIntegrated,
        DssAuthNTCredential
    }

    public enum EnumDSSConnectionMode
    {
        DssConnectionModeServerAccess
    }

    public enum EnumDSSDataSourceType
    {
        DssDataSourceTypeServer
    }

    public enum EnumDSSApplicationType
    {
        DssApplicationCustomApp
    }

    public enum EnumDSSDataSourceRefreshOption
    {
        DssDataSourceRefreshOptionNotRefresh
    }

    public enum EnumDSSObjectType
    {
        DssTypeServerDef,
        DssTypeProject,
        DssTypeDBRole
    }

    public enum EnumDSSComponentRole
    {
        DssRoleAnalyticalEngineServer,
        DssRoleClientServices,
        DssRoleObjectServer
    }

    public enum EnumDSSSecurityPolicy
    {
        DssSecurityPolicyLockoutEnabled
    }
}
