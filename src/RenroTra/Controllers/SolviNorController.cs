/*
 * Exposes a Web API that creates survey projects by calling stored procedures for the project, its
 * sample, qualifications, quotas and panelists, looks up rate-card CPI values, and hands user, bid
 * and RFP updates to manager classes. Most write endpoints turn a manager's boolean into 200 or
 * 400. ComparePanelist matches uploaded contacts against stored panelists, flags repeated mobile
 * numbers, and writes the merged table as an HTML grid to a .xls file whose name it returns.
 * UploadExternalPanelist relies on instance state: it defines the columns of dtPanelistDetails and
 * loads the specialty tables before Externaldata appends rows, while rowid tracks the next row
 * index.
 */
using RenroTra.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PMSBL.Entity;
using PMSBL.Manager;
using PMSLIB;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace RenroTra.Controllers
{
    /// <summary>
    /// Every route below is relative to api/solvinor, so for example the project-creation action
    /// answers POST api/solvinor/project.
    /// </summary>
    [RoutePrefix("api/solvinor")]
    public class SolviNorController : ApiController
    {
        /// <summary>
        /// Static, so the HSApiURL app setting is read once when the type is initialized and is
        /// shared by all requests.
        /// </summary>
        public static string baseAPI = System.Configuration.ConfigurationManager.AppSettings["HSApiURL"];

        /// <summary>
        /// Index of the next row Externaldata fills in dtPanelistDetails; it starts at 0 with a new
        /// controller and must stay equal to the table's row count, because rows are added first
        /// and then written through Rows[rowid].
        /// </summary>
        private short rowid;

        /// <summary>
        /// Creates a full project in one request: project, then sample, then the sample's
        /// qualifications and quotas, then panelists, then a project-group filter. It returns 400
        /// without creating anything when the panel list is empty, 500 on any exception, and
        /// otherwise 200.
        /// </summary>
        [HttpPost]
        [Route("project")]
        public System.Net.Http.HttpResponseMessage Post([System.Web.Http.FromBody]SSProjectInfo info)
        {
            try
            {
                using (Alranex_stageEntities dbcontext = new Alranex_stageEntities())
                {
                    // These values are converted to short because the create procedure takes them
                    // in that form.
                    short SurveyLength = Convert.ToInt16(info.project.SurveyLength);
                    short? IncedentRate = Convert.ToInt16(info.project.IncedentRates);
                    short ActualSurveyLength = Convert.ToInt16(info.project.ActualSurveyLength);
                    // Cost per complete is total cost divided by completes needed; for example a
                    // cost of 1000 over 50 completes gives 20, which is stored with every panelist
                    // below.
                    decimal? ClientCPI = Convert.ToDecimal(info.project.TotalProjectCost / info.project.TotalCompletesNeeded);
                    int? clientId = Convert.ToInt32(info.clientId);

                    // An empty panel list is the only input this action rejects up front; nothing
                    // is written to the database in that case.
                    if (info.panel.Count > 0)
                    {
                        // The procedure's first result is taken as the new project id, and each
                        // later save is tied to it.
                        int? projectId = Convert.ToInt16(dbcontext.API_HSCreateProject(info.project.ProjectName, info.project.MarketId, SurveyLength, info.project.TotalCompletesNeeded, info.project.SurveyTopic,ActualSurveyLength,info.project.ProjectGroupID, info.project.StartDate, info.project.EndDate, IncedentRate, info.project.SurveyUrl, clientId, info.userId,false).FirstOrDefault());
                        // The sample is saved under the new project, and its returned id links all
                        // qualifications, quotas and panelists that follow.
                        int? sampleId = dbcontext.API_ProjectSampleSave(info.projectsample.SampleName, projectId, info.projectsample.SampleSize, info.projectsample.NumberNeeded, info.projectsample.PanelId).FirstOrDefault();
                        
                            // Each qualification is written as a separate procedure call against
                            // the sample id.
                            foreach (var f in info.qualification)
                            {
                                dbcontext.API_QualificationSave(f.FieldName, sampleId, f.LogicalOperator, f.ValueList, f.Type);
                            }
                        
                            foreach (var l in info.quota)
                            {
                                dbcontext.API_QuotaSave(l.Type, Convert.ToDecimal(l.Quotapercent), l.Completes, l.FieldName, sampleId, l.LogicalOperator, l.ValueList);
                            }
                        

                        // Each panelist gets the project's survey URL, completes needed and the
                        // CPI computed above.
                        foreach (var pannel in info.panel)
                        {
                            
                            dbcontext.API_PanelistSave(pannel.PanelistId.ToString(), projectId, sampleId, pannel.UniqueId, info.project.SurveyUrl,info.project.TotalCompletesNeeded,ClientCPI);

                         
                        }

                        // A filter is stored only once per ProjectGroupID; a second project in the
                        // same group reuses the existing filter and skips the block below.
                        var isExists = dbcontext.ProjectFilters.Any(x => x.ProjectGroupID == info.project.ProjectGroupID);
                        if (isExists == false)
                        {
                            ProjectFilter projfilter = new ProjectFilter();
                            projfilter.AgeFrom = Convert.ToInt32(info.filter.AgeFrom);
                            projfilter.AgeTo = Convert.ToInt32(info.filter.AgeTo);
                            projfilter.AllPatient = info.filter.AllPatient;
                            projfilter.AllPatientAgeFrom = Convert.ToInt32(info.filter.AllPatientAgeFrom);
                            projfilter.AllPatientAgeTo = Convert.ToInt32(info.filter.AllPatientAgeTo);
                            projfilter.ChildrenPatient = info.filter.ChildrenPatient;
                            projfilter.ChildrenPatientAgeFrom = Convert.ToInt32(info.filter.ChildrenPatientAgeFrom);
                            projfilter.ChildrenPatientAgeTo = Convert.ToInt32(info.filter.ChildrenPatientAgeTo);
                            projfilter.CityIds = info.filter.CityIds;
                            projfilter.ContinentIds = info.filter.ContinentIds;
                            projfilter.CountryIds = info.filter.CountryIds;
                            projfilter.DrugIds = info.filter.DrugIds;
                            projfilter.ExperienceFrom = Convert.ToInt32(info.filter.ExperienceFrom);
                            projfilter.ExperienceTo = Convert.ToInt32(info.filter.ExperienceTo);
                            projfilter.FemalePatient = info.filter.FemalePatient;
                            projfilter.FemalePatientAgeFrom = Convert.ToInt32(info.filter.FemalePatientAgeFrom);
                            projfilter.FemalePatientAgeTo = Convert.ToInt32(info.filter.FemalePatientAgeTo);
                            projfilter.MalePatient = info.filter.MalePatient;
                            projfilter.MalePatientAgeFrom = Convert.ToInt32(info.filter.MalePatientAgeFrom);
                            projfilter.MalePatientAgeTo = Convert.ToInt32(info.filter.MalePatientAgeTo);
                            projfilter.MedicalConditionIds = info.filter.MedicalConditionIds;
                            projfilter.ProjectGroupID = info.project.ProjectGroupID;
                            projfilter.SpecialityIds = info.filter.SpecialityIds;
                            projfilter.StateIds = info.filter.StateIds;
                            projfilter.SubSpecialityIds = info.filter.SubSpecialityIds;
                            dbcontext.ProjectFilters.Add(projfilter);
                            dbcontext.SaveChanges();
                            // The confirmation email goes out only when a new filter was saved, so
                            // projects whose group already had a filter send no email from this
                            // action.
                            SendConfiramtionEmail(Convert.ToString(projectId), info.project.ProjectName);
                        }


                    }
                    else
                    {
                        // Reached only when info.panel is empty.
                        return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Project not created");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the conversions, procedure calls or filter save ends here with
                // the same message, so the client cannot tell which step failed.
                return Request.CreateErrorResponse(HttpStatusCode.InternalServerError, "Project not created");
            }
            return Request.CreateResponse(HttpStatusCode.OK, "Project Created Successfully...");
        }

        /// <summary>
        /// Saves one project through API_HSProjectSave with the flag set to true and the account
        /// entity id, and sends the confirmation email only when the procedure returns an id. It
        /// returns 200 unless an exception occurs.
        /// </summary>
        [HttpPost]
        [Route("projectbybid")]
        public System.Net.Http.HttpResponseMessage Post([System.Web.Http.FromBody]SSProject project)
        {
            try
            {
                using (Alranex_stageEntities dbcontext = new Alranex_stageEntities())
                {
                    short SurveyLength = Convert.ToInt16(project.SurveyLength);
                    short IncedentRate = Convert.ToInt16(project.IncedentRates);
                    short ActualSurveyLength = Convert.ToInt16(project.ActualSurveyLength);
                    // Computed in the same way as in the other create action.
                    decimal? ClientCPI = Convert.ToDecimal(project.TotalProjectCost / project.TotalCompletesNeeded);

                    var projectId = dbcontext.API_HSProjectSave(project.ProjectName, project.MarketId, SurveyLength, project.TotalCompletesNeeded, project.SurveyTopic, ActualSurveyLength, project.ProjectGroupID, project.StartDate, project.EndDate, IncedentRate, project.SurveyUrl, true,project.AccountEntityId).FirstOrDefault();

                    // A null first result means no project id came back, so no email is sent, yet
                    // the response is still 200.
                    if (projectId != null)
                    {
                        SendConfiramtionEmail(Convert.ToString(projectId), project.ProjectName);
                    }

                }
            }
            catch (Exception ex)
            {
                return Request.CreateErrorResponse(HttpStatusCode.InternalServerError, "Project not created");
            }
            return Request.CreateResponse(HttpStatusCode.OK, "Project Created Successfully...");
        }

        /// <summary>
        /// Returns the rate-card CPI for the given incidence rate, length of interview, speciality
        /// and market, all taken from the URL path.
        /// </summary>
        [HttpGet]
        [Route("getratecard/{IR}/{LOI}/{Speciality}/{marketId}")]
        public WSBaseEntity GetRatecard(int IR, int LOI, int Speciality, int marketId)
        {
            using (Alranex_stageEntities dbcontext = new Alranex_stageEntities())
            {
                int? result = dbcontext.API_Ratecardget(IR, LOI, Speciality, marketId).FirstOrDefault();
                WSBaseEntity cpi = new WSBaseEntity();
                // Both a missing result and a zero count as no rate; for example a result of 12
                // yields CPI "12" with Status true, while 0 yields "No Records Found" with Status
                // false.
                if (result != null && result != 0)
                {
                    cpi.CPI = result.ToString();
                    cpi.Status = true;
                }
                else
                {

                    cpi.CPI = "No Records Found";
                    cpi.Status = false;
                }
                return cpi;
            }
        }

        /// <summary>
        /// Same lookup and result rules as GetRatecard, narrowed to one vendor through its own
        /// procedure.
        /// </summary>
        [HttpGet]
        [Route("getvendorratecard/{IR}/{LOI}/{Speciality}/{marketId}/{vendorId}")]
        public WSBaseEntity GetVendorRatecard(int IR, int LOI, int Speciality, int marketId, int vendorId)
        {
            using (Alranex_stageEntities dbcontext = new Alranex_stageEntities())
            {
                int? result = dbcontext.API_GetVendorRatecard(IR, LOI, Speciality, marketId, vendorId).FirstOrDefault();
                WSBaseEntity cpi = new WSBaseEntity();
                if (result != null && result != 0)
                {
                    cpi.CPI = result.ToString();
                    cpi.Status = true;
                }
                else
                {

                    cpi.CPI = "No Records Found";
                    cpi.Status = false;
                }
                return cpi;
            }
        }

        /// <summary>
        /// Same lookup and result rules as GetRatecard, narrowed to one client through its own
        /// procedure.
        /// </summary>
        [HttpGet]
        [Route("getclientratecard/{IR}/{LOI}/{Speciality}/{marketId}/{clientId}")]
        public WSBaseEntity GetClientRatecard(int IR, int LOI, int Speciality, int marketId, int clientId)
        {
            using (Alranex_stageEntities dbcontext = new Alranex_stageEntities())
            {
                int? result = dbcontext.API_GetClientRatecard(IR, LOI, Speciality, marketId, clientId).FirstOrDefault();
                WSBaseEntity cpi = new WSBaseEntity();
                if (result != null && result != 0)
                {
                    cpi.CPI = result.ToString();
                    cpi.Status = true;
                }
                else
                {

                    cpi.CPI = "No Records Found";
                    cpi.Status = false;
                }
                return cpi;
            }
        }

        /// <summary>
        /// Returns the first value from API_GetBidIdentity with status 200, even when that value is
        /// null.
        /// </summary>
        [HttpGet]
        [Route("getbididentity")]
        public System.Net.Http.HttpResponseMessage GetBidIdentity()
        {
            using (Alranex_stageEntities dbcontext = new Alranex_stageEntities())
            {
                int? result = dbcontext.API_GetBidIdentity().FirstOrDefault();
                return Request.CreateResponse(HttpStatusCode.OK, result);
            }
        }


        /// <summary>
        /// Builds a plain-text body holding the project id and name, then sends it to a fixed
        /// recipient from a fixed sender through EmailManager.SendFAQMail.
        /// </summary>
        private void SendConfiramtionEmail(string projectId, string name)
        {
            string body = "Hi \n New project (#" + projectId + ": " + name + ") has been created. \nThanks and Regards\nPanel Operations Team";
            EmailManager emailManager = new EmailManager();
            emailManager.SendFAQMail("projects@panel-ops.example", "New Project Created", body, "Panel Community – India <india@panel-community.example>");
        }

        /// <summary>
        /// Creates an active user from a JSON body whose keys are matched without regard to case,
        /// and returns whether UserManager saved it; any exception is logged and yields false.
        /// </summary>
        [HttpPost]
        [Route("AddHsUserToSS")]
        public bool HSuserSave([FromBody]JObject jobject)
        {
            bool isSave = false;
            try
            {
                // The password is stored only in the form returned by
                // EncryptDecryptManager.Encrypt.
                string EncryptPassword = EncryptDecryptManager.Encrypt(jobject.GetValue("Password", StringComparison.OrdinalIgnoreCase).ToStringSafe(), true);
                User user = new User();
                user.FirstName = jobject.GetValue("FName", StringComparison.OrdinalIgnoreCase).ToStringSafe();
                user.LastName = jobject.GetValue("LName", StringComparison.OrdinalIgnoreCase).ToStringSafe();
                user.Email = jobject.GetValue("Email", StringComparison.OrdinalIgnoreCase).ToStringSafe();
                user.Password = EncryptPassword;
                // The incoming RoleId value is stored in RoleName as given.
                user.RoleName = jobject.GetValue("RoleId", StringComparison.OrdinalIgnoreCase).ToStringSafe();
                user.UniqueID = jobject.GetValue("UniqueID", StringComparison.OrdinalIgnoreCase).ToStringSafe();
                user.IsActive = true;
                UserManager userManager = new UserManager();
                isSave = userManager.SaveHsUser(user);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
            return isSave;
        }

        /// <summary>
        /// Matches uploaded contacts against stored panelists on the columns named in MatchColumn,
        /// merges matched and unmatched rows, and writes them as an HTML grid to a .xls file. The
        /// response holds the merged rows as JSON and the generated file name; on any exception it
        /// is an empty object.
        /// </summary>
        [HttpPost]
        [Route("ComparePanelist")]
        public JObject ComparePanelist([FromBody]JObject jobject)
        {
            JObject jsonresponce = new JObject();
            JArray jarray = new JArray();
            try
            {
                // Both ComparePanelist and MatchColumn keys must be present; a missing one leaves
                // GetValue returning null and the conversion throwing, which ends in the catch.
                List<ComparePanelist> clientlist = jobject.GetValue("ComparePanelist", StringComparison.OrdinalIgnoreCase).ToObject<List<ComparePanelist>>();
                List<string> checklist = jobject.GetValue("MatchColumn", StringComparison.OrdinalIgnoreCase).ToObject<List<string>>();
                DataTable dtClientPanelist = ToDataTable(clientlist);
                DataTable dtPanelistlist = new DataTable();
                dtPanelistlist.Columns.Add("MatchText", typeof(string));
                DataRow workRow = null;
                short i = 0;
                // With an empty MatchColumn list no matching runs, and the uploaded rows are
                // returned and written unchanged, without the four panelist columns.
                if (checklist.Count > 0)
                {
                    foreach (string result in checklist)
                    {
                        workRow = dtPanelistlist.NewRow();
                        dtPanelistlist.Rows.Add(workRow);
                        // The table starts empty, so counter i always equals the index of the row
                        // just added.
                        dtPanelistlist.Rows[i]["MatchText"] = result;
                        i++;
                    }
                    PanelistManager panelistManager = new PanelistManager();
                    var getmatchpanelist = panelistManager.ComparePanelist(dtClientPanelist, dtPanelistlist);
                    // These four columns are added after matching, so the manager sees only the
                    // twelve uploaded columns, and they are filled below for uploaded rows that
                    // matched.
                    dtClientPanelist.Columns.Add(new DataColumn("panelistid", typeof(int)));
                    dtClientPanelist.Columns.Add(new DataColumn("usrSpeciality", typeof(string)));
                    dtClientPanelist.Columns.Add(new DataColumn("usrSubSpeciality", typeof(string)));
                    dtClientPanelist.Columns.Add(new DataColumn("status", typeof(string)));
                    foreach (DataRow dtrow in getmatchpanelist.AsEnumerable().Distinct())
                    {
                        // Reads the matched table by position: column 10 is used as the mobile
                        // number and columns 12 to 15 as panelist id, speciality, subspeciality
                        // and status, so that table's column order must keep this layout. Distinct
                        // here compares row references, so every matched row is visited.
                        dtClientPanelist.Select(string.Format("MobileNo = '{0}'", dtrow.ItemArray[10].ToString()))
                            .ToList().ForEach(r => { r["panelistid"] = dtrow.ItemArray[12].ToString(); r["usrSpeciality"] = dtrow.ItemArray[13].ToString(); r["usrSubSpeciality"] = dtrow.ItemArray[14].ToString(); r["status"] = dtrow.ItemArray[15].ToString(); });
                    }
                    foreach (DataRow dtrow in getmatchpanelist.AsEnumerable().Distinct())
                    {
                        // Removes the uploaded rows that were just filled, since the matched table
                        // already holds those panelists; only unmatched uploaded rows remain after
                        // AcceptChanges.
                        dtClientPanelist.Select(string.Format("panelistid = '{0}'", dtrow.ItemArray[12].ToString())).ToList()
                            .ForEach(r => r.Delete());
                        dtClientPanelist.AcceptChanges();
                    }
                    // Puts matched rows first and the remaining uploaded rows after them;
                    // DataRowComparer compares field values, so a row whose values equal an
                    // earlier one appears once.
                    dtClientPanelist = getmatchpanelist.AsEnumerable().Union(dtClientPanelist.AsEnumerable(), DataRowComparer.Default).CopyToDataTable();
                }
                // Serialized before the Multiple column exists, so the JSON never carries that
                // flag.
                jarray = JArray.Parse(JsonConvert.SerializeObject(dtClientPanelist));
                DataGrid dgDataGrid = new DataGrid();
                // Added last so it is the final grid cell, which the loop below reads and then
                // hides.
                dtClientPanelist.Columns.Add(new DataColumn("Multiple", typeof(int)));
                if (dtClientPanelist.Rows.Count > 0)
                {
                    // Marks rows sharing a mobile number in place; the return value is not used.
                    AddColorToMultiplePanelistID(dtClientPanelist);
                    DataView matches = new DataView(dtClientPanelist);
                    dgDataGrid.HeaderStyle.Font.Bold = true;
                    dgDataGrid.DataSource = matches;
                    dgDataGrid.DataBind();
                    foreach (DataGridItem itm in dgDataGrid.Items)
                    {
                        // Rows flagged 1 are highlighted; for example two rows with the same
                        // mobile number are both yellow, while a row whose number is unique keeps
                        // a null flag and stays plain.
                        if (itm.Cells[itm.Cells.Count - 1].Text == "1")
                        {
                            itm.BackColor = Color.Yellow;
                        }
                        // The flag cell is hidden so the written file shows only the data columns.
                        itm.Cells[itm.Cells.Count - 1].Visible = false;
                    }
                }
                var strResp = new StringWriter();
                var hw = new HtmlTextWriter(strResp);
                System.Random random = GetRandom();
                // Random.Next never returns a negative number, so names take a form such as
                // BID_12345.xls.
                string fileName = "BID_" + random.Next() + ".xls";
                // The file name is appended directly to the BIDFilepath setting, so that setting
                // must end with a path separator.
                string path = ConfigurationManager.AppSettings["BIDFilepath"] + fileName;
                dgDataGrid.RenderControl(hw);
                string result1 = strResp.ToString();
                File.WriteAllText(path, result1);

                jsonresponce = new JObject(
                   new JProperty("ComparePanelist", jarray),
                   new JProperty("FileName", fileName));


            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
            return jsonresponce;
        }

        /// <summary>
        /// Sets Multiple to 1 on every row of dt whose MobileNo occurs more than once, working on
        /// dt in place. The returned table is a clone of dt's columns with no rows, and errors are
        /// logged rather than thrown.
        /// </summary>
        private DataTable AddColorToMultiplePanelistID(DataTable dt)
        {
            DataTable result = new DataTable();
            try
            {
                result = dt.Clone();
                // ToTable with distinct set yields one row per mobile number, so each group is
                // checked once.
                foreach (DataRow row in dt.DefaultView.ToTable(true, "MobileNo").AsEnumerable())
                {
                    //Create a "dynamic" Where clause which will find groups of 2 or more.

                    string whereClause = string.Format("MobileNo = '{0}'", row.ItemArray[0]);

                    //Apply the where clause returning the filtered results.

                    DataRow[] filteredRows = dt.Select(whereClause);
                    // For example, numbers A, A, B give a count of 2 for A, so both A rows are
                    // flagged, and a count of 1 for B, so B is left as is.
                    if (filteredRows.Count() > 1)
                    {
                        dt.Select(string.Format("[MobileNo] = '{0}'", row.ItemArray[0].ToString())).ToList()
                           .ForEach(r => r["Multiple"] = 1);
                    }

                    filteredRows = null;
                }

            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }

            // Holds only the cloned column layout.
            return result;
        }

        /// <summary>
        /// Collects external panelists from the canada, usa and uk lists into dtPanelistDetails,
        /// tagging each list with its own market id, and saves the whole table in one call. It
        /// returns 200 or 400 from the save result; if an exception is logged instead, it returns
        /// null.
        /// </summary>
        [HttpPost]
        [Route("ExternalPanelistSave")]
        public System.Net.Http.HttpResponseMessage UploadExternalPanelist([FromBody]JObject jobject)
        {

            System.Net.Http.HttpResponseMessage response = null;
            try
            {
                // All three keys must be present; a missing key makes the conversion throw and
                // ends in the catch before anything is saved.
                List<ExternalPanelist> lstPanelistCanada = jobject.GetValue("canada", StringComparison.OrdinalIgnoreCase).ToObject<List<ExternalPanelist>>();
                List<ExternalPanelist> lstPanelistUSA = jobject.GetValue("usa", StringComparison.OrdinalIgnoreCase).ToObject<List<ExternalPanelist>>();
                List<ExternalPanelist> lstPanelistUK = jobject.GetValue("uk", StringComparison.OrdinalIgnoreCase).ToObject<List<ExternalPanelist>>();
                // Must run before Externaldata: one defines the columns it writes to, the other
                // loads the specialty and subspecialty tables it looks names up in.
                CreateDataTable();
                SetSpecialty();
                if (lstPanelistCanada.Count > 0)
                {

                    // Lists are appended in order, and rowid carries over between calls, so row
                    // indexes stay aligned across the three markets.
                    Externaldata(lstPanelistCanada, 58);
                }
                if (lstPanelistUSA.Count > 0)
                {

                    Externaldata(lstPanelistUSA, 52);
                }
                if (lstPanelistUK.Count > 0)
                {
                    Externaldata(lstPanelistUK, 35);
                }
                PanelistManager panelistManager = new PanelistManager();
                // One save covers the rows of all three lists together.
                bool isSave = panelistManager.SaveExternalPanelist(dtPanelistDetails);

                if (isSave)
                {
                    response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.OK);
                }
                else
                {
                    response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.BadRequest);

                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }

            // Stays null when an exception was logged above.
            return response;


        }

        /// <summary>
        /// Passes the RFP list to BidManager.SaveHSRfpDetails and maps true to 200 and false to
        /// 400.
        /// </summary>
        [HttpPost]
        [Route("SyncRFPdata")]
        public System.Net.Http.HttpResponseMessage SyncRfpData([FromBody] List<PMSBL.Entity.BidDetails> obj)
        {

            System.Net.Http.HttpResponseMessage response = null;

            try
            {
                BidManager bidManager = new BidManager();

                bool isSave = bidManager.SaveHSRfpDetails(obj);

                if (isSave)
                {
                    response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.OK);

                }
                else
                {
                    response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.BadRequest);

                }

            }
            catch (Exception ex)
            {
                // An exception is answered with the same 400 as a failed save.
                response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.BadRequest);

            }

            return response;
        }

        /// <summary>
        /// Records a file name against a bid id through BidManager.SaveHSbidfile and maps the
        /// result to 200 or 400.
        /// </summary>
        [HttpPost]
        [Route("SaveComparedFile")]
        public System.Net.Http.HttpResponseMessage SaveComparedFile([FromBody]JObject jobject)
        {

            System.Net.Http.HttpResponseMessage response = null;
            try
            {
                string BIDID = jobject.GetValue("BIDID", StringComparison.OrdinalIgnoreCase).ToStringSafe();
                string FileName = jobject.GetValue("FileName", StringComparison.OrdinalIgnoreCase).ToStringSafe();

                BidManager bidmanager = new BidManager();
                bool isSave = bidmanager.SaveHSbidfile(BIDID, FileName);

                if (isSave)
                {
                    response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.OK);
                }
                else
                {
                    response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.BadRequest);

                }

            }


            catch (Exception ex)
            {
                // Unlike its sibling actions, this one rethrows, so a failure reaches the
                // framework rather than becoming a 400.
                throw;
            }



            return response;
        }
        /// <summary>
        /// BidID comes from the query string, and so does OpportunityName, since Web API binds
        /// simple parameters from the URI by default; a failed send or an exception both give 400.
        /// </summary>
        [HttpPost]
        [Route("RFPEmailSend")]
        public System.Net.Http.HttpResponseMessage SendEmail([FromUri]int BidID,string OpportunityName)
        {

            System.Net.Http.HttpResponseMessage response = null;
            try
            {

                BidManager bidmanager = new BidManager();
               bool isSave = bidmanager.RFPEmailSend(BidID, OpportunityName);
                
                if (isSave)
                {
                    response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.OK);
                }
                else
                {
                    response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.BadRequest);

                }

            }


            catch (Exception ex)
            {
                response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.BadRequest);

            }



            return response;
        }

        /// <summary>
        /// Both ids come from the URL path; the BidManager result gives 200 or 400, and an
        /// exception also gives 400.
        /// </summary>
        [HttpPost]
        [Route("BidStatusUpdate/{HsBidID}/{BidStatus}")]
        public System.Net.Http.HttpResponseMessage UpdateBidStatus(int HsBidID, int BidStatus)
        {

            System.Net.Http.HttpResponseMessage response = null;
            try
            {
                BidManager bidmanager = new BidManager();
                bool isSave = bidmanager.UpdateBidStatus(HsBidID, BidStatus);
                if (isSave)
                {
                    response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.OK);
                }
                else
                {
                    response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.BadRequest);

                }
            }

            catch (Exception ex)
            {
                response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.BadRequest);

            }


            return response;
        }

        /// <summary>
        /// Passes the follow-up body to BidManager.bidfollowup with the same 200 or 400 mapping,
        /// and exceptions also give 400.
        /// </summary>
        [HttpPost]
        [Route("bidfollowup")]
        public System.Net.Http.HttpResponseMessage bidfollowup([FromBody]BidFollowUp request)
        {

            System.Net.Http.HttpResponseMessage response = null;
            try
            {
                BidManager bidmanager = new BidManager();
                bool isSave = bidmanager.bidfollowup(request);
                if (isSave)
                {
                    response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.OK);
                }
                else
                {
                    response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.BadRequest);

                }
            }

            catch (Exception ex)
            {
                response = new System.Net.Http.HttpResponseMessage(HttpStatusCode.BadRequest);

            }


            return response;
        }




        /// <summary>
        /// Copies the uploaded contacts into a twelve-column string table. The column order fixes
        /// positions such as MobileNo at index 10, which ComparePanelist relies on when reading
        /// matched rows.
        /// </summary>
        private DataTable ToDataTable(List<ComparePanelist> items)
        {
            var dataTable = new DataTable(typeof(ComparePanelist).Name);
            dataTable.Columns.Add(new DataColumn("FirstName", typeof(string)));
            dataTable.Columns.Add(new DataColumn("LastName", typeof(string)));
            dataTable.Columns.Add(new DataColumn("State", typeof(string)));
            dataTable.Columns.Add(new DataColumn("ZipCode", typeof(string)));
            dataTable.Columns.Add(new DataColumn("Country", typeof(string)));
            dataTable.Columns.Add(new DataColumn("Specialty", typeof(string)));
            dataTable.Columns.Add(new DataColumn("SubSpecialty", typeof(string)));
            dataTable.Columns.Add(new DataColumn("NPINo", typeof(string)));
            dataTable.Columns.Add(new DataColumn("MENo", typeof(string)));
            dataTable.Columns.Add(new DataColumn("City", typeof(string)));
            dataTable.Columns.Add(new DataColumn("MobileNo", typeof(string)));
            dataTable.Columns.Add(new DataColumn("EmailId", typeof(string)));

            short r = 0;
            DataRow workRow = null;
            foreach (var item in items)
            {
                workRow = dataTable.NewRow();
                dataTable.Rows.Add(workRow);
                // Values are set by column name, so the order of these assignments does not
                // matter; only the column definitions above fix positions.
                dataTable.Rows[r]["FirstName"] = item.FirstName;
                dataTable.Rows[r]["LastName"] = item.LastName;
                dataTable.Rows[r]["City"] = item.City;
                dataTable.Rows[r]["Specialty"] = item.Specialty;
                dataTable.Rows[r]["SubSpecialty"] = item.SubSpecialty;
                dataTable.Rows[r]["MobileNo"] = item.MobileNo;
                dataTable.Rows[r]["EmailId"] = item.EmailId;
                dataTable.Rows[r]["State"] = item.State;
                dataTable.Rows[r]["ZipCode"] = item.ZipCode;
                dataTable.Rows[r]["Country"] = item.Country;
                dataTable.Rows[r]["NPINo"] = item.NPINo;
                dataTable.Rows[r]["MENo"] = item.MENo;
                r++;
            }

            return dataTable;
        }

        #region "ExternalPanelist"

        /// <summary>
        /// Appends one dtPanelistDetails row per panelist, converting specialty and subspecialty
        /// names to ids and splitting the name. An exception ends the loop silently, and the rows
        /// added before it stay in the table.
        /// </summary>
        private void Externaldata(List<ExternalPanelist> lstPanelist, int marketid)
        {

            try
            {
                DataRow workRow = null;

                foreach (var result in lstPanelist)
                {
                    var preSubSpecialty = SetSubSpecialty(result.SubSpecialty, dtSubSpecialty);

                    workRow = dtPanelistDetails.NewRow();
                    dtPanelistDetails.Rows.Add(workRow);
                    // Only the first two space-separated parts are used; for example "Ana Maria
                    // Lopez" gives FirstName "Ana" and LastName "Maria", and a single word gives
                    // an empty LastName.
                    var names = SplitName(result.Name);
                    dtPanelistDetails.Rows[rowid]["FirstName"] = (names.Count() > 0 ? names[0] : "");
                    dtPanelistDetails.Rows[rowid]["LastName"] = (names.Count() > 1 ? names[1] : "");
                    // A specialty name with no match stores 0.
                    dtPanelistDetails.Rows[rowid]["Speciality"] = SetSpecialtyIDtoTable(result.Specialty, dtSpecialty);
                    // The first matching subspecialty row supplies both the answer id and its
                    // question id; with no match both are 0.
                    dtPanelistDetails.Rows[rowid]["SubSpecAnsID"] = (preSubSpecialty.Count() > 0 ? preSubSpecialty[0]["ID"] : 0);
                    dtPanelistDetails.Rows[rowid]["SubSpeQuestionID"] = (preSubSpecialty.Count() > 0 ? preSubSpecialty[0]["QuestionId"] : 0);
                    dtPanelistDetails.Rows[rowid]["MobileNo"] = result.MobileNo;
                    dtPanelistDetails.Rows[rowid]["Email"] = result.EmailId;
                    dtPanelistDetails.Rows[rowid]["MarketId"] = marketid;
                    // Keeps rowid equal to the row count so the next Rows[rowid] points at the row
                    // added next.
                    rowid++;
                }

            }
            catch (Exception ex)
            {


            }

        }
        /// <summary>
        /// Per-controller table that UploadExternalPanelist builds and saves; its columns come from
        /// CreateDataTable.
        /// </summary>
        private DataTable dtPanelistDetails = new DataTable();
        private void CreateDataTable()
        {
            dtPanelistDetails.Columns.Add(new DataColumn("FirstName", typeof(string)));
            dtPanelistDetails.Columns.Add(new DataColumn("LastName", typeof(string)));
            dtPanelistDetails.Columns.Add(new DataColumn("Speciality", typeof(int)));
            dtPanelistDetails.Columns.Add(new DataColumn("SubSpecAnsID", typeof(int)));
            dtPanelistDetails.Columns.Add(new DataColumn("SubSpeQuestionID", typeof(int)));
            dtPanelistDetails.Columns.Add(new DataColumn("MobileNo", typeof(string)));
            dtPanelistDetails.Columns.Add(new DataColumn("MarketId", typeof(int)));
            dtPanelistDetails.Columns.Add(new DataColumn("Email", typeof(string)));
        }
        /// <summary>
        /// Splits on single spaces, treating null as empty, so the result has at least one element
        /// and consecutive spaces produce empty parts.
        /// </summary>
        private string[] SplitName(string Name)
        {
            string[] result = null;
            try
            {
               
                result = (Name ?? string.Empty).Split(' ');
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
            return result;
        }
        /// <summary>
        /// Filled by SetSpecialty from the first table of the manager's data set and searched by
        /// AnswerChoiceText for an ID.
        /// </summary>
        private DataTable dtSpecialty = new DataTable();

        private DataTable dtSubSpecialty = new DataTable();
        /// <summary>
        /// Loads specialty and subspecialty lookups in one call; the first table becomes
        /// dtSpecialty and the second dtSubSpecialty, and any error is rethrown to the caller.
        /// </summary>
        private void SetSpecialty()
        {
            try
            {
                PanelistManager specialitymanager = new PanelistManager();
                DataSet ds = specialitymanager.GetSpecialtyandSubSpecialty();
                dtSpecialty = ds.Tables[0];
                dtSubSpecialty = ds.Tables[1];
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the ID of the first specialty row whose AnswerChoiceText equals the given name,
        /// or 0 when none matches or the lookup fails, with the failure logged.
        /// </summary>
        private int SetSpecialtyIDtoTable(string Specialty, DataTable dtSpecialty)
        {
            int result = 0;
            try
            {
                // Single quotes are doubled so a name such as O'Neil stays inside the filter's
                // quoted literal.
                string whereClause = string.Format("AnswerChoiceText = '{0}'", Specialty?.Replace("'", "''"));
                DataRow[] filteredRows = dtSpecialty.Select(whereClause);
                // With no matching row the index throws, which is logged and leaves the result at
                // 0.
                result = filteredRows[0]["ID"].ToIntSafe();
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
            return result;


        }
        /// <summary>
        /// Returns every subspecialty row whose AnswerChoiceText equals the given name, an empty
        /// array when none match, or null if the Select fails.
        /// </summary>
        private DataRow[] SetSubSpecialty(string SubSpecialty, DataTable dtSubSpecialty)
        {
            DataRow[] result = null;

            try
            {
                string whereClause = string.Format("AnswerChoiceText = '{0}'", SubSpecialty?.Replace("'", "''"));
                result = dtSubSpecialty.Select(whereClause);

            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Seeds System.Random from four bytes of RNGCryptoServiceProvider, so successive file
        /// names do not depend on the clock.
        /// </summary>
        private static System.Random GetRandom()
        {
            byte[] b = new byte[4];
            System.Security.Cryptography.RNGCryptoServiceProvider rng = 
                new System.Security.Cryptography.RNGCryptoServiceProvider();
            rng.GetBytes(b);
            // Masking the first byte with 0x7f clears the sign bit, so the seed is never negative;
            // for example bytes FF 01 02 03 give 0x7F010203, which is 2130772483.
            int seed = (b[0] & 0x7f) << 24 | 
                b[1] << 16 | b[2] << 8 | b[3];
            return new System.Random(seed);
        }
    }
}
