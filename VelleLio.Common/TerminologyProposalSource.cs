namespace VelleLio.Common
{
    /// <summary>
    /// Source of terminology proposals: glossary or terminology repository
    /// </summary>
    public enum TerminologyProposalSource
    {
        /// <summary>
        /// Both is 3, listed as its own member rather than combined from Glossary and Repository.
        /// </summary>
        Unknown = 0,
        Glossary,
        Repository,
        Both
    }
}
