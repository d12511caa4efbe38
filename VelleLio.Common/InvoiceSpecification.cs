using System;
using System.Data;
using System.Linq;

namespace VelleLio.Common
{
    /// <summary>
    /// One invoice group with its acceptance and payment data. It is serialized by fields, so names
    /// such as recieverId, which sits behind AcceptorId, belong to the stored form.
    /// </summary>
    [Serializable]
    public class InvoiceSpecification
    {
        #region Felder

        private long id;
        private DateTime dateUtc;
        private DateTime dateFromUtc;
        private DateTime dateToUtc;
        private long recieverFirmId;
        private string recieverFirmName;
        private long? recieverId;
        private string recieverName;
        private DateTime? recieveDateUtc;
        private long? payerId;
        private string payerName;
        private DateTime? payedDateUtc;
        private long issuerId;
        private string issuerName;
        private string comment;
        private long? flag;
        private string currencyShort;
        private double amount;

        #endregion  // felder

        #region Eigenschaften

        /// <summary>
        /// Gibt den eindeutigen Bezeichner der Rechnung zurück oder legt diesen fest.
        /// </summary>
        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gibt das UTC-Ausstellungsdatum der Rechnung zurück oder legt dieses fest.
        /// </summary>
        public DateTime DateUtc
        {
            get { return dateUtc; }
            set { dateUtc = value; }
        }

        /// <summary>
        /// Gibt das lokale Ausstellungsdatum der Rechnung zurück oder legt dieses fest.
        /// </summary>
        public DateTime Date
        {
            get { return DateUtc.ToLocalTime(); }
            // A value of Kind Local or Unspecified is taken as local time and converted to UTC,
            // and Kind Utc is kept. The same applies to DateFrom and DateTo.
            set { DateUtc = value.ToUniversalTime(); }
        }

        /// <summary>
        /// Gibt das UTC-Von-Datum für die Ermittlung der in der Rechnung geführten Daten zurück bzw. legt dieses fest.
        /// </summary>
        public DateTime DateFromUtc
        {
            get { return dateFromUtc; }
            set { dateFromUtc = value; }
        }

        /// <summary>
        /// Gibt das lokale Von-Datum für die Ermittlung der in der Rechnung geführten Daten zurück bzw. legt dieses fest.
        /// </summary>
        public DateTime DateFrom
        {
            get { return DateFromUtc.ToLocalTime(); }
            set { DateFromUtc = value.ToUniversalTime(); }
        }

        /// <summary>
        /// Gibt das UTC-Bis-Datum für die Ermittlung der in der Rechnung geführten Daten zurück bzw. legt dieses fest.
        /// </summary>
        public DateTime DateToUtc
        {
            get { return dateToUtc; }
            set { dateToUtc = value; }
        }

        /// <summary>
        /// Gibt das lokale Bis-Datum für die Ermittlung der in der Rechnung geführten Daten zurück bzw. legt dieses fest.
        /// </summary>
        public DateTime DateTo
        {
            get { return DateToUtc.ToLocalTime(); }
            set { DateToUtc = value.ToUniversalTime(); }
        }

        /// <summary>
        /// Gibt den Bezeichner der Firma des Rechnungsempfängers zurück oder legt diesen fest.
        /// </summary>
        public long RecieverFirmId
        {
            get { return recieverFirmId; }
            set { recieverFirmId = value; }
        }

        /// <summary>
        /// Gibt den Firmennamen des Rechnungsempfängers zurück oder legt diesen fest.
        /// </summary>
        public string RecieverFirmName
        {
            get { return recieverFirmName; }
            set { recieverFirmName = value; }
        }


        /// <summary>
        /// Gibt den Bezeichner des Bestätigers der Rechnungen zurück oder legt diesen fest.
        /// </summary>
        public long? AcceptorId
        {
            get { return recieverId; }
            set { recieverId = value; }
        }

        /// <summary>
        /// Gibt den Namen des Bestätigers der Rechnungen zurück oder legt diesen fest.
        /// </summary>
        public string AcceptorName
        {
            get { return recieverName; }
            set { recieverName = value; }
        }

