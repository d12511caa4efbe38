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

        /// <summary>
        /// This method hides the base method and does not override it. A call through a Project
        /// reference, or from the Project(DataRow) constructor, runs only the base load and never
        /// reads GPDEFAULT.
        /// </summary>
        public new void LoadDataRow(DataRow drProject)
        {
            base.LoadDataRow(drProject);

            // latest version of periodic project flag
            if (drProject.Table.Columns.Contains("GPDEFAULT")) Latest = ((int) drProject["GPDEFAULT"] == 1);
        }

        #endregion
    }
}
