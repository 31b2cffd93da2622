using System.Collections.Generic;
using System.Windows.Forms;

namespace Highlighter
{
    /// <summary>
    /// Lists the highlights so that the user can mark those to remove.
    /// </summary>
    public partial class HLManagerForm : Form
    {
        private List<HighlightInformation> _listed = new List<HighlightInformation>();

        /// <summary>
        /// Lists the highlights of type Highlight.
        /// </summary>
        public HLManagerForm(List<HighlightInformation> highlights)
            : this(highlights, HighlightInformation.HighlightTypeEnum.Highlight)
        {
        }

        /// <summary>
        /// Lists the entries of the given highlight type.
        /// </summary>
        protected HLManagerForm(List<HighlightInformation> highlights, HighlightInformation.HighlightTypeEnum highlightType)
        {
            InitializeComponent();
            foreach (HighlightInformation hinfo in highlights)
            {
                if (hinfo.HighlightType == highlightType)
                {
                    _listed.Add(hinfo);
                    checkedListBox1.Items.Add(Describe(hinfo));
                }
            }
        }

        /// <summary>
        /// The highlights marked to remove.
        /// </summary>
        public List<HighlightInformation> RemoveList
        {
            get
            {
                List<HighlightInformation> marked = new List<HighlightInformation>();
                foreach (int idx in checkedListBox1.CheckedIndices)
                {
                    marked.Add(_listed[idx]);
                }
                return marked;
            }
        }

        /// <summary>
        /// The text that lists an entry.
        /// </summary>
        protected virtual string Describe(HighlightInformation hinfo)
        {
            return hinfo.Term + "  (" + hinfo.SearchType + ", " + hinfo.Color.Name + ", " + hinfo.NumberOfWordHits + " hits)";
        }
    }
}
