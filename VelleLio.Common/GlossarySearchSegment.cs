using System;
using System.Data;

namespace VelleLio.Common
{
    /// <summary>
    /// A glossary segment found by a search, plus the package, project and rank of the hit. The
    /// added properties have private setters, so only LoadDataRow fills them.
    /// </summary>
    [Serializable]
    public class GlossarySearchSegment : GlossarySegment
    {
        private long glossaryPackageId;
        private long projectId;
        private string projectName;
        private int rank;
        /// <summary>
        /// Gibt den eindeutigen Identifizierungsschlüssel des Pakets zurück, in der das Suchergebnis enthalten ist.
        /// </summary>
        public long GlossaryPackageId
        {
            get { return this.glossaryPackageId; }
            private set { this.glossaryPackageId = value; }
        }

        /// <summary>
        /// Gibt den eindeutigen Identifizierungsschlüssel des Projektes in der das Ergebnis enthalten ist.
        /// </summary>
        public long ProjectId
        {
            get { return this.projectId; }
            private set { this.projectId = value; }
        }

        /// <summary>
        /// Gibt den Namen des Projektes zurück in der das Ergebnis enthalten ist.
        /// </summary>
        public string ProjectName
        {
            get { return this.projectName; }
            private set { this.projectName = value; }
        }

        /// <summary>
        /// Gibt den Rang des Ergebnisses in Bezug auf den übergebenen Suchstring zurück.
        /// </summary>
        public int Rank
        {
            get { return this.rank; }
            private set { this.rank = value; }
        }

        /// <summary>
        /// Erzeugt eine neue Instanz von GlossarySearchSegment.
        /// </summary>
        public GlossarySearchSegment()
        {
        }

        /// <summary>
        /// Erzeugt eine neue Instanz von GlossarySearchSegment.
        /// </summary>
        /// <param name="drSegment">Die Datenzeile mit den Informationen für die Eigenschaften dieses Objekts.</param>
        public GlossarySearchSegment(DataRow drSegment)
        {
            // This chains to the parameterless base constructor, so the override below runs
            // exactly once, after the base fields are initialized.
            this.LoadDataRow(drSegment);
        }

        /// <summary>
        /// Lädt die Eigenschaften aus einem DataRow.
        /// Die DataRow muss zusätzlich zu den Spalten von GlossarySegment folgende Spalten besitzen:
        /// TB, PID, PNAME, RANK
        /// </summary>
        /// <param name="drSegment">Der DataRow mit den Daten</param>
        public override void LoadDataRow(DataRow drSegment)
        {
            // The base columns are read first. If TB, PID, PNAME or RANK is missing or mistyped,
            // the base properties are already overwritten when the exception is thrown.
            base.LoadDataRow(drSegment);
            this.GlossaryPackageId = (long)drSegment["TB"];
            this.ProjectId = (long)drSegment["PID"];
            this.ProjectName = drSegment["PNAME"].ToString();
            // RANK must be an Int32, and TB and PID must be Int64. DBNull in any of them throws.
            this.Rank = (int)drSegment["RANK"];
        }
    }
}
