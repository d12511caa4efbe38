using System;

namespace VelleLio.Common
{
    /// <summary>
    /// An instruction for the project team.
    /// </summary>
    [Serializable]
    public class ProjectInstruction
    {
    }
}
