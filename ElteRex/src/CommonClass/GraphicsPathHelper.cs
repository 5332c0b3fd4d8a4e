/*
 * Builds a closed GraphicsPath around a rectangle, rounding the corners that a RoundStyle value
 * selects and leaving the others square. Each case adds arcs and straight lines in drawing order;
 * GraphicsPath joins each new segment to the previous end point, so the edges between corners
 * appear without being added. CloseFigure then draws the last edge back to the starting point.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

namespace ElteRex.CommonClass
{
    /// <summary>
    /// 获取圆角GraphicsPath
    /// </summary>
    public static class GraphicsPathHelper
    {
        /// <summary>
        /// 圆角GraphicsPath
        /// </summary>
        /// <param name="rect">目标矩形区域</param>
        /// <param name="radius">圆角半径</param>
        /// <param name="style">RoundStyle类型对象，指示圆角样式</param>
        /// <param name="correction">是否要消除右下角边框</param>
        public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction)
        {
            // A new path is created on every call and returned; GraphicsPath is IDisposable, so
            // the caller should dispose it.
            GraphicsPath gp = new GraphicsPath();
            // Right is X + Width, one past the last pixel column, so an inset of 1 pulls the right
            // and bottom edges inside the rectangle, e.g. X 0 and Width 100 put the right edge at
            // 99.
            int inset = (correction ? 1 : 0);
            switch (style)
            {
                case RoundStyle.None:
                    // Radius and inset are both ignored here.
                    gp.AddRectangle(rect);
                    break;
                case RoundStyle.All:
                    // Radius is passed as the arc's bounding width and height, so it acts as a
                    // diameter: radius 10 draws a curve of 5 pixels.
                    gp.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    gp.AddArc(rect.Right - radius - inset, rect.Y, radius, radius, 270, 90);
                    gp.AddArc(rect.Right - radius - inset, rect.Bottom - radius - inset, radius, radius, 0, 90);
                    gp.AddArc(rect.X, rect.Bottom - radius - inset, radius, radius, 90, 90);
                    break;
                case RoundStyle.Left:
                    gp.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    // The top and bottom edges come from the automatic joins and from CloseFigure.
                    gp.AddLine(rect.Right - inset, rect.Y, rect.Right - inset, rect.Bottom - inset);
                    gp.AddArc(rect.X, rect.Bottom - radius - inset, radius, radius, 90, 90);
                    break;
                case RoundStyle.Right:
                    gp.AddArc(rect.Right - radius - inset, rect.Y, radius, radius, 270, 90);
                    gp.AddArc(rect.Right - radius - inset, rect.Bottom - radius - inset, radius, radius, 0, 90);
                    // Drawn bottom to top so CloseFigure returns to the start of the top right
                    // arc.
                    gp.AddLine(rect.X, rect.Bottom - inset, rect.X, rect.Y);
                    break;
                case RoundStyle.Top:
                    gp.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    gp.AddArc(rect.Right - radius - inset, rect.Y, radius, radius, 270, 90);
                    // The left edge is drawn by CloseFigure, back to the start of the first arc.
                    gp.AddLine(rect.Right - inset, rect.Bottom - inset, rect.X, rect.Bottom - inset);
                    break;
                case RoundStyle.Bottom:
                    gp.AddArc(rect.Right - radius - inset, rect.Bottom - radius - inset, radius, radius, 0, 90);
                    gp.AddArc(rect.X, rect.Bottom - radius - inset, radius, radius, 90, 90);
                    // The straight top edge runs left to right, then CloseFigure closes the right
                    // side.
                    gp.AddLine(rect.X, rect.Y, rect.Right - inset, rect.Y);
                    break;
                case RoundStyle.BottomLeft:
                    gp.AddArc(rect.X, rect.Bottom - radius - inset, radius, radius, 90, 90);
                    // After the arc ends at the left side, the join runs straight up to the top
                    // left corner.
                    gp.AddLine(rect.X, rect.Y, rect.Right - inset, rect.Y);
                    gp.AddLine(rect.Right - inset, rect.Y, rect.Right - inset, rect.Bottom - inset);
                    break;
                case RoundStyle.BottomRight:
                    gp.AddArc(rect.Right - radius - inset, rect.Bottom - radius - inset, radius, radius, 0, 90);
                    // The arc ends at the bottom left area, and this line starts there and runs up
                    // the left edge.
                    gp.AddLine(rect.X, rect.Bottom - inset, rect.X, rect.Y);
                    gp.AddLine(rect.X, rect.Y, rect.Right - inset, rect.Y);
                    break;
            }
            // Without this the last edge would stay open and a fill or stroke would differ.
            gp.CloseFigure();
            return gp;
        }
    }
}
