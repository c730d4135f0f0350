// Stand-in for the outside library PMSBL: only the members that RenroTra calls,
// working on the tables of PMS.sql through Npgsql (connection string "PMS" of the config file).
using Npgsql;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;

namespace PMSBL.Entity
{
    public class User
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string RoleName { get; set; }
        public string UniqueID { get; set; }
        public bool IsActive { get; set; }
    }

    public class BidDetails
    {
        public int HsBidID { get; set; }
        public string OpportunityName { get; set; }
    }

    public class BidFollowUp
    {
        public int HsBidID { get; set; }
        public string FollowUp { get; set; }
    }
}

namespace PMSBL.Manager
{
    using PMSBL.Entity;

    internal static class Db
    {
        internal static NpgsqlConnection Open()
        {
            var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["PMS"].ConnectionString);
            connection.Open();
            return connection;
        }

        internal static int Execute(string sql, params object[] values)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }

        internal static NpgsqlCommand Command(NpgsqlConnection connection, string sql, object[] values)
        {
            var command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }
    }

    public static class EncryptDecryptManager
    {
        public static string Encrypt(string text, bool useHashing)
        {
            byte[] key = Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["SecurityKey"]);
            if (useHashing)
            {
                using (var md5 = MD5.Create())
                {
                    key = md5.ComputeHash(key);
                }
            }
            using (var des = TripleDES.Create())
            {
                des.Key = key;
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.PKCS7;
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            }
        }
    }

    public class UserManager
    {
        public bool SaveHsUser(User user)
        {
            return Db.Execute("INSERT INTO \"Users\" (\"FirstName\", \"LastName\", \"Email\", \"Password\", \"RoleName\", \"UniqueID\", \"IsActive\") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                user.FirstName, user.LastName, user.Email, user.Password, user.RoleName, user.UniqueID, user.IsActive) == 1;
        }
    }

    public class EmailManager
    {
        public void SendFAQMail(string to, string subject, string body, string from)
        {
            using (var client = new SmtpClient())
            using (var message = new MailMessage(from, to, subject, body))
            {
                // Mono's SmtpClient takes only the network settings of the config file: a pickup folder is applied here,
                // relative to the application, as SmtpClient itself takes only absolute ones.
                var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                if (smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                {
                    client.DeliveryMethod = smtp.DeliveryMethod;
                    client.PickupDirectoryLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, smtp.SpecifiedPickupDirectory.PickupDirectoryLocation);
                }
                client.Send(message);
            }
        }
    }

    public class PanelistManager
    {
        // The client columns that ComparePanelist can match on, and what they are in the stored panelists.
        private static readonly Dictionary<string, string> MatchColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "FirstName", "p.\"FirstName\"" }, { "LastName", "p.\"LastName\"" }, { "State", "p.\"State\"" },
            { "ZipCode", "p.\"ZipCode\"" }, { "Country", "p.\"Country\"" }, { "Specialty", "s.\"AnswerChoiceText\"" },
            { "SubSpecialty", "ss.\"AnswerChoiceText\"" }, { "NPINo", "p.\"NPINo\"" }, { "MENo", "p.\"MENo\"" },
            { "City", "p.\"City\"" }, { "MobileNo", "p.\"MobileNo\"" }, { "EmailId", "p.\"Email\"" }
        };

        public DataSet GetSpecialtyandSubSpecialty()
        {
            var ds = new DataSet();
            using (var connection = Db.Open())
            using (var adapter = new NpgsqlDataAdapter("SELECT \"ID\", \"AnswerChoiceText\" FROM \"Specialty\"; SELECT \"ID\", \"QuestionId\", \"AnswerChoiceText\" FROM \"SubSpecialty\"", connection))
            {
                adapter.Fill(ds);
            }
            return ds;
        }

        public bool SaveExternalPanelist(DataTable panelists)
        {
            using (var connection = Db.Open())
            using (var transaction = connection.BeginTransaction())
            {
                foreach (DataRow row in panelists.Rows)
                {
                    var values = new[] { "FirstName", "LastName", "Speciality", "SubSpecAnsID", "SubSpeQuestionID", "MobileNo", "MarketId", "Email" }.Select(c => row[c]).ToArray();
                    Db.Command(connection, "INSERT INTO \"Panelist\" (\"FirstName\", \"LastName\", \"Speciality\", \"SubSpecAnsID\", \"SubSpeQuestionID\", \"MobileNo\", \"MarketId\", \"Email\") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)", values).ExecuteNonQuery();
                }
                transaction.Commit();
            }
            return true;
        }

        public DataTable ComparePanelist(DataTable clients, DataTable matchColumns)
        {
            var columns = matchColumns.Rows.Cast<DataRow>().Select(r => (string)r["MatchText"]).ToList();
            string sql = "SELECT p.\"panelistid\", s.\"AnswerChoiceText\", ss.\"AnswerChoiceText\", p.\"Status\" FROM \"Panelist\" p"
                + " LEFT JOIN \"Specialty\" s ON s.\"ID\" = p.\"Speciality\" LEFT JOIN \"SubSpecialty\" ss ON ss.\"ID\" = p.\"SubSpecAnsID\" WHERE "
                + string.Join(" AND ", columns.Select((c, i) => MatchColumns[c] + " = @p" + i));
            DataTable result = clients.Clone();
            result.Columns.Add("panelistid", typeof(int));
            result.Columns.Add("usrSpeciality", typeof(string));
            result.Columns.Add("usrSubSpeciality", typeof(string));
            result.Columns.Add("status", typeof(string));
            using (var connection = Db.Open())
            {
                foreach (DataRow client in clients.Rows)
                {
                    using (var reader = Db.Command(connection, sql, columns.Select(c => client[c]).ToArray()).ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var values = client.ItemArray.ToList();
                            for (int i = 0; i < 4; i++)
                            {
                                values.Add(reader.GetValue(i));
                            }
                            result.Rows.Add(values.ToArray());
                        }
                    }
                }
            }
            return result;
        }
    }

    public class BidManager
    {
        public bool SaveHSRfpDetails(List<BidDetails> bids)
        {
            foreach (var bid in bids)
            {
                Db.Execute("INSERT INTO \"Bid\" (\"HsBidID\", \"OpportunityName\") VALUES (@p0, @p1) ON CONFLICT (\"HsBidID\") DO UPDATE SET \"OpportunityName\" = EXCLUDED.\"OpportunityName\"", bid.HsBidID, bid.OpportunityName);
            }
            return true;
        }

        public bool SaveHSbidfile(string bidId, string fileName)
        {
            return Db.Execute("UPDATE \"Bid\" SET \"ComparedFile\" = @p1 WHERE \"HsBidID\" = @p0", Convert.ToInt32(bidId), fileName) > 0;
        }

        public bool UpdateBidStatus(int hsBidId, int status)
        {
            return Db.Execute("UPDATE \"Bid\" SET \"BidStatus\" = @p1 WHERE \"HsBidID\" = @p0", hsBidId, status) > 0;
        }

        public bool bidfollowup(BidFollowUp followUp)
        {
            return Db.Execute("INSERT INTO \"BidFollowUp\" (\"HsBidID\", \"FollowUp\") SELECT @p0, @p1 WHERE EXISTS (SELECT 1 FROM \"Bid\" WHERE \"HsBidID\" = @p0)", followUp.HsBidID, followUp.FollowUp) > 0;
        }

        public bool RFPEmailSend(int bidId, string opportunityName)
        {
            if (Db.Execute("UPDATE \"Bid\" SET \"RFPMailSent\" = now() WHERE \"HsBidID\" = @p0", bidId) == 0)
            {
                return false;
            }
            string body = "Hi \n A new RFP (#" + bidId + ": " + opportunityName + ") has been received. \nThanks and Regards\nPanel Operations Team";
            new EmailManager().SendFAQMail("rfp@panel-ops.example", "New RFP: " + opportunityName, body, "Panel Operations <projects@panel-ops.example>");
            return true;
        }
    }
}
