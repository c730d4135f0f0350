/*
 * Drives the user, panelist and bid routes end to end through Api, then checks the effect directly
 * in the PMS tables or in the mail files. Each test makes its data unique with Api.Tag or a random
 * bid ID, so tests depend neither on each other nor on an empty database. SavePanelist and SyncBid
 * create the panelist and bid rows that later requests act on. They return the key used to find
 * those rows again.
 */
using Newtonsoft.Json.Linq;
using PMSBL.Manager;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using Xunit;

namespace RenroTra.Tests
{
    public class PanelistAndBidTests
    {
        [Fact]
        public void AddHsUserToSS_stores_the_user_with_its_password_encrypted()
        {
            string unique = Api.Tag();
            var response = Api.Post("AddHsUserToSS", "{\"FName\":\"Asha\",\"LName\":\"Rao\",\"Email\":\"asha@mail.example\",\"Password\":\"pw1\",\"RoleId\":\"Admin\",\"UniqueID\":\"" + unique + "\"}");
            Assert.Equal("true", response.Content.ReadAsStringAsync().Result);
            // EncryptDecryptManager.Encrypt uses TripleDES in ECB mode with the configured key, so
            // the same password always gives the same text and the stored value can be compared
            // directly. PostgreSQL prints the true IsActive as t.
            Assert.Equal("Asha|Rao|asha@mail.example|Admin|t|" + EncryptDecryptManager.Encrypt("pw1", true),
                Api.Scalar("SELECT concat_ws('|', \"FirstName\", \"LastName\", \"Email\", \"RoleName\", \"IsActive\", \"Password\") FROM \"Users\" WHERE \"UniqueID\" = @p0", unique));
        }

        // Saves one US panelist of a new specialty and sub-specialty, whose mobile number is the tag.
        private static string SavePanelist(out int specialty, out int subSpecialty)
        {
            string tag = Api.Tag();
            specialty = (int)Api.Scalar("INSERT INTO \"Specialty\" (\"AnswerChoiceText\") VALUES (@p0) RETURNING \"ID\"", "Cardiology " + tag);
            // QuestionId 7 is what the saved panelist is expected to carry as SubSpeQuestionID.
            subSpecialty = (int)Api.Scalar("INSERT INTO \"SubSpecialty\" (\"QuestionId\", \"AnswerChoiceText\") VALUES (7, @p0) RETURNING \"ID\"", "Pediatric " + tag);
            // The request sends the markets canada, uk and usa as separate arrays. Ann Lee, sent
            // under usa, is expected to be split into first and last name and stored with MarketId
            // 52.
            var response = Api.Post("ExternalPanelistSave", "{\"canada\":[],\"uk\":[],\"usa\":[{\"Name\":\"Ann Lee\",\"Specialty\":\"Cardiology " + tag
                + "\",\"SubSpecialty\":\"Pediatric " + tag + "\",\"MobileNo\":\"" + tag + "\",\"EmailId\":\"ann@mail.example\"}]}");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return tag;
        }

        [Fact]
        public void ExternalPanelistSave_stores_the_panelists_with_their_specialty_ids()
        {
            int specialty, subSpecialty;
            string tag = SavePanelist(out specialty, out subSpecialty);
            Assert.Equal("Ann|Lee|" + specialty + "|" + subSpecialty + "|7|52|ann@mail.example",
                Api.Scalar("SELECT concat_ws('|', \"FirstName\", \"LastName\", \"Speciality\", \"SubSpecAnsID\", \"SubSpeQuestionID\", \"MarketId\", \"Email\") FROM \"Panelist\" WHERE \"MobileNo\" = @p0", tag));
        }

        [Fact]
        public void ExternalPanelistSave_keeps_each_row_when_a_name_is_missing_or_a_specialty_has_an_apostrophe()
        {
            string tag = Api.Tag();
            // The apostrophes check that specialty names holding a quote are still found and
            // matched to their IDs.
            int specialty = (int)Api.Scalar("INSERT INTO \"Specialty\" (\"AnswerChoiceText\") VALUES (@p0) RETURNING \"ID\"", "Children's " + tag);
            int subSpecialty = (int)Api.Scalar("INSERT INTO \"SubSpecialty\" (\"QuestionId\", \"AnswerChoiceText\") VALUES (7, @p0) RETURNING \"ID\"", "Women's " + tag);
            var response = Api.Post("ExternalPanelistSave", "{\"canada\":[],\"uk\":[{\"Name\":\"Ann Lee\",\"Specialty\":\"Children's " + tag + "\",\"SubSpecialty\":\"Women's " + tag
                + "\",\"MobileNo\":\"a" + tag + "\"}],\"usa\":[{\"MobileNo\":\"b" + tag + "\"},{\"Name\":\"Bo Kim\",\"MobileNo\":\"c" + tag + "\"}]}");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // concat_ws drops NULL arguments, so the empty strings and zeros in the expected text
            // show which columns must be stored as empty or 0 rather than NULL.
            Func<string, object> row = mobile => Api.Scalar("SELECT concat_ws('|', \"FirstName\", \"LastName\", \"Speciality\", \"SubSpecAnsID\", \"MarketId\") FROM \"Panelist\" WHERE \"MobileNo\" = @p0", mobile + tag);
            Assert.Equal("Ann|Lee|" + specialty + "|" + subSpecialty + "|35", row("a"));
            // The row with only a mobile number traces to FirstName "", LastName "", Speciality 0,
            // SubSpecAnsID 0 and MarketId 52, which join as ||0|0|52.
            Assert.Equal("||0|0|52", row("b"));
            Assert.Equal("Bo|Kim|0|0|52", row("c"));
        }

