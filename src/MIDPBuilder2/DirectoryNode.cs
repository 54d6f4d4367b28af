/*
 * Tree view node that holds a folder name and a settable flag, which the directory dialog uses to
 * load each level of subfolders only once.
 */
using System.Windows.Forms;

namespace com.ZensaRo.MIDPBuilder2
{
	public class DirectoryNode : TreeNode
	{
        private bool subDirectoriesAdded = false;

		public DirectoryNode(string text) : base(text)
		{
		}

        public bool IsSubDirectoriesAdded
        {
            get
            {
                return subDirectoriesAdded;
            }
            set
            {
                subDirectoriesAdded = value;
            }
        }
	}
}
