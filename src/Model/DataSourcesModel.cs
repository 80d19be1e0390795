/*
 * Keeps a bindable list of the server data sources registered on this machine, filtered to
 * server-type sources in server-access mode. The constructor creates the enumerator once. Each
 * RefreshFromRegistry call reloads it from the registry and rebuilds the same collection in place,
 * so bound views see the change through the collection's own notifications.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using DSSCOMMasterLib;
using GalaSoft.MvvmLight;

namespace IxdaVo.Model
{
    public class DataSourcesModel : ObservableObject
    {
        private readonly IDSSDataSourceEnumerator _mDataSourceEnumerator;
        private readonly ObservableCollection<IDSSDataSource> _mAvailDataSources;

        public DataSourcesModel()
        {
            _mAvailDataSources = new ObservableCollection<IDSSDataSource>();
            try
            {
                _mDataSourceEnumerator = new DSSDataSourceEnumerator();
            }
            catch (Exception e)
            {
                MessageBox.Show("Error initializing DataSourceEnumerator: " + e);
            }
        }

        /// <summary>
        /// Returns false with an emptied list if loading fails. This includes the case where the
        /// enumerator could not be created in the constructor, since the call then fails inside
        /// this try.
        /// </summary>
        public bool RefreshFromRegistry()
        {
            try
            {
                _mDataSourceEnumerator.LoadFromRegistry();
            }
            catch (Exception e)
            {
                MessageBox.Show("Error" + e);
                _mAvailDataSources.Clear();
                return false;
            }
            _mAvailDataSources.Clear();
            foreach (IDSSDataSource item in _mDataSourceEnumerator)
            {
                if (item.Type == EnumDSSDataSourceType.DssDataSourceTypeServer &&
                    item.Mode == EnumDSSConnectionMode.DssConnectionModeServerAccess)
                {
                    _mAvailDataSources.Add(item);
                }
            }
            return true;
        }

        public ObservableCollection<IDSSDataSource> GetDataSources => _mAvailDataSources;
    }
}
