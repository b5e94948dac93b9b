using System;
using System.Windows.Forms;

namespace eDeklaracjeKlasyka.Common
{
    /// <summary>
    /// TreeView adds a NodesChanged event raised from the tree view insert and delete messages
    /// caught in WndProc and from ClearNodes and AddNode.
    /// </summary>
    class TreeViewEx : TreeView
    {
        // tree view messages (commctrl.h)
        const int TVM_INSERTITEMA = 0x1100;
        const int TVM_DELETEITEM = 0x1101;
        const int TVM_INSERTITEMW = 0x1132;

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
                (m.Msg == TVM_INSERTITEMA)
                || (m.Msg == TVM_INSERTITEMW)
                || (m.Msg == TVM_DELETEITEM))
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
