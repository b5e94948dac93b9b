using System;
using System.Windows.Forms;

namespace eDeklaracjeKlasyka.Common
{
    /// <summary>
    /// CheckedListBox adds an ItemsChanged event raised from the list box notifications caught in
    /// WndProc and from ClearItems and AddItem, as TreeViewEx does for its tree.
    /// </summary>
    class CheckedListBoxEx : CheckedListBox
    {
        // http://msdn.microsoft.com/en-us/library/cc429610.aspx
        const int LB_ADDSTRING = 0x0180;
        const int LB_INSERTSTRING = 0x0181;
        const int LB_DELETESTRING = 0x0182;
        const int LB_RESETCONTENT = 0x0184;

        EventHandler onItemsChanged = (_sender, _param) => { };
        public event EventHandler ItemsChanged
        {
            add { this.onItemsChanged += value; }
            remove { this.onItemsChanged -= value; }
        }

        protected override void WndProc(ref Message m)
        {
            if (
                (m.Msg == LB_ADDSTRING)
                || (m.Msg == LB_INSERTSTRING)
                || (m.Msg == LB_DELETESTRING)
                || (m.Msg == LB_RESETCONTENT))
            {
                // emulate native listchanged event
                this.onItemsChanged(this, EventArgs.Empty);
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Optionally, you can call this function instead of
        /// CheckedListBox.Items.Clear() in order to force the ItemsChanged event.
        /// </summary>
        public void ClearItems()
        {
            this.Items.Clear();
            onItemsChanged(null, null);
        }

        /// <summary>
        /// Optionally, you can call this function instead of
        /// CheckedListBox.Items.Add(_item) in order to force the ItemsChanged event.
        /// </summary>
        public void AddItem(object _item)
        {
            this.Items.Add(_item);
            this.onItemsChanged(null, null);
        }
    }
}
