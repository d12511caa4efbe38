/*
 * Message holds the header of one message and can be filled in three ways: empty, from a DataRow
 * through LoadDataRow, or by copying another Message. MessageDetails extends that header with a
 * body and an attachment collection, and MessageAttachment describes a single attachment. Only UTC
 * times are stored; the local-time properties convert on every get and set. Whether a message is
 * read is not stored separately but follows from its read time.
 */
using System;
using System.Data;

namespace VelleLio.Common
{
    /// <summary>
    /// Eine Nachricht welche auf der Kommunikationsplattform versendet werden kann.
    /// </summary>
    [Serializable]
    public class Message
    {
        #region Felder

        private long id;
        private long senderId;
        private string senderName;
        private string title;
        private bool hasAttachments;
        private DateTime sendTimeUtc;
        /// <summary>
        /// Null means the message has not been read yet; IsRead depends only on this field.
        /// </summary>
        private DateTime? receivedTimeUtc;
        #endregion
        #region Eigenschaften


        public long Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public long SenderId
        {
            get { return this.senderId; }
            set { this.senderId = value; }
        }

        public string SenderName
        {
            get { return this.senderName; }
            set { this.senderName = value; }
        }

        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        public bool HasAttachments
        {
            get { return this.hasAttachments; }
            set { this.hasAttachments = value; }
        }

        /// <summary>
        /// Has no setter: it turns true as soon as ReceivedTimeUtc has a value, so setting
        /// ReceivedTimeUtc back to null marks the message unread again.
        /// </summary>
        public bool IsRead
        {
            get
            {
                return ReceivedTimeUtc != null;
            }
        }

        /// <summary>
        /// The time the message was sent
        /// </summary>
        public DateTime SendTimeUtc
        {
            get { return this.sendTimeUtc; }
            set { this.sendTimeUtc = value; }
        }
        /// <summary>
        /// Gibt den UTC-Lesezeitpunkt zurück bzw. legt diesen fest. Der Wert darf null sein.
        /// </summary>
        public DateTime? ReceivedTimeUtc
        {
            get { return receivedTimeUtc; }
            set { receivedTimeUtc = value; }
        }

        /// <summary>
        /// The local time the message was sent
        /// </summary>
        public DateTime SendTime
        {
            get { return SendTimeUtc.ToLocalTime(); }
            // ToUniversalTime treats a value of Kind Local or Unspecified as local time and leaves
            // a Kind Utc value unchanged; at UTC+1, a local 10:00 is stored as 09:00.
            set { SendTimeUtc = value.ToUniversalTime(); }
        }

        /// <summary>
        /// The local time the message was recieved. Null if not received yet.
        /// </summary>
        public DateTime? ReceivedTime
        {
            get { return ReceivedTimeUtc.ToLocalTime(); }
            set { ReceivedTimeUtc = value.ToUniversalTime(); }
        }
        #endregion // eigenschaften
        #region Konstruktoren
        public Message()
        {
        }

        public Message(DataRow drMessage)
        {
            this.LoadDataRow(drMessage);
        }

        /// <summary>
        /// Copies all seven header fields one by one; MessageDetails uses this to turn an existing
        /// header into a detailed message.
        /// </summary>
        public Message(Message baseMessage)
        {
            this.Id = baseMessage.Id;
            this.Title = baseMessage.Title;
            this.SenderId = baseMessage.SenderId;
            this.SenderName = baseMessage.SenderName;
            this.SendTimeUtc = baseMessage.SendTimeUtc;
            this.ReceivedTimeUtc = baseMessage.ReceivedTimeUtc;
            this.HasAttachments = baseMessage.HasAttachments;

        }
        #endregion // konstruktoren
        #region Methoden
        /// <summary>
        /// The row needs the columns MSGID, MSGSTITLE, MSGSENDERID, MSGSENDER, MSGTIMESTAMP,
        /// MSGRECIEVED and MAGATTCNT. Except for MSGRECIEVED, a DBNull or differently typed value
        /// makes the casts throw.
        /// </summary>
        public void LoadDataRow(DataRow drMessage)
        {
            //General Fields
            Id = (long)drMessage["MSGID"];
            Title = drMessage["MSGSTITLE"].ToString();

            //Sender Informations
            SenderId = (long)drMessage["MSGSENDERID"];
            SenderName = drMessage["MSGSENDER"].ToString();
            // Assigned through SendTime rather than SendTimeUtc, so the timestamp from the row is
            // read as local time (unless its Kind is Utc) and converted to UTC.
            SendTime = (DateTime)drMessage["MSGTIMESTAMP"];

            //Reciever Informations
            ReceivedTime = drMessage["MSGRECIEVED"] != DBNull.Value ? (DateTime?)drMessage["MSGRECIEVED"] : null;

            //Otherwise
            HasAttachments = ((int)drMessage["MAGATTCNT"]) > 0;
        }
        ///<summary>
        ///Erzeugt die Repräsentation des Objektes in einen String
        /// </summary>
        public override string ToString()
        {
            // For example, Id 42 with the title "Hallo" gives "42 - Hallo".
            return String.Format("{0} - {1}", Id, Title);
        }
        #endregion
    }

    /// <summary>
    /// Eine Nachricht welche auf der Kommunikationsplattform versendet werden kann.
    /// </summary>
    [Serializable]
    public class MessageDetails : Message
    {
        #region Felder

        private string content;
        private MessageAttachmentCollection attachments;

        #endregion
        #region Eigenschaften
        /// <summary>
        /// The message body
        /// </summary>
        public string Content
        {
            get { return this.content; }
            set { this.content = value; }
        }

        /// <summary>
        /// Attachments
        /// </summary>
        public MessageAttachmentCollection Attachments
        {
            get { return this.attachments; }
            set { this.attachments = value; }
        }
        #endregion // eigenschaften

        #region Konstruktoren
        public MessageDetails()
        {
            // Creates an empty collection so Attachments is never null after construction; Content
            // stays null until it is set.
            this.Attachments = new MessageAttachmentCollection();
        }

        public MessageDetails(Message baseMessage)
            : base(baseMessage)
        {
            // Message carries no attachments, so the copy starts with an empty collection that the
            // caller fills.
            this.Attachments = new MessageAttachmentCollection();
        }
        #endregion //konstruktoren
    }

    /// <summary>
    /// Repräsentiert einen Anhang einer Nachricht.
    /// </summary>
    [Serializable]
    public class MessageAttachment
    {
        #region Felder

        private long id;
        private string name;
        private string content;
        #endregion

        #region Eigenschaften

        public long Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Content
        {
            get { return this.content; }
            set { this.content = value; }
        }
        #endregion // eigenschaften
    }
}
