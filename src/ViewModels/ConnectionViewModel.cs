/*
 * View model behind the connection screen. It keeps the selected data source, mirrors it into a
 * connection model, and exposes commands that connect to the server and reload the list of data
 * sources.
 */
using System.Windows.Input;
using DSSCOMMasterLib;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using IxdaVo.Model;

namespace IxdaVo.ViewModels
{
    public class ConnectionViewModel : ViewModelBase
    {
        private readonly IntelligenceServerConnectionModel _mIServerConnection;
        private readonly DataSourcesModel _mDataSourcesModel;
        private IDSSDataSource _selectedDataSource;
        private const string ServerConnection = "MiServerConnection";
        public ICommand ConnectIServerCommand { get; private set; }
        public ICommand RefreshSourcesCommand { get; private set; }
        
        
        /// <summary>
        /// Starts with a local data source on port 34952 using standard authentication, so the
        /// connection model is never built without a source.
        /// </summary>
        public ConnectionViewModel()
        {
            var lDataSource = new DSSDataSource {Location = "localhost",AuthMode = EnumDSSAuthModes.DssAuthStandard, login = "Administrator", Passwd = "", port = 34952};
            _selectedDataSource = lDataSource;
            _mIServerConnection = new IntelligenceServerConnectionModel(ref _selectedDataSource);
            this._mDataSourcesModel = new DataSourcesModel();

            ConnectIServerCommand = new RelayCommand(ConnectIServerMethod);
            RefreshSourcesCommand = new RelayCommand(RefreshSourcesMethod);
        }

        public IDSSDataSource SelectedDataSource
        {
            get
            {
                return _selectedDataSource;
            }
            set
            {
                // Pushes the new source into the connection model before raising the change, so
                // bindings on MiServerConnection see the updated source. The ServerConnection
                // constant must match that property's name.
                _selectedDataSource = value;
                _mIServerConnection.Update(ref _selectedDataSource);
                RaisePropertyChanged(ServerConnection);
            }
        }
        public DataSourcesModel MDataSourceModel
        {
            get
            {
                return _mDataSourcesModel;
            }
        }
        public IntelligenceServerConnectionModel MiServerConnection
        {
            get
            {
                return _mIServerConnection;
            }
        }


        public void ConnectIServerMethod()
        {
            this._mIServerConnection.Connect();
        }

        /// <summary>
        /// Raises a change on GetDataSources after the refresh, so lists bound to it read the new
        /// data.
        /// </summary>
        public void RefreshSourcesMethod()
        {
            this._mDataSourcesModel.RefreshFromRegistry();
            this.RaisePropertyChanged(() => MDataSourceModel.GetDataSources);
        }
    }
}
