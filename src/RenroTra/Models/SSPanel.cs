/*
 * Pairs a panelist's numeric id with a separate string unique id.
 */
using System.Web;

namespace RenroTra.Models
{
    public class SSPanel
    {
        public int PanelistId { get; set; }

        public string UniqueId { get; set; }
    }
}
