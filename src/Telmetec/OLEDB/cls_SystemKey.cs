using System;

namespace Telmetec.OLEDB
{
    /// <summary>
    /// Keys for records, such as a medicine's sID.
    /// </summary>
    public class cls_SystemKey
    {
        /// <summary>
        /// A new key, never the same twice: 32 upper-case hex digits.
        /// </summary>
        public static string NewKey()
        {
            return Guid.NewGuid().ToString("N").ToUpper();
        }
    }
}
