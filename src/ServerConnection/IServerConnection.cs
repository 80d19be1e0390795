/*
 * Defines the contract the UI uses for a server connection. The properties hold the address, port,
 * login, password and authentication mode. The methods connect, close the session and hand back
 * COM objects from DSSCOMMasterLib for the server definition, projects, object source and
 * components.
 */
using DSSCOMMasterLib;
using System.Collections.Generic;

namespace IxdaVo.ServerConnection
{
    #region IServerConnection Interface<Record Set>
    /// <summary>
    /// Public IFC Interface Class for UI access to the Server Connection Classes.
    /// </summary>
    public interface IServerConnection
    {
        #region Server Properties
        string ServerAddress
        {
            get;
            set;
        }

        string ServerLogin
        {
            get;
            set;
        }

        string Password
        {
            get;
            set;
        }

        int Port
        {
            get;
            set;
        }

        EnumDSSAuthModes AuthMode
        {
            get;
            set;
        }
        #endregion

        #region Intelligence Server Activities
        /// <summary>
        /// Update sets the authentication mode, server name, port, login and password in one call
        /// instead of through the separate properties.
        /// </summary>
        void Update(EnumDSSAuthModes aMode, string sName, int sPort, string sLogin, string sPwd);
        List<string> GetAvailAuthModes();
        void Connect();
        IDSSServerDef3 GetServerDef();
        /// <summary>
        /// Projects come back as one string instead of a list of entries.
        /// </summary>
        string GetProjects();
        void CloseSession();
        /// <summary>
        /// The project definition is looked up by its GUID, passed as a string.
        /// </summary>
        IDSSProject5 GetProjectDef(string pGUID);
        IDSSSource GetObjectSource();
        IDSSComponent GetComponent(EnumDSSComponentRole component);
        #endregion
    }
    #endregion
}
