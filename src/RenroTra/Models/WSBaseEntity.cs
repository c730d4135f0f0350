/*
 * Holds a CPI string value and a boolean Status flag.
 */
using System.Web;

namespace RenroTra.Models
{
    public class WSBaseEntity
    {
        public string CPI { get; set; }

        public bool Status { get; set; }
    }
}