        /// <summary>
        /// Gibt den UTC-Bestätigungszeitpunkt der Rechnung zurück oder legt diesen fest.
        /// </summary>
        public DateTime? AcceptedUtc
        {
            get { return recieveDateUtc; }
            set { recieveDateUtc = value; }
        }

        /// <summary>
        /// Gibt den lokalen BEstätigungszeitpunkt der Rechnung zurück oder legt diesen fest.
        /// </summary>
        public DateTime? Accepted
        {
            get { return recieveDateUtc.ToLocalTime(); }
            set { recieveDateUtc = value.ToUniversalTime(); }
        }

        /// <summary>
        /// Gibt den Bezeichner des Bezahlers der Rechnungen zurück oder legt diesen fest.
        /// </summary>
        public long? PayerId
        {
            get { return payerId; }
            set { payerId = value; }
        }

        /// <summary>
        /// Gibt den Namen des Bezahlers der Rechnungen zurück oder legt diesen fest.
        /// </summary>
        public string PayerName
        {
            get { return payerName; }
            set { payerName = value; }
        }
        /// <summary>
        /// Gibt den Zeitpunkt der UTC-Bezahlung der Rechnung zurück oder legt diesen fest.
        /// </summary>
        public DateTime? PayedUtc
        {
            get { return payedDateUtc; }
            set { payedDateUtc = value; }
        }

        /// <summary>
        /// Gibt den lokalen Zeitpunkt for Bezahlung der Rechnung zurück oder legt diesen fest.
        /// </summary>
        public DateTime? Payed
        {
            get { return payedDateUtc.ToLocalTime(); }
            set { payedDateUtc = value.ToUniversalTime(); }
        }

        /// <summary>
        /// Gibt den Bezeichner des Rechnungsausstellers zurück oder legt diesen fest.
        /// </summary>
        public long IssuerId
        {
            get { return issuerId; }
            set { issuerId = value; }
        }

        /// <summary>
        /// Gibt den Namen des Rechnungsausstellers zurück oder legt diesen fest.
        /// </summary>
        public string IssuerName
        {
            get { return issuerName; }
            set { issuerName = value; }
        }

        /// <summary>
        /// Gibt den Status der Rechnung zurück.
        /// </summary>
        public InvoiceSpecificationStates State
        {
            get
            {
                // The state is derived and never stored, and the dates play no part. PayerId alone
                // gives Paid even without an AcceptorId. AcceptorId alone gives Accepted, and
                // otherwise the state is Waiting.
                InvoiceSpecificationStates isState = InvoiceSpecificationStates.Waiting;
                if (AcceptorId != null) isState = InvoiceSpecificationStates.Accepted;
                if (PayerId != null) isState = InvoiceSpecificationStates.Paid;
                return isState;
            }
        }
        /// <summary>
        /// Gibt einen zusätzlichen Kommentar. Dies ist standardmäßig die Referenznummer.
        /// </summary>
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }
        /// <summary>
        /// Gibt den Rechnungsstatus zurück oder legt ibneb fest.
        /// </summary>
        public long? Flag
        {
            get { return flag; }
            set { flag = value; }
        }

        /// <summary>
        /// Die Währung in der die Rechnung gestellt wurde.
        /// </summary>
        public string CurrencyShort
        {
            get { return currencyShort; }
            set { currencyShort = value; }
        }
        /// <summary>
        /// Wert der DIese Rechnung zurück bzw. legt diesen fest.
        /// </summary>
        public double Amount
        {
            get { return amount; }
            set { amount = value; }
        }
        #endregion  // eigenschaften
        #region Konstruktoren

        /// <summary>
        /// Erzeugt eine neue Instanz von InvoiceSpecification.
        /// </summary>
        public InvoiceSpecification()
        {
        }

