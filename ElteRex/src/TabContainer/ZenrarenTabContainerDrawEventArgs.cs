/*
 * Packages what is needed to paint one tab (drawing surface, target rectangle, the tab and its
 * index) and passes it to event handlers.
 */
namespace ElteRex.TabContainer
{
    using System;
    using System.Drawing;
    public class ZenrarenTabContainerDrawEventArgs : EventArgs
    {
        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public ZenrarenTab Item { get; private set; }
        public int ItemIndex { get; private set; }
        /// <summary>
        /// This is the only property with a public setter, so a handler can write a value back to
        /// whoever raised the event.
        /// </summary>
        public bool Handled { get; set; }

        /// <summary>
        /// Handled is not assigned here, so it starts as false.
        /// </summary>
        public ZenrarenTabContainerDrawEventArgs(Graphics graphics, Rectangle bounds, ZenrarenTab item, int itemIndex)
        {
            Graphics = graphics;
            Bounds = bounds;
            Item = item;
            ItemIndex = itemIndex;
        }
    }
}
