/*
 * Holds the revisions of a graph, links each one to its parents and children even when those
 * arrive later, and groups them into generations for layout. AddWithParents and AddWithChildren
 * store each revision's not-yet-linked ids in the parents or children lists. LinkNewRevision then
 * links any waiting entry that names a newly added revision and drops entries whose id list has
 * emptied. Align rebuilds the generation groups, gives each revision its group as Coevals, sorts
 * by Generation and aligns every revision in that order. Shapes gathers the shapes of all
 * revisions, ordered by layer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Monotree.Shapes;

namespace Monotree
{
    internal class Revisions : IEnumerable<Revision>
    {
        /// <summary>
        /// Kept in insertion order until Align sorts it by Generation.
        /// </summary>
        List<Revision> revisions;

        // Relations between the revisions (because they can span over multiple lines)
        List<KeyValuePair<Revision, List<string>>> parents;
        /// <summary>
        /// Each entry pairs a revision with ids still waiting to be linked. The caller's list is
        /// stored as is and shrinks as ids are matched.
        /// </summary>
        List<KeyValuePair<Revision, List<string>>> children;

        // Horizontal lines of the graph
        Dictionary<int, List<Revision>> generations;

        public Revisions()
        {
            revisions = new List<Revision>();
            parents = new List<KeyValuePair<Revision, List<string>>>();
            children = new List<KeyValuePair<Revision, List<string>>>();
            generations = new Dictionary<int, List<Revision>>();
        }

        public IEnumerator<Revision> GetEnumerator() { return revisions.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>
        /// Builds a new combined collection on every get. Sorting by Layer means drawing it front
        /// to back paints lower layers first.
        /// </summary>
        public Shapes<Shape> Shapes
        {
            get
            {
                Shapes<Shape> shapes = new Shapes<Shape>();
                foreach(Revision rev in revisions)
                    shapes.AddRange(rev.Shapes);
                shapes.Sort();
                return shapes;
            }
        }

        /// <summary>
        /// Registers a revision without checking any pending parent or child entry against its id.
        /// </summary>
        public void Add(string id)
        {
            revisions.Add(new Revision(id));
        }

        /// <summary>
        /// LinkNewRevision(rev) runs before rev's own entry is stored, so rev is matched only
        /// against other revisions' waiting lists. The loop afterwards re-links parents that
        /// already exist so they are matched against rev's entry. Example: C arrives with parents
        /// [A, B] while only A exists; A is linked and removed, leaving [B]. When B arrives, its
        /// own LinkNewRevision call empties the list and drops the entry.
        /// </summary>
        public void AddWithParents(string id, List<string> parents)
        {
            var rev = new Revision(id);
            revisions.Add(rev);
            LinkNewRevision(rev);
            this.parents.Add(new KeyValuePair<Revision, List<string>>(rev, parents));
            // Parents added before this revision are linked as if they had just arrived.
            foreach (Revision parent in revisions.FindAll(r => parents.Contains(r.ID)))
                LinkNewRevision(parent);
        }

        /// <summary>
        /// Mirror of AddWithParents. Children that already exist are re-linked so each is matched
        /// against rev's stored entry.
        /// </summary>
        public void AddWithChildren(string id, List<string> children)
        {
            var rev = new Revision(id);
            revisions.Add(rev);
            LinkNewRevision(rev);
            this.children.Add(new KeyValuePair<Revision, List<string>>(rev, children));
            foreach (Revision child in revisions.FindAll(r => children.Contains(r.ID)))
                LinkNewRevision(child);
        }

        // Some revisions have children or parents that have not yet been added; once they are, link those together.
        private void LinkNewRevision(Revision rev)
        {
            // Finished entries are collected and removed after the loop, because removing from the
            // list inside the foreach would make the enumerator throw.
            List<KeyValuePair<Revision, List<string>>> removeParents = new List<KeyValuePair<Revision, List<string>>>();
            foreach (KeyValuePair<Revision, List<string>> entry in parents)
            {
                if (entry.Value.Contains(rev.ID))
                {
                    // The waiting revision gets rev as its parent with true, and rev gets it as a
                    // child with false. The children loop below swaps these roles.
                    entry.Key.AddParent(rev, true);
                    rev.AddChild(entry.Key, false);
                    entry.Value.Remove(rev.ID);
                    if (entry.Value.Count == 0)
                        removeParents.Add(entry);
                }
            }
            if(removeParents.Count > 0)
                parents.RemoveAll(p => removeParents.Contains(p));

            // Same scan over the children entries, with parent and child roles reversed.
            List<KeyValuePair<Revision, List<string>>> removeChildren = new List<KeyValuePair<Revision, List<string>>>();
            foreach (KeyValuePair<Revision, List<string>> entry in children)
            {
                if (entry.Value.Contains(rev.ID))
                {
                    entry.Key.AddChild(rev, true);
                    rev.AddParent(entry.Key, false);
                    entry.Value.Remove(rev.ID);
                    if (entry.Value.Count == 0)
                        removeChildren.Add(entry);
                }
            }
            if(removeChildren.Count > 0)
                children.RemoveAll(c => removeChildren.Contains(c));
        }

        /// <summary>
        /// Linear search that returns the first revision with a matching ID, or the default value
        /// when none matches.
        /// </summary>
        public Revision this[string id]
        {
            get
            {
                return revisions.Find(rev => rev.ID == id);
            }
        }

        public void Align()
        {
            // Cleared first so that groups from an earlier Align don't linger.
            generations.Clear();
            foreach (Revision r in revisions)
            {
                r.MoveCloseToParents();     // To avoid too much overlap when aligning.
                List<Revision> list;
                // Revisions of one Generation share a single list object, so each Coevals also
                // sees revisions added to that group later in this loop.
                if (!generations.TryGetValue(r.Generation, out list))
                {
                    list = new List<Revision>();
                    generations.Add(r.Generation, list);
                }
                r.Coevals = list;
                list.Add(r);
            }
            // Align runs generation by generation after the grouping is complete. List.Sort is
            // unstable, so the order within a generation may change.
            revisions.Sort((rev1, rev2) => rev1.Generation.CompareTo(rev2.Generation));
            foreach (Revision r in revisions)
                r.Align();
        }
    }
}
