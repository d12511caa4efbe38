using System;
using System.ComponentModel;

namespace VelleLio.Common
{
    /// <summary>
    /// The attachments of a message.
    /// </summary>
    [Serializable]
    public class MessageAttachmentCollection : BindingList<MessageAttachment>
    {
    }
}
