/*
 * Extends the project row loader with a Latest flag, read from an optional GPDEFAULT column after
 * every base field has loaded.
 */
using System;
using System.Data;

namespace VelleLio.Common
{
    /// <summary>
    /// PeriodicProject
    /// </summary>
    [Serializable]
    public class PeriodicProject : Project
    {
        /// <summary>
        /// Stays false when the row has no GPDEFAULT column; only the value 1 makes it true.
        /// </summary>
        public bool Latest { get; set; }

        #region Constructors

        public PeriodicProject()
        {
            // defaults
            Latest = false;
        }

        public PeriodicProject(DataRow drProject)
            : this()
        {
            LoadDataRow(drProject);
        }

        #endregion

        #region Public methods

        public override void LoadDataRow(DataRow drProject)
        {
            // Base loading runs first, so any of its casts can throw before GPDEFAULT is read.
            base.LoadDataRow(drProject);

            // latest version of periodic project flag
            if (drProject.Table.Columns.Contains("GPDEFAULT")) Latest = ((int) drProject["GPDEFAULT"] == 1);
        }

        #endregion
    }
}
