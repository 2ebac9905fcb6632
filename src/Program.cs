using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Monotree
{
    internal static class Program
    {
        /// <summary>
        /// Reads the history from the file named by the first argument, or from standard input,
        /// and shows it.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Revisions revisions;
            using (TextReader reader = args.Length > 0 ? new StreamReader(args[0]) : Console.In)
                revisions = Read(reader);
            Application.EnableVisualStyles();
            Application.Run(new GraphForm(revisions));
        }

        /// <summary>
        /// Each line holds a revision id and the ids of its parents, separated by spaces, in any
        /// order, such as git rev-list --topo-order --parents --all prints them.
        /// </summary>
        internal static Revisions Read(TextReader reader)
        {
            var revisions = new Revisions();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var ids = new List<string>(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                if (ids.Count > 0)
                    revisions.AddWithParents(ids[0], ids.GetRange(1, ids.Count - 1));
            }
            revisions.Align();
            return revisions;
        }
    }
}
