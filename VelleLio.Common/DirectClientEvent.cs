using System;

namespace VelleLio.Common
{
    /// <summary>
    /// Stellt ein Direktkundenereignis dar.
    /// </summary>
    [Serializable]
    public class DirectClientEvent
    {
        #region Properties

        /// <summary>
        /// Gibt den Zeitpunkt des Ereignisses in UTC an oder legt diesen fest.
        /// </summary>
        public DateTime DateUtc
        {
            get;
            set;
        }

        /// <summary>
        /// Gibt den Zeitpunkt des Ereignisses an oder legt diesen fest.
        /// </summary>
        public DateTime Date
        {
            // The local view is computed on each read. The setter converts Local or Unspecified
            // values from local time to UTC and keeps Utc values.
            get { return DateUtc.ToLocalTime(); }
            set { DateUtc = value.ToUniversalTime(); }
        }

        /// <summary>
        /// Gibt die Kategorie des Ereignisses an oder legt diese fest.
        /// </summary>
        public DirectClientEventCategory Category
        {
            get;
            set;
        }

        /// <summary>
        /// Gibt zusätzliche Informationen zu dem Ereignis an. Diese hängen von der Kategorie ab.
        /// </summary>
        public string Info
        {
            // Any parsing of Info has to take Category into account, since its content depends on
            // it.
            get;
            set;
        }
        #endregion // properties
    }
}
