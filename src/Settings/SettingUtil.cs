using DSSCOMMasterLib;

namespace IxdaVo.Settings
{
    class SettingUtil
    {
        /// <summary>
        /// Take a reference to DSSCOMMasterLib and a setting. Will determine the Component Interface of the setting and cast
        /// correctly before reading value.
        /// </summary>
        /// <param name="mSetting">Setting</param>
        /// <param name="mComponent">Reference to DSSCOMMasterLib component interface</param>
        public static void GetInterfaceAndRead(ref Setting mSetting, ref IDSSComponent mComponent)
        {

            // The cast throws InvalidCastException when the component does not implement the
            // interface named by ComponentInterface.
            switch (mSetting.ComponentInterface)
            {

                case ComponentInterfaceEnum.ClientServices6:
                    IDSSClientServices6 cServices6 = (IDSSClientServices6)mComponent;
                    mSetting.ReadSetting(ref cServices6);
                    break;

                case ComponentInterfaceEnum.Dssource6:
                    IDSSSource6 dSource6 = (IDSSSource6)mComponent;
                    mSetting.ReadSetting(ref dSource6);
                    break;
                // Any other interface value throws rather than leaving the setting silently
                // unread.
                default:
                    throw new System.NotImplementedException("GetInterfaceAndRead not implemented for " + mSetting.ComponentInterface);
                    
            }
        }
        
    }
}
