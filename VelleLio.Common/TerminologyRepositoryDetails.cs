using System;

namespace VelleLio.Common
{
    /// <summary>
    /// Details of a terminology repository.
    /// </summary>
    [Serializable]
    public class TerminologyRepositoryDetails : TerminologyRepository
    {
    }
}
