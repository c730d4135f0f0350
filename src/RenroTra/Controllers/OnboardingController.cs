/*
 * Declares three plain data holders with public fields and no behavior: a detailed panelist
 * record, a shorter external panelist record, and a base entity pairing a CPI string with a
 * boolean status.
 */
using System;
using PMSBL;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Data.Odbc;
using System.Web.Http;
using System.Web;
using PMSLIB;
using Newtonsoft.Json;

namespace RenroTra.Controllers
{
    #region
    /// <summary>
    /// Every field starts as null, and nothing here checks or formats the values.
    /// </summary>
    public class ComparePanelist
    {
        public string FirstName;
        public string LastName;

        public string State;
        public string ZipCode;
        public string Country;
        public string Specialty;
        public string SubSpecialty;
        public string NPINo;
        public string MENo;
        public string City;
        public string MobileNo;
        public string EmailId;
    }

    public class ExternalPanelist
    {
        /// <summary>
        /// Holds a single name string rather than separate first and last names.
        /// </summary>
        public string Name;
        public string Specialty;
        public string SubSpecialty;
        public string MobileNo;
        public string EmailId;
    }
    public class WSBaseEntity
    {
        public String CPI;
        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        public Boolean Status;
    }
    #endregion
}
