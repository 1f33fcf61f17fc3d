/*
 * Holds applied actions in one list and finds them by Identity GUID or by the site object they act
 * on; each lookup is a linear LINQ scan, and several actions may share a GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Apex
{
    public class AppliedActions
    {
        private List<AppliedAction> appliedactions = new List<AppliedAction>();

        /// <summary>
        /// Hands out the live list rather than a copy, so adding or removing while a caller
        /// enumerates it throws.
        /// </summary>
        public IEnumerable<AppliedAction> GetAppliedActions() { return appliedactions; }

        public AppliedActions() { }

        public Int32 Count { get { return appliedactions.Count; } }

        public void Remove(AppliedAction action)
        {
            appliedactions.Remove(action);
        }

        public void Remove(Guid actionID)
        {
            var actions = from ap in appliedactions where ap.Identity.Equals(actionID) select ap;
            // ToArray snapshots the matches first, because removing from the list while the lazy
            // query still walks it would throw. Every action with the GUID is removed.
            foreach (var a in actions.ToArray())
            {
                appliedactions.Remove(a);
            }
        }

        public void Add(AppliedAction action)
        {
            appliedactions.Add(action);
        }

        public void Clear()
        {
            appliedactions.Clear();
        }

        public void SetName(Guid id, string name)
        {
            var actions = from ap in appliedactions where ap.Identity.Equals(id) select ap;
            foreach (var a in actions)
            {
                a.Name = name;
            }
        }

        public AppliedAction GetAt(Guid id)
        {
            if (appliedactions != null && appliedactions.Count > 0)
            {
                IEnumerable<AppliedAction> at = from ap in appliedactions where ap.Identity.Equals(id) select ap;
                if (at != null && at.Count() > 0)
                    return at.ElementAt(0);
            }
            return (null);
        }
        /// <summary>
        /// The query is deferred, so it reflects the list at enumeration time.
        /// </summary>
        public IEnumerable<AppliedAction> GetAtForModel(Guid id)
        {
            return from ap in appliedactions where ap.SiteObjectID.Equals(id) select ap;
        }

    }
}
