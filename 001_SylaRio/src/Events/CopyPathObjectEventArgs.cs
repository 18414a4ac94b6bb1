/*
 * Carries a list of objects as event data; the constructor keeps the caller's list reference, and
 * the property hands back that same list.
 */
using System;
using System.Collections.Generic;

namespace SylaRio.Events
{
    public class CopyPathObjectEventArgs : EventArgs
    {
        private IList<object> mCopyPathObjects;

        public CopyPathObjectEventArgs(IList<object> copyPathObjects)
        {
            mCopyPathObjects = copyPathObjects;
        }
        
        public IList<object> CopyPathObjects
        {
            get { return mCopyPathObjects; }
        }
    }
}
