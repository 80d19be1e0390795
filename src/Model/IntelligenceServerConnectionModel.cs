/*
 * Wraps a connection to the Intelligence Server for data binding, taking its settings from a
 * registered data source. Each property setter stores the value, raises change notification, then
 * pushes the value to the wrapped connection, so the two stay in step. Update copies a new data
 * source's settings into both at once. Connect turns any failure into a message box and a false
 * return.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DSSCOMMasterLib;
using GalaSoft.MvvmLight;
using IxdaVo.ServerConnection;

namespace IxdaVo.Model
{
    public class IntelligenceServerConnectionModel : ObservableObject
    {

        private EnumDSSAuthModes _mAuthMode;

        private string _mPassword;

        private int _mPort;

        private string _mAddress;

        private string _mLogin;

        private readonly IServerConnection _mServerConnection;

        /// <summary>
        /// Copies the source's connection settings and builds the underlying connection from them;
        /// no session is opened until Connect.
        /// </summary>
        public IntelligenceServerConnectionModel(ref IDSSDataSource lDataSource)
        {
            _mAuthMode = lDataSource.AuthMode;
            _mPort = lDataSource.port;
            _mAddress = lDataSource.Location;
            _mLogin = lDataSource.login;
            _mPassword = lDataSource.Passwd;
            _mServerConnection = new IntelligenceServerConnection(_mAuthMode, _mAddress, _mPort, _mLogin, _mPassword);
        }

        /// <summary>
        /// Assigns the backing fields directly rather than through the properties, so no change
        /// notifications are raised for the new values.
        /// </summary>
        public void Update(ref IDSSDataSource lNewDataSource)
        {
            _mAuthMode = lNewDataSource.AuthMode;
            _mPort = lNewDataSource.port;
            _mAddress = lNewDataSource.Location;
            _mLogin = lNewDataSource.login;
            _mPassword = lNewDataSource.Passwd;
            _mServerConnection.Update(_mAuthMode, _mAddress, _mPort, _mLogin, _mPassword);
        }



        public EnumDSSAuthModes AuthMode
        {
            get => _mAuthMode;
            set
            {
                // Set raises PropertyChanged only when the value differs, but the connection is
                // updated either way; the other setters follow the same pattern.
                Set(() => AuthMode, ref _mAuthMode, value);
                _mServerConnection.AuthMode = _mAuthMode;
            }
        }

        public List<string> GetAvailAuthModes => _mServerConnection.GetAvailAuthModes();

        public string Password
        {
            get => _mPassword;
            set
            {
                Set(() => Password, ref _mPassword, value);
                _mServerConnection.Password = _mPassword;
            }
        }

        public int Port
        {
            get => _mPort;
            set
            {
                Set(() => Port, ref _mPort, value);
                _mServerConnection.Port = _mPort;
            }
        }

        public string ServerAddress
        {
            get => _mAddress;
            set
            {
                Set(() => ServerAddress, ref _mAddress, value);
                _mServerConnection.ServerAddress = _mAddress;
            }
        }

        public string ServerLogin
        {
            get => _mLogin;
            set
            {
                Set(() => ServerLogin, ref _mLogin, value);
                _mServerConnection.ServerLogin = _mLogin;
            }
        }

        /// <summary>
        /// Returns true once the connection call completes; on failure only the exception message
        /// is shown and false is returned.
        /// </summary>
        public bool Connect()
        {
            try
            {
                _mServerConnection.Connect();
            }
            catch (Exception e)
            {
                MessageBox.Show("Error connecting to the Intelligence Server: " + e.Message);
                return false;
            }
            return true;
        }
    }
}
