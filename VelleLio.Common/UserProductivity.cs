/*
 * Carries three independent integer counts, one each for translation, proofreading and
 * terminology. They are exposed as plain settable properties with no validation, so a new instance
 * starts with all three at zero and any value, including a negative one, is stored as given.
 */
using System;

namespace VelleLio.Common
{
    /// <summary>
    /// Summary description for UserProductivity.
    /// </summary>
    [Serializable]
    public class UserProductivity
    {
        private int translation;
        private int proofreading;
        private int terminology;

        #region | Constructors and Finalizers
        public UserProductivity()
        {
        }
        #endregion

        #region | Public Properties
        public int Translation
        {
            get { return translation; }
            set { translation = value; }
        }
        public int Proofreading
        {
            get { return proofreading; }
            set { proofreading = value; }
        }
        public int Terminology
        {
            get { return terminology; }
            set { terminology = value; }
        }
        #endregion
    }
}
