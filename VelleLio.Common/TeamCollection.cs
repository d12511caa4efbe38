using System;
using System.Data;
using System.ComponentModel;

namespace VelleLio.Common
{
    /// <summary>
    /// Bindable list of teams built one per DataTable row.
    /// </summary>
    [Serializable]
    public class TeamCollection : BindingList<Team>
    {
        public TeamCollection() { }

        /// <summary>
        /// Constructor to create a collection of Team objects out of a datatable
        /// </summary>
        /// <param name="dtTeams">Datatable that should contain all the fields defined in the BuildTeam() function.</param>
        public TeamCollection(DataTable dtTeams) : this()
        {
            LoadDataTable(dtTeams);
        }

        /// <summary>
        /// Function that takes a datatable filled with Team objects and adds them to the collection
        /// </summary>
        /// <param name="dtTeams">Datatable filled with Team objects.</param>
        public void LoadDataTable(DataTable dtTeams)
        {
            Clear();
            foreach (DataRow dr in dtTeams.Rows)
                this.Add(new Team(dr));
        }
    }
}
