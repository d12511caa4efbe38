using System;
using System.Data;

namespace VelleLio.Common
{
    /// <summary>
    /// Text task related to a brand / product on the site Direct Client
    /// </summary>
    [Serializable]
    public class DirectClientTask
    {
        private long? _id;
        private string _text;
        private long _modifierId;
        private string _modifierName;
        private long _executorId;
        private string _executorName;
        private DateTime _modifiedUtc;
        private DateTime _executionDateUtc;
        private DateTime? _completedUtc;
        private long? _completedBy;
        private string _completedByName;
        private long? _directClientId;
        private string _directClientName;

        /// <summary>
        /// Task ID
        /// </summary>
        public long? Id { get { return _id; } set { _id = value; } }

        /// <summary>
        /// Text to translate
        /// </summary>
        public string Text { get { return _text; } set { _text = value; } }

        /// <summary>
        /// User who added this task
        /// </summary>
        public long ModifierId { get { return _modifierId; } set { _modifierId = value; } }

        /// <summary>
        /// Name of the user who added this task
        /// </summary>
        public string ModifierName { get { return _modifierName; } set { _modifierName = value; } }

        /// <summary>
        /// User who has to execute this task
        /// </summary>
        public long ExecutorId { get { return _executorId; } set { _executorId = value; } }

        /// <summary>
        /// Name of the user who has to execute this task
        /// </summary>
        public string ExecutorName { get { return _executorName; } set { _executorName = value; } }

        /// <summary>
        /// Date when the task was added
        /// </summary>
        public DateTime ModifiedUtc { get { return _modifiedUtc; } set { _modifiedUtc = value; } }
        /// <summary>
        /// Date when the task was added
        /// </summary>
        public DateTime Modified { get { return ModifiedUtc.ToLocalTime(); } set { ModifiedUtc = value.ToUniversalTime(); } }

        /// <summary>
        /// Exectuion Date
        /// </summary>
        public DateTime ExecutionDateUtc { get { return _executionDateUtc; } set { _executionDateUtc = value; } }
        /// <summary>
        /// Exectuion Date
        /// </summary>
        public DateTime ExecutionDate { get { return ExecutionDateUtc.ToLocalTime(); } set { ExecutionDateUtc = value.ToUniversalTime(); } }


        /// <summary>
        /// Date when the task was marked completed
        /// </summary>
        public DateTime? CompletedUtc { get { return _completedUtc; } set { _completedUtc = value; } }
        /// <summary>
        /// Date when the task was marked completed
        /// </summary>
        public DateTime? Completed { get { return CompletedUtc.HasValue ? CompletedUtc.Value.ToLocalTime() : (DateTime?)null; } set { CompletedUtc = value.HasValue ? value.Value.ToUniversalTime() : (DateTime?)null; } }

        /// <summary>
        /// User id of the person who has marked the task as done
        /// </summary>
        public long? CompletedBy { get { return _completedBy; } set { _completedBy = value; } }
        /// <summary>
        /// Non null if task is completed and has been completed by another user
        /// </summary>
        public string CompletedByName { get { return _completedByName; } set { _completedByName = value; } }

        /// <summary>
        /// Brand/Product id
        /// </summary>
        public long? DirectClientId { get { return _directClientId; } set { _directClientId = value; } }

        /// <summary>
        /// Brand/product name
        /// </summary>
        public string DirectClientName { get { return _directClientName; } set { _directClientName = value; } }

        /// <summary>
        /// Only the completion date decides this. CompletedBy is not consulted.
        /// </summary>
        public bool IsDone { get { return Completed.HasValue; } }

        public DirectClientTask()
        {
        }

        public DirectClientTask(DataRow drTask)
        {
            LoadDataRow(drTask);
        }

        public void LoadDataRow(DataRow drTask)
        {
            // Required columns are MCTID, MCTTXT, MODIFIED, MCTDEADLINE, UID, ULNAME and UFNAME. A
            // DBNull in MCTID, MODIFIED, MCTDEADLINE or UID makes its cast throw.
            Id = (long)drTask["MCTID"];
            Text = drTask["MCTTXT"].ToString();
            // The database values go through the local-time setters. ToUniversalTime treats a
            // DateTime of Unspecified kind as local, so the UTC fields hold the converted value.
            Modified = (DateTime)drTask["MODIFIED"];
            ExecutionDate = (DateTime)drTask["MCTDEADLINE"];
            ModifierId = (long)drTask["UID"];
            // DBNull concatenates as an empty string, so the name is never null. When both parts
            // are missing it is a single space.
            ModifierName = drTask["ULNAME"] + " " + drTask["UFNAME"];
            // The executor, completion and brand groups are optional. When a column is absent,
            // that group keeps its current values, which are 0 or null on a new object.
            if (drTask.Table.Columns.Contains("MCTUSER"))
            {
                ExecutorId = (long)drTask["MCTUSER"];
                ExecutorName = drTask["MCTUSERLNAME"] + " " + drTask["MCTUSERFNAME"];
            }
            if (drTask.Table.Columns.Contains("MCTCLOSED"))
            {
                // MCTCLOSER and the closer name columns must exist whenever MCTCLOSED does.
                // CompletedByName is always set here, even for open tasks.
                Completed = !DBNull.Value.Equals(drTask["MCTCLOSED"]) ? (DateTime)drTask["MCTCLOSED"] : (DateTime?)null;
                CompletedBy = !DBNull.Value.Equals(drTask["MCTCLOSER"]) ? (long)drTask["MCTCLOSER"] : (long?)null;
                CompletedByName = drTask["MCTCLOSERLNAME"] + " " + drTask["MCTCLOSERFNAME"];
            }
            if (drTask.Table.Columns.Contains("MCID"))
            {
                // MCID must not be DBNull when the column is present, because the non-nullable
                // cast would throw.
                DirectClientId = (long)drTask["MCID"];
                DirectClientName = drTask["MCNAME"].ToString();
            }
        }

        /// <summary>
        /// For example "(12) - some text". A null Id gives "() - some text".
        /// </summary>
        public override string ToString() { return string.Format("({0}) - {1}", Id, Text); }
    }
}
