using System;

namespace VelleLio.Common
{
    /// <summary>
    /// A terminology repository.
    /// </summary>
    [Serializable]
    public class TerminologyRepository
    {
    }
}
