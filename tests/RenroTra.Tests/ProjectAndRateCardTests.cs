/*
 * Checks project creation, rate card lookup, the bid identity counter and Basic authentication
 * through the shared Api client. ProjectJson builds one full project request with a sample, a
 * qualification, a quota, one panelist and an age and specialty filter. Only the name, the project
 * group and the completes needed vary. Tests change other parts by string replacement, so its text
 * must keep those exact substrings.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Http;
using Xunit;

namespace RenroTra.Tests
{
    public class ProjectAndRateCardTests
    {
        private static string ProjectJson(string name, int group, int completes)
        {
            return "{\"clientId\":\"3\",\"userId\":\"u1\",\"project\":{\"ProjectName\":\"" + name + "\",\"MarketId\":52,\"SurveyLength\":15,\"TotalCompletesNeeded\":" + completes
                + ",\"TotalProjectCost\":500,\"SurveyTopic\":\"Cardio\",\"SurveyUrl\":\"http://survey.example/s\",\"ActualSurveyLength\":14,\"ProjectGroupID\":" + group
                + ",\"IncedentRates\":30,\"StartDate\":\"2026-12-01T00:00:00\",\"EndDate\":\"2026-12-31T00:00:00\",\"AccountEntityId\":9},"
                + "\"projectsample\":{\"PanelId\":1,\"SampleName\":\"S1\",\"SampleSize\":100,\"NumberNeeded\":50},"
                + "\"qualification\":[{\"Type\":\"Q\",\"FieldName\":\"Age\",\"LogicalOperator\":\"=\",\"ValueList\":\"30\"}],"
                + "\"quota\":[{\"Type\":\"Q\",\"Quotapercent\":50,\"Completes\":25,\"FieldName\":\"Gender\",\"LogicalOperator\":\"=\",\"ValueList\":\"F\"}],"
                + "\"panel\":[{\"PanelistId\":7,\"UniqueId\":\"u-7\"}],\"filter\":{\"AgeFrom\":30,\"AgeTo\":60,\"SpecialityIds\":\"1,2\"}}";
        }

        [Fact]
        public void Project_is_created_with_its_rows_and_the_group_filter_is_saved_and_mailed_once()
        {
            // Two projects share one random group, to show what happens once per group rather than
            // once per project.
            string first = "P" + Api.Tag(), second = "P" + Api.Tag();
            int group = new Random().Next(1, int.MaxValue);
            foreach (var name in new[] { first, second })
            {
                var response = Api.Post("project", ProjectJson(name, group, 100));
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                Assert.Equal("\"Project Created Successfully...\"", response.Content.ReadAsStringAsync().Result);
            }
            // The sample, qualification, quota and panelist counts are each 1. The expected
            // CostPerInterview of 5.00 equals TotalProjectCost 500 over the 100 completes passed
            // here.
            Assert.Equal("1|1|1|1|5.00|u-7", Api.Scalar("SELECT count(DISTINCT s.\"SampleId\") || '|' || count(DISTINCT q.\"Id\") || '|' || count(DISTINCT qu.\"Id\") || '|' || count(DISTINCT pp.\"Id\") || '|' || max(pp.\"CostPerInterview\") || '|' || max(pp.\"UniqueId\")"
                + " FROM \"Project\" p JOIN \"ProjectSample\" s ON s.\"ProjectId\" = p.\"ProjectId\" LEFT JOIN \"Qualification\" q ON q.\"SampleID\" = s.\"SampleId\""
                + " LEFT JOIN \"Quota\" qu ON qu.\"SampleID\" = s.\"SampleId\" LEFT JOIN \"ProjectPanelist\" pp ON pp.\"SampleId\" = s.\"SampleId\" WHERE p.\"ProjectName\" = @p0", first));
            // The group's filter is stored once even though both projects sent it, and only the
            // first project is mailed.
            Assert.Equal("1|30|1,2", Api.Scalar("SELECT count(*) || '|' || max(\"AgeFrom\") || '|' || max(\"SpecialityIds\") FROM \"ProjectFilter\" WHERE \"ProjectGroupID\" = @p0", group));
            Assert.Equal(1, Api.Mails(": " + first + ")"));
            Assert.Equal(0, Api.Mails(": " + second + ")"));
        }

        [Fact]
        public void Project_with_no_completes_needed_or_no_panelists_is_not_created()
        {
            // Zero completes needed is expected to fail with 500, while an empty panel list fails
            // with 400. Both replies say the project was not created.
            var response = Api.Post("project", ProjectJson("P" + Api.Tag(), 1, 0));
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("Project not created", response.Content.ReadAsStringAsync().Result);
            string name = "P" + Api.Tag();
            response = Api.Post("project", ProjectJson(name, 1, 100).Replace("[{\"PanelistId\":7,\"UniqueId\":\"u-7\"}]", "[]"));
            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Contains("Project not created", response.Content.ReadAsStringAsync().Result);
            // count(*) is bigint in PostgreSQL, so the scalar comes back as a long and must be
            // compared with 0L.
            Assert.Equal(0L, Api.Scalar("SELECT count(*) FROM \"Project\" WHERE \"ProjectName\" = @p0", name));
        }

        [Fact]
        public void Project_of_a_client_id_above_32767_is_created()
        {
            string name = "P" + Api.Tag();
            // 40000 is above 32767, the largest smallint, so this checks that the client ID
            // reaches the Project row unchanged.
            Assert.Equal(HttpStatusCode.OK, Api.Post("project", ProjectJson(name, 1, 100).Replace("\"clientId\":\"3\"", "\"clientId\":\"40000\"")).StatusCode);
            Assert.Equal(40000, Api.Scalar("SELECT \"ClientId\" FROM \"Project\" WHERE \"ProjectName\" = @p0", name));
        }

        [Fact]
        public void Projectbybid_saves_the_project_and_mails_it()
        {
            string name = "B" + Api.Tag();
            // projectbybid takes the inner project object alone, not the whole request that
            // ProjectJson builds.
            var project = JObject.Parse(ProjectJson(name, 5, 100))["project"].ToString();
            Assert.Equal(HttpStatusCode.OK, Api.Post("projectbybid", project).StatusCode);
            Assert.Equal("9|true", Api.Scalar("SELECT \"AccountEntityId\" || '|' || \"IsBidGroupId\" FROM \"Project\" WHERE \"ProjectName\" = @p0", name));
            Assert.Equal(1, Api.Mails(": " + name + ")"));
        }

        [Fact]
        public void Rate_cards_answer_the_stored_cpi_or_no_records()
        {
            // A random IR of at least 1000 keeps these three rows apart from any others. The three
            // rows differ only in vendor and client.
            int ir = new Random().Next(1000, int.MaxValue);
            Api.Scalar("INSERT INTO \"RateCard\" (\"IR\", \"LOI\", \"Speciality\", \"MarketId\", \"VendorId\", \"ClientId\", \"CPI\") VALUES (@p0, 20, 3, 4, NULL, NULL, 11), (@p0, 20, 3, 4, 5, NULL, 12), (@p0, 20, 3, 4, NULL, 6, 13)", ir);
            Func<string, string> get = route => Api.Client.GetStringAsync(string.Format(route, ir)).Result;
            // The plain route is expected to return the row with neither vendor nor client (11),
            // and the vendor and client routes their own rows (12 and 13). LOI 21 has no row, so
            // it answers No Records Found with Status false.
            Assert.Equal("{\"CPI\":\"11\",\"Status\":true}", get("getratecard/{0}/20/3/4"));
            Assert.Equal("{\"CPI\":\"12\",\"Status\":true}", get("getvendorratecard/{0}/20/3/4/5"));
            Assert.Equal("{\"CPI\":\"13\",\"Status\":true}", get("getclientratecard/{0}/20/3/4/6"));
            Assert.Equal("{\"CPI\":\"No Records Found\",\"Status\":false}", get("getratecard/{0}/21/3/4"));
        }

        [Fact]
        public void Bid_identity_gives_successive_values()
        {
            int first = int.Parse(Api.Client.GetStringAsync("getbididentity").Result);
            Assert.Equal(first + 1, int.Parse(Api.Client.GetStringAsync("getbididentity").Result));
        }

        [Fact]
        public void Routes_need_the_basic_credentials_of_an_external_user()
        {
            Func<System.Net.Http.Headers.AuthenticationHeaderValue, HttpStatusCode> call = credentials =>
            {
                // A fresh client per call leaves the shared Client's header untouched.
                var client = Api.Anonymous();
                client.DefaultRequestHeaders.Authorization = credentials;
                return client.GetAsync("getbididentity").Result.StatusCode;
            };
            Assert.Equal(HttpStatusCode.Unauthorized, call(null));
            Assert.Equal(HttpStatusCode.Unauthorized, call(Api.Basic(Api.UserName, "wrong")));
            // The upper-cased user name still passes, so the name is matched without regard to
            // case, while a wrong password is refused.
            Assert.Equal(HttpStatusCode.OK, call(Api.Basic(Api.UserName.ToUpperInvariant(), "secret")));
        }
    }
}