        /// <summary>
        /// Erzeugt eine neue Instanz von InvoiceSpecification.
        /// Dabei wird die Datenzeile in die Eigenschaften des Objekts übertragen.
        /// Die Datanzeile muss folgende Spalten beinhalten:
        /// IGRPID, IGRPCREATED, IGRPDATEFROM, IGRPDATETO, IGRPRECEIVER, RECEIVERLNAME, RECEIVERFNAME, IGRPRECEIVED,
        /// IGRPPAYER, PAYERLNAME, PAYERFNAME, IGRPPAID, IGRPCOMMENT, VALUE, CURRSHORT.
        /// Optional: IGRPCLID mit CLNAME, IGRPFLAG, IGRPUSER mit USERLNAME und USERFNAME.
        /// </summary>
        public InvoiceSpecification(DataRow dr)
            : this()
        {
            LoadDataRow(dr);
        }
        #endregion // konstruktoren
        #region Methoden
        /// <summary>
        /// Lädt die Eigenschaften aus einer DataRow.
        /// Die Datanzeile muss folgende Spalten beinhalten:
        /// IGRPID, IGRPCREATED, IGRPDATEFROM, IGRPDATETO, IGRPRECEIVER, RECEIVERLNAME, RECEIVERFNAME, IGRPRECEIVED,
        /// IGRPPAYER, PAYERLNAME, PAYERFNAME, IGRPPAID, IGRPCOMMENT, VALUE, CURRSHORT.
        /// Optional: IGRPCLID mit CLNAME, IGRPFLAG, IGRPUSER mit USERLNAME und USERFNAME.
        /// </summary>
        /// <param name="dr"></param>
        public void LoadDataRow(DataRow dr)
        {
            //Pflichtfelder
            Id = (long)dr["IGRPID"];
            // The mandatory dates go through the local setters, so database values of Kind
            // Unspecified are treated as local time and converted to UTC. DBNull here throws.
            Date = (DateTime)dr["IGRPCREATED"];
            DateFrom = (DateTime)dr["IGRPDATEFROM"];
            DateTo = (DateTime)dr["IGRPDATETO"];


            //Optionale Firma
            if (dr.Table.Columns.Contains("IGRPCLID"))
            {
                RecieverFirmId = (long)dr["IGRPCLID"];
                RecieverFirmName = dr["CLNAME"].ToString();
            }

            //Optionales Recieverfeld
            // A DBNull receiver becomes null here, and that null alone keeps State away from
            // Accepted.
            if (!DBNull.Value.Equals(dr["IGRPRECEIVER"]))
                AcceptorId = (long)dr["IGRPRECEIVER"];
            else
                AcceptorId = null;

            // Concatenation turns DBNull into empty text, so a group without an acceptor gets the
            // name " ", a single space, not "". PayerName and IssuerName behave the same way.
            AcceptorName = dr["RECEIVERLNAME"] + " " + dr["RECEIVERFNAME"];

            if (!DBNull.Value.Equals(dr["IGRPRECEIVED"]))
                Accepted = (DateTime)dr["IGRPRECEIVED"];
            else
                Accepted = null;

            //Optionales Payerfeld
            if (!DBNull.Value.Equals(dr["IGRPPAYER"]))
                PayerId = (long?)dr["IGRPPAYER"];
            else
                PayerId = null;

            PayerName = dr["PAYERLNAME"] + " " + dr["PAYERFNAME"];
            if (!DBNull.Value.Equals(dr["IGRPPAID"]))
                Payed = (DateTime)dr["IGRPPAID"];
            else
                Payed = null;
            Comment = dr["IGRPCOMMENT"].ToString();

            // Flag is only touched when the column exists. Otherwise it keeps its earlier value.
            if (dr.Table.Columns.Contains("IGRPFLAG"))
            {
                if (!DBNull.Value.Equals(dr["IGRPFLAG"]))
                    Flag = (long)dr["IGRPFLAG"];
                else
                    Flag = null;
            }
            // VALUE must be boxed as a Single; unboxing it straight to double would throw.
            // Widening keeps float precision, so 0.1f becomes 0.100000001490116.
            Amount = (double)((float)dr["VALUE"]);
            CurrencyShort = dr["CURRSHORT"].ToString();

            //optionaler Aussteller 
            if (dr.Table.Columns.Contains("IGRPUSER"))
            {
                // When IGRPUSER exists it must not be DBNull, or the cast throws.
                IssuerId = (long)dr["IGRPUSER"];
                IssuerName = dr["USERLNAME"] + " " + dr["USERFNAME"];
            }

        }
        #endregion  //methoden
    }
}
