namespace VelleLio.Common
{
    /// <summary>
    /// Public file statuses
    /// </summary>
    public enum PublicFileStatus
    {
        /// <summary>
        /// QuotaExceeded is 5; OK is 3 and Error 4 by position.
        /// </summary>
        Undefined = 0,
        Waiting,
        Processing,
        OK,
        Error,
        QuotaExceeded
    }
}
