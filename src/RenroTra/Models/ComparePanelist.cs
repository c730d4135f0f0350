/*
 * Plain data holder for one panelist's name, location, specialty, identifier numbers, mobile
 * number and email, all as strings with public getters and setters.
 */
using System.Web;

namespace RenroTra
{
    public class ComparePanelist
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// State, City and ZipCode are plain strings, so no format is enforced here.
        /// </summary>
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public string Specialty { get; set; }
        public string SubSpecialty { get; set; }
        public string NPINo { get; set; }
        public string MENo { get; set; }
        public string City { get; set; }
        public string MobileNo { get; set; }
        public string EmailId { get; set; }

    }
}
