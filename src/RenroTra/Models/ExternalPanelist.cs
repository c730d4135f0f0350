/*
 * Carries an external panelist's single Name plus specialty and contact strings, with no checks on
 * any value.
 */
using System.Web;

namespace RenroTra
{
    public class ExternalPanelist
    {
        public string Name { get; set; }

        public string Specialty { get; set; }

        public string SubSpecialty { get; set; }

        public string MobileNo { get; set; }
       
        public string EmailId { get; set; }




    }
}
