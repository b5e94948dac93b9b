using System;
using System.Windows.Forms;

namespace eDeklaracjeKlasyka.Common
{
    /// <summary>
    /// TreeView adds a NodesChanged event raised from the list box notifications caught in WndProc
    /// and from ClearNodes and AddNode.
    /// </summary>
    class TreeViewEx : TreeView
    {
        // http://msdn.microsoft.com/en-us/library/cc429610.aspx
        const int LB_ADDSTRING = 0x0180;
        const int LB_INSERTSTRING = 0x0181;
        const int LB_DELETESTRING = 0x0182;
        const int LB_RESETCONTENT = 0x0184;

        /// <summary>
        /// Starts with an empty handler so the event can be raised without a null check, even when
        /// nothing is subscribed.
        /// </summary>
        EventHandler onNodesChanged = (_sender, _param) => { };
        public event EventHandler NodesChanged
        {
            add { this.onNodesChanged += value; }
            remove { this.onNodesChanged -= value; }
        }

        /// <summary>
        /// The event is raised before base.WndProc handles the message, so handlers run before the
        /// control processes the change.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (
                (m.Msg == (int)LB_ADDSTRING)
                || (m.Msg == (int)LB_INSERTSTRING)
                || (m.Msg == (int)LB_DELETESTRING)
                || (m.Msg == (int)LB_RESETCONTENT))
            {
                // emulate native listchanged event
                this.onNodesChanged(this, EventArgs.Empty);
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Optionally, you can call this function instead of
        /// TreeView.Nodes.Clear() in order to force the NodesChanged event.
        /// </summary>
        public void ClearNodes()
        {
            this.Nodes.Clear();
            // Raised with null sender and args, unlike WndProc, which passes this and
            // EventArgs.Empty; handlers must not rely on either.
            onNodesChanged(null, null);
        }

        /// <summary>
        /// Optionally, you can call this function instead of
        /// TreeView.Nodes.Add(_node) in order to force the NodesChanged event.
        /// </summary>
        public void AddNode(TreeNode _node)
        {
            this.Nodes.Add(_node);
            this.onNodesChanged(null, null);
        }
    }
}
