/*
 * Models a project offer that is loaded from one database row and owns lists of analysis lines,
 * additional costs, scope items and file names. Dates are stored only in their UTC properties, and
 * the local-time properties convert on every get and set. The per-task and cost totals are
 * recomputed from the lists each time they are read. Change tracking compares a
 * binary-serialization checksum of the whole object with a saved baseline. LoadDataRow ends by
 * setting Modified to false, so Modified becomes true only after a later change to the content.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace VelleLio.Common
{
    [Serializable]
    public class Offer
    {
        /// <summary>
        /// Saved baseline checksum for Modified. NonSerialized keeps it out of the bytes that
        /// GetContentHash hashes; otherwise storing a baseline would itself change the hash.
        /// </summary>
        [NonSerialized] private long _hash;
        public long Id { get; set; }
        public long? TemplateId { get; set; }
        public string TemplateName { get; set; }
        public long ProjectId { get; set; }
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Local-time view over IssueDateUtc. Only the UTC value is a stored field, so
        /// serialization and the content hash see UTC values.
        /// </summary>
        public DateTime IssueDate
        {
            get { return TimeZone.CurrentTimeZone.ToLocalTime(IssueDateUtc); }
            set { IssueDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value); }
        }

        public DateTime IssueDateUtc { get; set; }

        public DateTime ValidDate
        {
            get { return TimeZone.CurrentTimeZone.ToLocalTime(ValidDateUtc); }
            set { ValidDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value); }
        }

        public DateTime ValidDateUtc { get; set; }

        public long IssuerId { get; set; }
        public string Issuer { get; set; }
        public string ContactPerson { get; set; }
        public long ProjectManagerId { get; set; }
        public string ProjectManager { get; set; }
        public string Payment { get; set; }
        public long CurrencyId { get; set; }
        public string CurrencyShort { get; set; }
        public long? ClientId { get; set; }
        public ProjectClientTypes ClientType { get; set; }
        public string ClientName { get; set; }
        public string ReceiverName { get; set; }
        public string ReceiverEmail { get; set; }

        public DateTime? SendDate
        {
            // A null SendDateUtc maps to a null SendDate, and the setter maps null back the same
            // way, so no time-zone conversion runs for a missing date.
            get { return SendDateUtc.HasValue ? TimeZone.CurrentTimeZone.ToLocalTime(SendDateUtc.Value) : (DateTime?)null; }
            set { SendDateUtc = value.HasValue ? TimeZone.CurrentTimeZone.ToUniversalTime(value.Value) : (DateTime?)null; }
        }

        public DateTime? SendDateUtc { get; set; }

        public long? CheckerId { get; set; }
        public string CheckerName { get; set; }

        public DateTime CheckDate
        {
            get { return TimeZone.CurrentTimeZone.ToLocalTime(CheckDateUtc); }
            set { CheckDateUtc = TimeZone.CurrentTimeZone.ToUniversalTime(value); }
        }

        public DateTime CheckDateUtc { get; set; }
        public bool? Approved { get; set; }
        public List<OfferAnalysisItem> Analysis { get; set; }
        public double TranslationRate { get; set; }
        public double ProofreadingRate { get; set; }
        public double ProjectManagementRate { get; set; }
        public List<OfferAdditionalCost> AdditionalItems { get; set; }
        public List<OfferScopeItem> Scope { get; set; }
        public List<string> Files { get; set; }
        /// <summary>
        /// Holds the TOTALCOST column as loaded. The per-task totals below are not used to compute
        /// it.
        /// </summary>
        public double Total { get; set; }

        public double TranslationTotal
        {
            get
            {
                // Sums the discounted Total of the translation analysis lines and returns 0 when
                // there are none.
                if (Analysis.Any(a => a.Task == ProjectWorkTasks.Translation))
                    return Analysis.Where(a => a.Task == ProjectWorkTasks.Translation).Sum(a => a.Total);
                return 0;
            }
        }

        public double ProofreadingTotal
        {
            get
            {
                if (Analysis.Any(a => a.Task == ProjectWorkTasks.Proofreading))
                    return Analysis.Where(a => a.Task == ProjectWorkTasks.Proofreading).Sum(a => a.Total);
                return 0;
            }
        }

        public double AdditionaItemsCostTotal
        {
            get
            {
                // Sums Cost over all additional items and returns 0 for an empty list. The sales
                // variant below does the same with SalesValue.
                if (AdditionalItems.Any()) return AdditionalItems.Sum(a => a.Cost);
                return 0;
            }
        }

        public double AdditionaItemsSalesTotal
        {
            get
            {
                if (AdditionalItems.Any()) return AdditionalItems.Sum(a => a.SalesValue);
                return 0;
            }
        }

        public double ProjectManagementTotal
        {
            get
            {
                // ProjectManagementRate is a percentage of translation plus proofreading. Example:
                // with 1000 and 200 at a rate of 10, (1000 + 200) * 10 / 100 gives 120. Additional
                // items are not included.
                return (TranslationTotal + ProofreadingTotal)*ProjectManagementRate/100;
            }
        }

        /// <summary>
        /// True when the current content checksum differs from the baseline. Setting false stores
        /// the current checksum as the baseline. Setting true stores checksum + 1, which forces a
        /// mismatch until the next false.
        /// </summary>
        public bool Modified
        {
            get { return GetContentHash() != _hash; }
            set
            {
                if (!value) _hash = GetContentHash();
                else _hash = GetContentHash() + 1;
            }
        }

        public Offer()
        {
            // Empty lists make the totals and CopyDeep work without null checks on an offer that
            // was built with the default constructor.
            Analysis = new List<OfferAnalysisItem>();
            AdditionalItems = new List<OfferAdditionalCost>();
            Scope = new List<OfferScopeItem>();
            Files = new List<string>();
        }

        public Offer(long projectId, DataRow dr) : this()
        {
            LoadDataRow(projectId, dr);
        }

        /// <summary>
        /// The casts here are unboxing casts, so each column must hold exactly the CLR type named.
        /// For example, a double column read with (float) throws InvalidCastException.
        /// </summary>
        public void LoadDataRow(long projectId, DataRow dr)
        {
            ProjectId = projectId;
            Id = (long) dr["OFFID"];
            TemplateId = !DBNull.Value.Equals(dr["OFFTMPLT"]) ? (long?) dr["OFFTMPLT"] : null;
            TemplateName = dr["OFFTMPLTNAME"].ToString();
            IssuerId = (long) dr["ISSUER"];
            // Built as last name then first name, while CheckerName below is built first name then
            // last name.
            Issuer = dr["ISSUERLNAME"] + " " + dr["ISSUERFNAME"];
            IssueDate = (DateTime) dr["ISSUEDATE"];
            ValidDate = (DateTime) dr["VALIDDATE"];
            ContactPerson = dr["CONTACTPERSON"].ToString();
            Payment = dr["PAYMENT"].ToString();

            // Offers with no client get ClientType None, a CLIENT value marks a system client, and
            // a MYCLIENT value marks a user-defined client. When both columns are set, none of the
            // branches runs and ClientId and ClientType keep their previous values.
            if (DBNull.Value.Equals(dr["CLIENT"]) && DBNull.Value.Equals(dr["MYCLIENT"]))
            {
                ClientId = null;
                ClientType = ProjectClientTypes.None;
            }
            else if (!DBNull.Value.Equals(dr["CLIENT"]) && DBNull.Value.Equals(dr["MYCLIENT"]))
            {
                ClientType = ProjectClientTypes.SystemClient;
                ClientId = (long) dr["CLIENT"];
            }
            else if (DBNull.Value.Equals(dr["CLIENT"]) && !DBNull.Value.Equals(dr["MYCLIENT"]))
            {
                ClientType = ProjectClientTypes.UserDefinedClient;
                ClientId = (long) dr["MYCLIENT"];
            }

            ClientName = dr["CLIENTNAME"].ToString();
            ReceiverName = dr["RECEIVERNAME"].ToString();
            ReceiverEmail = dr["RECEIVEREMAIL"].ToString();
            SendDate = !DBNull.Value.Equals(dr["SENDDATE"]) ? (DateTime?) dr["SENDDATE"] : null;
            CheckerId = !DBNull.Value.Equals(dr["CHECKERID"]) ? (long?) dr["CHECKERID"] : null;
            CheckerName = dr["CHECKERFNAME"] + " " + dr["CHECKERLNAME"];
            // A missing check date becomes DateTime.MinValue instead of null, because CheckDate is
            // not nullable.
            CheckDate = DBNull.Value.Equals(dr["CHECKDATE"]) ? DateTime.MinValue : (DateTime) dr["CHECKDATE"];

            // The value -1 means undecided, 0 means rejected and 1 means approved. Any other value
            // leaves Approved unchanged.
            switch ((int)dr["APPROVED"])
            {
                case -1:
                    Approved = null;
                    break;
                case 0:
                    Approved = false;
                    break;
                case 1:
                    Approved = true;
                    break;
            }

            // Without a check date the approval flag is discarded, whatever APPROVED held.
            if (DBNull.Value.Equals(dr["CHECKDATE"]))
                Approved = null;

            CurrencyId = (long) dr["CURRENCY"];
            CurrencyShort = dr["CURRSHORT"].ToString();
            TranslationRate = (float) dr["TRRANSPRICE"];
            ProofreadingRate = (float) dr["REVPRICE"];
            ProjectManagementRate = (float) dr["MGMTCOST"];
            Total = (float) dr["TOTALCOST"];

            // The offer becomes read-only once it has a send date, is approved, or has a checker
            // assigned. Any one of these is enough.
            ReadOnly = false;
            if (!DBNull.Value.Equals(dr["SENDDATE"])) ReadOnly = true;
            if (Approved.HasValue)
                if (Approved.Value) ReadOnly = true;
            if (CheckerId != null) ReadOnly = true;

            // Sets the change-tracking baseline to the freshly loaded content.
            Modified = false;
        }

        public Offer CopyDeep()
        {
            // MemberwiseClone also copies _hash. The copy's content matches the original, so the
            // copy starts with the same Modified state.
            var output = (Offer) MemberwiseClone();

            // Each list is rebuilt with copied elements so edits to the copy's items do not reach
            // the original's lists.
            output.AdditionalItems = new List<OfferAdditionalCost>();
            foreach (var oac in AdditionalItems) output.AdditionalItems.Add(oac.Copy());

            output.Scope = new List<OfferScopeItem>();
            foreach (var osi in Scope) output.Scope.Add(osi.Copy());

            output.Analysis = new List<OfferAnalysisItem>();
            foreach (var oai in Analysis) output.Analysis.Add(oai.Copy());

            // Strings are immutable, so copying the references is enough for Files.
            output.Files = new List<string>();
            foreach (var f in Files) output.Files.Add(f);

            return output;
        }

        private long GetContentHash()
        {
            // Serializes the whole object, including the list contents, then reduces the Base64
            // text to a long with the CRC32 extension. Every member type must be serializable, or
            // Serialize throws.
            var bf = new BinaryFormatter();
            var ms = new MemoryStream();
            bf.Serialize(ms, this);
            var s = Convert.ToBase64String(ms.ToArray());
            return s.CRC32();
        }

        public override string ToString()
        {
            return "Offer " + Id;
        }
    }
}
