using System;
using System.Collections.Generic;
using DSSCOMMasterLib;

namespace IxdaVo.Settings
{
    /// <summary>
    /// Base for all settings. Only derived classes can set Value and the lookup fields, while Name
    /// stays publicly writable.
    /// </summary>
    public abstract class Setting
    {
        #region Properties

        /// <summary> Name of the setting</summary>
        public String Name { get; set; }

        /// <summary> Current value of the setting </summary>
        public String Value { get; protected set; }

        /// <summary> The name of the setting enumeration as it appears in the COMObject</summary>     
        public String EnumerationName { get; protected set; }

        /// <summary> The name of the property set that holds the property </summary>     
        public String PropertySet { get; protected set; }

        // (internal) Property Name for checking other items 
        public String PropertyName { get; protected set; }

        // Used to store the GUID of the object to search for
        public string GUID { get; protected set; }

        // Used to declare the Request Threads Initial Setting, to allow queue specific requests (Report) 
        public Int32 Queue { get; protected set; }

        public EnumDSSComponentRole ComponentSubtype { get; protected set; }

        public ComponentSettingTypeEnum ComponentType { get; protected set; }
        public SettingType MType { get; protected set; }

        public ComponentInterfaceEnum ComponentInterface { get; protected set; }

        public FindTypeEnum FindType { get; protected set; }
        #endregion

        /// <summary> Default constructor</summary>
        protected Setting()
        {
            // Each setting targets the analytical engine server role unless SetComponentSubtype
            // changes it. The other selectors start at None, Queue at 0 and GUID at null.
            ComponentSubtype = EnumDSSComponentRole.DssRoleAnalyticalEngineServer;
            ComponentType = ComponentSettingTypeEnum.None;
            ComponentInterface = ComponentInterfaceEnum.None;

            FindType = FindTypeEnum.None;
        }

        #region Methods

        /// <summary>
        /// Stored as given, with no format check, so null or an empty string is kept.
        /// </summary>
        public void SetGUIDForSearch(string lGuid)
        {
            GUID = lGuid;
        }

        public void setQueue(Int32 q)
        {
            Queue = q;
        }

        public void SetFindType(FindTypeEnum lFT)
        {
            FindType = lFT;
        }

        public void SetComponentInterface(ComponentInterfaceEnum tmp)
        {
            ComponentInterface = tmp;
        }

        public void SetComponentType(ComponentSettingTypeEnum tmp)
        {
            ComponentType = tmp;
        }

        public void SetComponentSubtype(EnumDSSComponentRole tmp)
        {
            ComponentSubtype = tmp;
        }

        /// <summary>
        /// Each derived class fills the caller's variable through ref. T has no constraint.
        /// </summary>
        public abstract void ReadSetting<T>(ref T reference);

        #endregion
    }
}
