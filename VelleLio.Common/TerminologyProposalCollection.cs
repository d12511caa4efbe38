using System;

namespace VelleLio.Common
{
    /// <summary>
    /// Terminology proposals for the segments of a package.
    /// </summary>
    [Serializable]
    public class TerminologyProposalCollection
    {
    }
}