        [Fact]
        public void ComparePanelist_returns_the_matched_and_unmatched_rows_and_writes_the_file()
        {
            int specialty, subSpecialty;
            string tag = SavePanelist(out specialty, out subSpecialty);
            // Matching is on FirstName and MobileNo. Ann with the saved tag matches the panelist,
            // while Bo with x plus the tag matches none.
            var response = JObject.Parse(Api.Post("ComparePanelist", "{\"MatchColumn\":[\"FirstName\",\"MobileNo\"],\"ComparePanelist\":["
                + "{\"FirstName\":\"Ann\",\"LastName\":\"Lee\",\"MobileNo\":\"" + tag + "\"},{\"FirstName\":\"Bo\",\"LastName\":\"Kim\",\"MobileNo\":\"x" + tag + "\"}]}").Content.ReadAsStringAsync().Result);
            var rows = (JArray)response["ComparePanelist"];
            Assert.Equal(2, rows.Count);
            // The matched client comes first and carries the panelist's ID, the texts of its
            // specialty and sub-specialty, and its status. The unmatched client keeps its own
            // columns and has a null panelistid.
            Assert.Equal(Api.Scalar("SELECT \"panelistid\" FROM \"Panelist\" WHERE \"MobileNo\" = @p0", tag), (int)rows[0]["panelistid"]);
            Assert.Equal("Cardiology " + tag + "|Pediatric " + tag + "|Active", rows[0]["usrSpeciality"] + "|" + rows[0]["usrSubSpeciality"] + "|" + rows[0]["status"]);
            Assert.Equal("Kim", (string)rows[1]["LastName"]);
            Assert.Equal(JTokenType.Null, rows[1]["panelistid"].Type);
            // FileName is appended directly to BIDFilepath, so that setting must end with a path
            // separator.
            string file = File.ReadAllText(ConfigurationManager.AppSettings["BIDFilepath"] + response["FileName"]);
            Assert.Contains("Ann", file);
            Assert.Contains("Kim", file);
        }

        private static int SyncBid(string opportunityName)
        {
            // Random.Next excludes its upper bound, so IDs run from 1 to 2147483646. A clash with
            // an earlier run is unlikely but would hit an existing bid row.
            int bidId = new Random().Next(1, int.MaxValue);
            var response = Api.Post("SyncRFPdata", "[{\"HsBidID\":" + bidId + ",\"OpportunityName\":\"" + opportunityName + "\"}]");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return bidId;
        }

        [Fact]
        public void SyncRFPdata_stores_the_bids()
        {
            int bidId = SyncBid("Oncology study");
            Assert.Equal("Oncology study", Api.Scalar("SELECT \"OpportunityName\" FROM \"Bid\" WHERE \"HsBidID\" = @p0", bidId));
        }

        [Fact]
        public void SaveComparedFile_records_the_file_of_the_bid()
        {
            int bidId = SyncBid("Study");
            Assert.Equal(HttpStatusCode.OK, Api.Post("SaveComparedFile", "{\"BIDID\":\"" + bidId + "\",\"FileName\":\"BID_42.xls\"}").StatusCode);
            Assert.Equal("BID_42.xls", Api.Scalar("SELECT \"ComparedFile\" FROM \"Bid\" WHERE \"HsBidID\" = @p0", bidId));
        }

        [Fact]
        public void RFPEmailSend_mails_the_notice_of_the_bid()
        {
            string name = "Study " + Api.Tag();
            int bidId = SyncBid(name);
            // The opportunity name holds a space, so it is escaped for the query string. The mail
            // search text follows the "#id: name" form of the notice body.
            Assert.Equal(HttpStatusCode.OK, Api.Post("RFPEmailSend?BidID=" + bidId + "&OpportunityName=" + Uri.EscapeDataString(name), "").StatusCode);
            Assert.Equal(1, Api.Mails("#" + bidId + ": " + name));
        }

        [Fact]
        public void BidStatusUpdate_sets_the_status_of_the_bid()
        {
            int bidId = SyncBid("Study");
            Assert.Equal(HttpStatusCode.OK, Api.Post("BidStatusUpdate/" + bidId + "/3", "").StatusCode);
            Assert.Equal(3, Api.Scalar("SELECT \"BidStatus\" FROM \"Bid\" WHERE \"HsBidID\" = @p0", bidId));
        }

        [Fact]
        public void Bidfollowup_records_the_follow_up_of_the_bid()
        {
            int bidId = SyncBid("Study");
            Assert.Equal(HttpStatusCode.OK, Api.Post("bidfollowup", "{\"HsBidID\":" + bidId + ",\"FollowUp\":\"Call back on Monday\"}").StatusCode);
            Assert.Equal("Call back on Monday", Api.Scalar("SELECT \"FollowUp\" FROM \"BidFollowUp\" WHERE \"HsBidID\" = @p0", bidId));
        }

        [Fact]
        public void Bid_routes_answer_400_for_a_bid_that_does_not_exist()
        {
            // No synced bid can have ID -1, since SyncBid draws from 1 upward, so each route must
            // answer 400 rather than 200.
            Assert.Equal(HttpStatusCode.BadRequest, Api.Post("SaveComparedFile", "{\"BIDID\":\"-1\",\"FileName\":\"BID_1.xls\"}").StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Post("RFPEmailSend?BidID=-1&OpportunityName=None", "").StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Post("BidStatusUpdate/-1/3", "").StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, Api.Post("bidfollowup", "{\"HsBidID\":-1,\"FollowUp\":\"x\"}").StatusCode);
        }
    }
}
