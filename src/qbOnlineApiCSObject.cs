using System;

namespace qbOnlineApiNamespace
{
    //--------------------------------------------------------------------------
    public class qbOnlineApiCSObject
    {
        /// <summary>Make a text safe for one field of an exported line</summary>
        /// <param name="v_str">string</param>
        /// <param name="v_default">returned when v_str is null</param>
        /// <returns>string</returns>
        public static string MakeSafeString(string v_str, string v_default)
        {
            if (v_str == null) {
                return v_default;
            }
            // Each control character (tab, carriage return, line feed, ...) becomes a space, and
            // the ends are trimmed.
            char[] r_chars = v_str.ToCharArray();
            for (int i = 0; i < r_chars.Length; i++) {
                if (Char.IsControl(r_chars[i])) {
                    r_chars[i] = ' ';
                }
            }
            return new string(r_chars).Trim();
        }

        /// <summary>get the parent's full name of an account</summary>
        /// <param name="v_fullName">FullyQualifiedName, eg. Assets:Bank:Checking</param>
        /// <param name="v_isSubAccount">bool</param>
        /// <returns>string</returns>
        public static string GetParentName(string v_fullName, bool v_isSubAccount)
        {
            string r_name = string.Empty;
            // A top-level account, a null name or a name with no ':' has no parent.
            // For example, "Assets:Bank:Checking" gives "Assets:Bank".
            if (v_isSubAccount && v_fullName != null) {
                int pos = v_fullName.LastIndexOf(':');
                if (pos >= 0) {
                    r_name = v_fullName.Substring(0, pos);
                }
            }
            return r_name;
        }
    }
}
