/*
 * WPF value converter between authentication-mode enum values and the labels shown in the
 * interface. Because it derives from BaseValueConverter, it can be used inline in XAML.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DSSCOMMasterLib;

namespace IxdaVo.Util
{
    internal class AuthModesConverter : BaseValueConverter, IValueConverter
    {
        /// <summary>
        /// Maps the four known modes to labels, with DssAuthIntegrated shown as Kerberos. Any other
        /// mode is shown as Standard.
        /// </summary>
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            switch ((EnumDSSAuthModes)value)
            {
                case EnumDSSAuthModes.DssAuthStandard:
                    return "Standard";
                case EnumDSSAuthModes.DssAuthLDAP:
                    return "LDAP";
                case EnumDSSAuthModes.DssAuthIntegrated:
                    return "Kerberos";
                case EnumDSSAuthModes.DssAuthNTCredential:
                    return "Windows";
                default:
                    return "Standard";
            }
        }

        /// <summary>
        /// Inverse of Convert, matched without regard to case through ToLower. The value must be a
        /// non-null string, and an unknown label falls back to standard authentication. Example:
        /// 'KERBEROS' returns DssAuthIntegrated.
        /// </summary>
        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            switch (((string)value).ToLower())
            {
                case "standard":
                    return EnumDSSAuthModes.DssAuthStandard;
                case "ldap":
                    return EnumDSSAuthModes.DssAuthLDAP;
                case "kerberos":
                    return EnumDSSAuthModes.DssAuthIntegrated;
                case "windows":
                    return EnumDSSAuthModes.DssAuthNTCredential;
                default:
                    return EnumDSSAuthModes.DssAuthStandard;
            }
        }
    }

}
