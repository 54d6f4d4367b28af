/*
 * Abstract base for one node in a tree of lines. Each node keeps its children in insertion order,
 * a parent link, its text, a define list, a replacement table and an acceptable flag. Setting
 * DefineList, DefineReplaceHash or IsAcceptable passes the same value down through every
 * descendant, so all nodes of the subtree share one list and one table object. Subclasses supply
 * the processed text and the syntax check.
 */
using System.Collections;

namespace com.ZensaRo.PP4J
{
	abstract class LineBase
	{
        protected ArrayList chileList = new ArrayList();
        protected LineBase parent = null;
        protected string text = null;
        protected ArrayList defineList = null;
        protected bool isAcceptable = true;
        protected Hashtable defineReplaceHash = null;
        internal LineBase ParentLine
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }
        /// <summary>
        /// Only children already added receive the value, so set it after the tree is built.
        /// </summary>
        internal ArrayList DefineList
        {
            set
            {
                defineList = value;
                int loop, len = chileList.Count;
                for (loop=0; loop<len ; loop++)
                {
                    this[loop].DefineList = value;
                }
            }
        }
        internal Hashtable DefineReplaceHash
        {
            set
            {
                defineReplaceHash = value;
                int loop, len = chileList.Count;
                for (loop=0; loop<len; loop++)
                {
                    this[loop].DefineReplaceHash = value;
                }
            }
        }
        internal string Text
        {
            set
            {
                text = value;
            }
        }

        internal LineBase this[int index]
        {
            get
            {
                return (LineBase)chileList[index];
            }
        }
        internal int ChildCount
        {
            get
            {
                return chileList.Count;
            }
        }
        /// <summary>
        /// Setting false marks the whole subtree, and a later true on this node restores the flag
        /// for all of them.
        /// </summary>
        internal bool IsAcceptable
        {
            get
            {
                return isAcceptable;
            }
            set
            {
                isAcceptable = value;
                for (int loop=0, len=chileList.Count ; loop<len ; loop++)
                {
                    this[loop].IsAcceptable = value;
                }
            }
        }

        /// <summary>
        /// This does not set the child's ParentLine; callers must set it themselves.
        /// </summary>
        internal void AddChildLine(LineBase child)
        {
            chileList.Add(child);
        }

        internal abstract string GetProcessedText();

        internal abstract void SyntaxCheck(int lineNo);

        protected LineBase()
        {
		}
	}
}
