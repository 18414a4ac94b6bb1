using System;
using System.Collections.Generic;

namespace SylaRio.Events
{
    /// <summary>
    /// Cut object event class.
    /// </summary>
    public class CutObjectEventArgs : EventArgs
    {
        IList<object> mCutObjects;

        /// <summary>
        /// Object initialization.
        /// </summary>
        /// <param name="cutObjects">Objects to be cut.</param>
        public CutObjectEventArgs(IList<object> cutObjects)
        {
            // The list is kept by reference, so later changes by the caller show through
            // CutObjects; null is stored as given.
            mCutObjects = cutObjects;
        }
        /// <summary>
        /// Gets the objects to be cut.
        /// </summary>
        public IList<object> CutObjects
        {
            get { return mCutObjects; }
        }
    }
}
