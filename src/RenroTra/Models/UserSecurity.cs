/*
 * Checks credentials against the ExternalUsers set, using a database context that is opened and
 * disposed within each call.
 */
using System;
using System.Linq;
using System.Web;

namespace RenroTra.Models
{
    public class UserSecurity
    {
        public static bool Login(string username, string password)
        {
            using (Alranex_stageEntities entities = new Alranex_stageEntities())
            {
                // Compares username with FirstName using OrdinalIgnoreCase and password with ==,
                // returning true if any row satisfies both.
                return entities.ExternalUsers.Any(user =>
                    user.FirstName.Equals(username, StringComparison.OrdinalIgnoreCase)
                && user.Password == password);
            }
        }
    }
}
