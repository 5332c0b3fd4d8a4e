/*
 * Carries one grid list item's drawing context to an event handler: the graphics surface, bounds,
 * item and its index, all set once by the constructor.
 */
using System;
using System.Drawing;

namespace ElteRex.List.ListView
{
    public class ZenrarenGridListViewExDrawEventArgs : EventArgs
    {
        #region Public Properties

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }

        public ZenrarenGridListViewItem Item { get; private set; }

        public int ItemIndex { get; private set; }

        /// <summary>
        /// The only publicly writable property; it starts false until a handler sets it.
        /// </summary>
        public bool Handled { get; set; }

        #endregion

        #region Constructors

        public ZenrarenGridListViewExDrawEventArgs(Graphics graphics, Rectangle bounds, ZenrarenGridListViewItem item, int itemIndex)
        {
            this.Graphics = graphics;
            this.Bounds = bounds;
            this.Item = item;
            this.ItemIndex = itemIndex;
        }

        #endregion
    }

}
