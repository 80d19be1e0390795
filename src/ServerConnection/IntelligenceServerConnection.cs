/*
 * Holds connection settings for one Intelligence Server and opens, reuses and closes a single COM
 * session built from them. Connect closes any earlier session, builds a server-access data source
 * from the current settings and creates a new session. The getters then reach the server
 * definition, components, object source and projects through that session. The server definition
 * is cached until CloseSession clears it along with the session, and a finalizer closes a session
 * left open.
 */
using System;
using System.Collections.Generic;
using DSSCOMMasterLib;
using IxdaVo.Util;

namespace IxdaVo.ServerConnection
{
    class IntelligenceServerConnection : IServerConnection
    {
        private IDSSDataSource _mServerDataSource;
        private IDSSSession _mSession;
        private string _sessionId;
        private List<string> _mAvailAuthModes;
        private IDSSServerDef3 _mServerDef;

        public IntelligenceServerConnection()
        {
            AuthMode = EnumDSSAuthModes.DssAuthStandard;
            Port = 34952;
            ServerAddress = "localhost";
            ServerLogin = "Administrator";
            Password = "";
            _sessionId = "";
            SetAvailAuthModes();
        }

        // In case we do pass through auth or other requiring connection, make sure to properly close
        ~IntelligenceServerConnection()
        {
            if (_mSession != null)
            {
                _mSession.Close();
            }
        }

        public IntelligenceServerConnection(EnumDSSAuthModes aMode, string sName, int sPort, string sLogin, string sPwd)
        {
            AuthMode = aMode;
            ServerAddress = sName;
            Port = sPort;
            ServerLogin = sLogin;
            Password = sPwd;
            _sessionId = "";
            SetAvailAuthModes();
        }

        /// <summary>
        /// Changes only the stored settings; an open session keeps its old settings until Connect
        /// is called again.
        /// </summary>
        public void Update(EnumDSSAuthModes aMode, string sName, int sPort, string sLogin, string sPwd)
        {
            AuthMode = aMode;
            ServerAddress = sName;
            Port = sPort;
            ServerLogin = sLogin;
            Password = sPwd;
        }

        /// <summary>
        /// The list is built once per instance and GetAvailAuthModes returns that same list, so a
        /// caller that modifies it changes it for later callers.
        /// </summary>
        private void SetAvailAuthModes()
        {
            _mAvailAuthModes = new List<string> { "Standard", "LDAP", "Kerberos", "Windows" };
        }

        public List<string> GetAvailAuthModes()
        {
            return _mAvailAuthModes;
        }

        public EnumDSSAuthModes AuthMode { get; set; }

        public string Password { get; set; }

        public int Port { get; set; }

        public string ServerAddress { get; set; }

        public string ServerLogin { get; set; }

        public void Connect()
        {
            try
            {
                // Closing first keeps at most one session per instance and drops the cached server
                // definition from the previous session.
                CloseSession();
                _mServerDataSource = new DSSDataSource
                {
                    Location = ServerAddress,
                    port = Port,
                    AuthMode = AuthMode,
                    Mode = EnumDSSConnectionMode.DssConnectionModeServerAccess,
                    Type = EnumDSSDataSourceType.DssDataSourceTypeServer,
                    ApplicationType = EnumDSSApplicationType.DssApplicationCustomApp,
                    login = ServerLogin,
                    Passwd = Password
                };
                // Init runs before CreateSession. The data source is kept in a field because
                // GetProjects enumerates it later.
                _mServerDataSource.Init();
                _mSession = _mServerDataSource.CreateSession();

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Looks up the server's own ID through the session's admin component, then fetches that
        /// object as a server definition and caches it. Connect must have opened a session first.
        /// </summary>
        public IDSSServerDef3 GetServerDef()
        {
            if (_mServerDef == null)
            {
                string serverId = _mSession.ServerAdmin.ServerID;

                _mServerDef = (IDSSServerDef3)_mSession.ObjectSource.FindObject(serverId, EnumDSSObjectType.DssTypeServerDef, EnumDSSSourceFlags.DssSourceDefault, null, 0, 0);
            }
            return _mServerDef;
        }

        public IDSSSession GetSession()
        {
            if (_mSession == null)
            {
                throw new Exception("No session is currently established");
            }
            return _mSession;
        }

        /// <summary>
        /// Returns null rather than throwing when no session is open, unlike GetSession.
        /// </summary>
        public IDSSComponent GetComponent(EnumDSSComponentRole component)
        {
            return _mSession?[component];

        }

        public IDSSSource GetObjectSource()
        {
            return _mSession?.ObjectSource;
        }

        /// <summary>
        /// On lookup failure the error is recorded in SettingErrors and null is returned, so
        /// callers must check the result.
        /// </summary>
        public IDSSProject5 GetProjectDef(string pGUID)
        {
            IDSSProject5 mProject = null;
            try
            {
                mProject = (IDSSProject5)_mSession.ObjectSource.FindObject(pGUID, EnumDSSObjectType.DssTypeProject, EnumDSSSourceFlags.DssSourceDefault, null, 0, 0);
                
            }
            catch (Exception e)
            {
                IxdaVo.Util.SettingErrors.AddError("Fail to find Project with ID " + pGUID + " Error: " + e.Message);
            }
            return mProject;

        }

        /// <summary>
        /// Enumerates the projects of the data source kept by Connect without refreshing it. Each
        /// lowercased name is followed by the delimiter, and the last delimiter is cut off:
        /// projects A and B give "a", delimiter, "b". With no projects the result is empty.
        /// </summary>
        public string GetProjects()
        {
            var projSt = "";
            var dss = _mServerDataSource[EnumDSSDataSourceRefreshOption.DssDataSourceRefreshOptionNotRefresh];

            foreach (IDSSDataSource item in dss)
            {
                projSt += item.ProjectName.ToLower() + Globals.DefaultProjectDelimeter;
            }
            if (projSt.Length > 0)
                projSt = projSt.Substring(0, projSt.Length - Globals.DefaultProjectDelimeter.Length);

            return projSt;
        }

        public void CloseSession()
        {
            if (_mSession != null)
            {
                _mSession.Close();
                _mSession = null;
                _mServerDef = null;
            }
        }
    }
}
