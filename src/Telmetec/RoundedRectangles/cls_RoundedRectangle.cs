/*
 * Fills and outlines a rectangle whose chosen corners are rounded, using a GDI+ path. The Color
 * overload only wraps the fill colour in a brush and calls the Brush overload. The caller's pen
 * gets round start and end caps as a side effect, and the clamped corner radius is written back
 * through the ref argument.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telmetec.RoundedRectangles
{
    public static class cls_RoundedRectangle
    {
        #region  Rounded Rectangle 
        public static void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, ref int CornerRadius, Pen DrawPen, Brush brush, RectangleCorners corners = RectangleCorners.All)
        {
            int strokeOffset = 0;
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            Pen l_PenMade = null;

            DrawPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
            DrawPen.EndCap = DrawPen.StartCap;

            // Pens wider than 1 px are kept inside the bounds: the rectangle is inset by half the
            // rounded-up width, and shrunk by that width less one. For a 3 px pen on (0,0,100,50):
            // ds 3, offset 1, half 1, giving (1,1,98,48).
            if (DrawPen.Width > 1)
            {
                int ds = (int)Math.Ceiling(DrawPen.Width);
                int sd = ds;
                strokeOffset = 0;

                if (ds > 1)
                {
                    strokeOffset = 1;
                }
                ds = (ds / 2);

                Bounds = new Rectangle((Bounds.X + ds), (Bounds.Y + ds), (Bounds.Width - sd + strokeOffset), (Bounds.Height - sd + strokeOffset));
            }

            // A zero radius skips the path and draws a plain filled and outlined rectangle.
            if (CornerRadius == 0)
            {
                path.Dispose();
                gfx.FillRectangle(brush, Bounds);
                // A zero-width or empty-colour pen is replaced by a 1 px pen of the fill brush, so
                // the outline matches the fill. That pen is made here, and disposed here.
                if (((DrawPen.Width == 0) || DrawPen.Color.IsEmpty))
                {
                    DrawPen = l_PenMade = new Pen(brush, 1);
                }
                gfx.DrawRectangle(DrawPen, Bounds);
                if (l_PenMade != null) l_PenMade.Dispose();
                return;
            }

            // make sure corner radius isn't larger than the rectangle.
            if (CornerRadius > Bounds.Height)
            {
                // The clamp lands in the caller's variable; for example, radius 80 on a 98x48
                // rectangle becomes 48 and stays 48 after the call.
                CornerRadius = Bounds.Height;
            }
            if (CornerRadius > Bounds.Width)
            {
                CornerRadius = Bounds.Width;
            }

            // CornerRadius is the side of each arc's bounding square, so the curve's own radius is
            // half of it. Square corners use that half as the length of their two edge stubs so
            // they meet the neighbouring arcs. With 20, a rounded top-left runs from (X, Y+10) to
            // (X+10, Y), and a square one draws (X, Y+10) to (X, Y) to (X+10, Y).
            int widthOfCorner = (CornerRadius / 2);

            // Corners are added clockwise from the top left, each tested as a flag bit of corners,
            // so Top rounds both upper corners and None leaves all four square.
            path.StartFigure();
            // Top Left corner
            if ((RectangleCorners.TopLeft & corners) == RectangleCorners.TopLeft)
            {
                // GDI+ angles run clockwise from the x axis, so a start of 180 with a 90 sweep
                // traces the top-left quarter; the other corners start at 270, 0 and 90, keeping
                // the figure clockwise.
                path.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
            }
            else
            {
                path.AddLine(Bounds.X, Bounds.Y + widthOfCorner, Bounds.X, Bounds.Y);
                path.AddLine(Bounds.X, Bounds.Y, Bounds.X + widthOfCorner, Bounds.Y);
            }


            // Top Right corner
            if ((RectangleCorners.TopRight & corners) == RectangleCorners.TopRight)
            {
                path.AddArc((Bounds.X + Bounds.Width) - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
            }
            else
            {
                path.AddLine(Bounds.X + Bounds.Width - widthOfCorner, Bounds.Y, Bounds.X + Bounds.Width, Bounds.Y);
                path.AddLine(Bounds.X + Bounds.Width, Bounds.Y, Bounds.X + Bounds.Width, Bounds.Y + widthOfCorner);
            }


            // Bottom Right corner
            if ((RectangleCorners.BottomRight & corners) == RectangleCorners.BottomRight)
            {
                path.AddArc((Bounds.X + Bounds.Width) - CornerRadius, (Bounds.Y + Bounds.Height) - CornerRadius, CornerRadius, CornerRadius, 0, 90);
            }
            else
            {
                path.AddLine(Bounds.X + Bounds.Width, Bounds.Y + Bounds.Height - widthOfCorner, Bounds.X + Bounds.Width, Bounds.Y + Bounds.Height);
                path.AddLine(Bounds.X + Bounds.Width, Bounds.Y + Bounds.Height, Bounds.X + Bounds.Width - widthOfCorner, Bounds.Y + Bounds.Height);
            }

            // Bottom Left corner
            if ((RectangleCorners.BottomLeft & corners) == RectangleCorners.BottomLeft)
            {
                path.AddArc((Bounds.X), (Bounds.Y + Bounds.Height) - CornerRadius, CornerRadius, CornerRadius, 90, 90);
            }
            else
            {
                path.AddLine(Bounds.X + widthOfCorner, Bounds.Y + Bounds.Height, Bounds.X, Bounds.Y + Bounds.Height);
                path.AddLine(Bounds.X, Bounds.Y + Bounds.Height, Bounds.X, Bounds.Y + Bounds.Height - widthOfCorner);
            }
            // Closing the figure adds the left edge, from the bottom-left corner back to the
            // start, so fill and outline cover the whole shape.
            path.CloseAllFigures();

            gfx.FillPath(brush, path);

            // Same 1 px fill-brush pen fallback as the zero-radius case.
            if (((DrawPen.Width == 0) || DrawPen.Color.IsEmpty))
            {
                DrawPen = l_PenMade = new Pen(brush, 1);
            }
            gfx.DrawPath(DrawPen, path);
            if (l_PenMade != null) l_PenMade.Dispose();
            path.Dispose();
        }


        /// <summary>
        /// The ref radius is passed straight through, so a clamp in the Brush overload reaches this
        /// caller's variable too.
        /// </summary>
        public static void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, ref int CornerRadius, Pen DrawPen, Color FillColor, RectangleCorners corners = RectangleCorners.All)
        {
            // A new SolidBrush is created on each call from FillColor, and disposed after it.
            using (SolidBrush l_Brush = new SolidBrush(FillColor))
            {
                DrawRoundedRectangle(gfx, Bounds, ref CornerRadius, DrawPen, l_Brush, corners);
            }
        }
        #endregion

        /// <summary>
        /// Flag values, one bit per corner; Top, Bottom, Left, Right and All are unions of them,
        /// and None rounds no corner.
        /// </summary>
        public enum RectangleCorners
        {
            None = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 4,
            BottomRight = 8,
            Top = TopLeft | TopRight,
            Bottom = BottomLeft | BottomRight,
            Left = TopLeft | BottomLeft,
            Right = TopRight | BottomRight,
            All = BottomLeft | BottomRight | TopRight | TopLeft,
        }
    }

}
