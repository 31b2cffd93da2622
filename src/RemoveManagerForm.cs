using System.Collections.Generic;

namespace Highlighter
{
    /// <summary>
    /// Lists the removals so that the user can mark those whose lines are reclaimed.
    /// </summary>
    public partial class RemoveManagerForm : HLManagerForm
    {
        /// <summary>
        /// Lists the entries of type Remove.
        /// </summary>
        public RemoveManagerForm(List<HighlightInformation> highlights)
            : base(highlights, HighlightInformation.HighlightTypeEnum.Remove)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The removals marked to reclaim.
        /// </summary>
        public List<HighlightInformation> ReclaimList
        {
            get { return RemoveList; }
        }

        /// <summary>
        /// The text that lists a removal.
        /// </summary>
        protected override string Describe(HighlightInformation hinfo)
        {
            return hinfo.Term + "  (" + hinfo.LinesWithHits.Count + " lines removed)";
        }
    }
}
