// Stand-in for the outside library PMSLIB: only the members that RenroTra calls.
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;

namespace PMSLIB
{
    public static class ExceptionLogger
    {
        public static void Log(Exception ex)
        {
            Trace.TraceError(ex.ToString());
        }
    }

    public static class SafeExtensions
    {
        public static string ToStringSafe(this JToken token)
        {
            return token == null ? "" : token.ToString();
        }

        public static int ToIntSafe(this object value)
        {
            return value == null || value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }
    }
}
