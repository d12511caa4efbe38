using System;

namespace VelleLio.Common
{
    /// <summary>
    /// Segment Validation State. Define whether a segment contains errors in regards to consistency, punctuation, capitalization, spelling, repetitions, terminology, etc.
    /// </summary>
    [Serializable]
    public enum SegmentValidationState
    {
        /// <summary>
        /// Serializable with implicit values, so Valid is 1, Warning 2 and Error 3; member order
        /// must not change.
        /// </summary>
        Unknown = 0,
        Valid,
        Warning,
        Error
    }
}
