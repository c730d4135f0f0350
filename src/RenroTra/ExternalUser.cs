/*
 * Entity loaded and tracked through the context's ExternalUsers set; apart from the strings, only
 * Createddate can hold a database NULL.
 */
namespace RenroTra
{
    using System;
    
    public partial class ExternalUser
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Password { get; set; }
        public Nullable<System.DateTime> Createddate { get; set; }
        public bool IsActive { get; set; }
    }
}
