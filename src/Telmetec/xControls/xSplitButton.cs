/*
 * Draws a drop-down arrow on a Button and, on click, opens the ContextMenuStrip in
 * _DropDowOpenMenu or, if none is set, the Form in _DropDowOpenForm just below the button.
 * OnMouseUp records whether the release point lies in the arrow strip. OnClick, which the base
 * calls during that same mouse-up, reads that record to choose between opening the drop-down and a
 * plain Click. Setters of the drawn properties call Invalidate so that a change repaints at once.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telmetec.xControls
{
    /// <summary>
    /// A Button that opens a ContextMenuStrip, or else a Form, under itself. As a split button only
    /// the arrow strip opens it, and the rest of the face clicks as a plain button.
    /// </summary>
    [ToolboxBitmap(typeof(Button))]
    public class xSplitButton : Button
    {

        #region " USER-DEFINED PROPERTIES "

        [Category("xSplitButton"),
        Description("Corner of the drop-down arrow; its side holds the arrow strip")]
        public ContentAlignment _ArrowAlign
        {
            get { return _my_ArrowAlign; }
            set { _my_ArrowAlign = value; Invalidate(); }
        }
        /// <summary>
        /// Only the three Left values put the arrow strip on the left; the Center values count as
        /// the right side for hit-testing and for the split line.
        /// </summary>
        private ContentAlignment _my_ArrowAlign = ContentAlignment.BottomRight;


        [Category("xSplitButton"),
        Description("Width of the arrow strip that opens the drop-down when _SplitButton is true")]
        public int _ArrowButtonWidth
        {
            get { return _my_ArrowButtonWidth; }
            set { _my_ArrowButtonWidth = value; Invalidate(); }
        }
        /// <summary>
        /// Used both for hit-testing and for placing the split line and the centred arrow when
        /// _SplitButton is true.
        /// </summary>
        private int _my_ArrowButtonWidth = 20;


        [Category("xSplitButton"),
        Description("Form shown under the button when no menu is set")]
        public Form _DropDowOpenForm
        {
            get { return _my_DropDowOpenForm; }
            set { _my_DropDowOpenForm = value; }
        }
        /// <summary>
        /// Used only when _DropDowOpenMenu is null; shown modeless and moved to just below the
        /// button each time it opens.
        /// </summary>
        private Form _my_DropDowOpenForm;


        [Category("xSplitButton"),
        Description("Menu opened under the button")]
        public ContextMenuStrip _DropDowOpenMenu
        {
            get { return _my_DropDowOpenMenu; }
            set { _my_DropDowOpenMenu = value; }
        }
        private ContextMenuStrip _my_DropDowOpenMenu;


        [DefaultValue(HorizontalAlignment.Right),
        Category("xSplitButton"),
        Description("Left: the drop-down's left edge at the button's left; Right: its right edge at the button's right")]
        public HorizontalAlignment _OpenAlign
        {
            get { return _my_OpenAlign; }
            set { _my_OpenAlign = value; }
        }
        private HorizontalAlignment _my_OpenAlign = HorizontalAlignment.Right;


        [Category("xSplitButton"),
        Description("True: only the arrow strip opens the drop-down, the rest raises Click")]
        public bool _SplitButton
        {
            get { return _my_SplitButton; }
            set { _my_SplitButton = value; Invalidate(); }
        }
        private bool _my_SplitButton = false;


        [Category("xSplitButton"),
        Description("Color of the text, Empty for the usual one")]
        public Color _TextColor
        {
            // Empty gives ForeColor back to its ambient value.
            get { return _my_TextColor; }
            set { _my_TextColor = value; ForeColor = value; Invalidate(); }
        }
        private Color _my_TextColor = new Color();


        [Category("xSplitButton"),
        Description("Font of the text, null for the usual one")]
        public Font _TextFont
        {
            // null gives Font back to its ambient value.
            get { return _my_TextFont; }
            set { _my_TextFont = value; Font = value; Invalidate(); }
        }
        private Font _my_TextFont;

        #endregion

        /// <summary>
        /// Whether the mouse was released over the arrow strip; OnMouseUp holds it true only while
        /// the base is raising Click.
        /// </summary>
        private bool _bArrowHit = false;

        public xSplitButton()
            : base()
        {
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // The base raises Click from here, without the position: it is kept for OnClick.
            _bArrowHit = Is_ArrowStrip(mevent.Location);
            base.OnMouseUp(mevent);
            // Reset so that a Click raised without the mouse, from the keyboard or PerformClick,
            // sees false: in split mode it clicks plainly, otherwise it opens the drop-down.
            _bArrowHit = false;
        }

        protected override void OnClick(System.EventArgs e)
        {
            if (_my_SplitButton && !_bArrowHit)
            {
                base.OnClick(e);
                return;
            }
            // With nothing to open, the button clicks as any other.
            if (!Show_DropDown())
            {
                base.OnClick(e);
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            // Drawn after the base so that the button's face does not paint over the arrow.
            Paint_Arrow(pevent.Graphics);
        }

        private bool Is_ArrowLeft()
        {
            return (_my_ArrowAlign == ContentAlignment.TopLeft) || (_my_ArrowAlign == ContentAlignment.MiddleLeft) || (_my_ArrowAlign == ContentAlignment.BottomLeft);
        }

        /// <summary>
        /// The strip is _ArrowButtonWidth wide, on the side of the arrow.
        /// </summary>
        private bool Is_ArrowStrip(Point this_Point)
        {
            if (Is_ArrowLeft())
            {
                return this_Point.X < _my_ArrowButtonWidth;
            }
            // Example: Width 100 and strip 20 give a hit for X 80 and more; on the left, X 0 to
            // 19.
            return this_Point.X >= Width - _my_ArrowButtonWidth;
        }

        /// <summary>
        /// Opens the menu, or else the form, under the button, aligned as _OpenAlign says.
        /// </summary>
        private bool Show_DropDown()
        {
            bool bRight = (_my_OpenAlign == HorizontalAlignment.Right);
            if (_my_DropDowOpenMenu != null)
            {
                if (bRight)
                {
                    // BelowLeft with the anchor at the bottom-right corner makes the menu grow
                    // leftwards, so its right edge meets the button's right edge.
                    _my_DropDowOpenMenu.Show(this, new Point(Width, Height), ToolStripDropDownDirection.BelowLeft);
                }
                else
                {
                    _my_DropDowOpenMenu.Show(this, new Point(0, Height), ToolStripDropDownDirection.BelowRight);
                }
                return true;
            }
            if (_my_DropDowOpenForm != null)
            {
                // Unlike the menu, a Form is placed in screen coordinates, so the button's
                // bottom-left corner is converted first.
                Point ptOpen = PointToScreen(new Point(0, Height));
                if (bRight)
                {
                    // Example: a 100-wide button and a 250-wide form shift X by -150, which lines
                    // up both right edges.
                    ptOpen.X += Width - _my_DropDowOpenForm.Width;
                }
                // Without Manual, Show would apply the form's own StartPosition and ignore the
                // Location set next.
                _my_DropDowOpenForm.StartPosition = FormStartPosition.Manual;
                _my_DropDowOpenForm.Location = ptOpen;
                _my_DropDowOpenForm.Show();
                return true;
            }
            return false;
        }

        /// <summary>
        /// A small down arrow in the _ArrowAlign corner; a split button also gets a line along its
        /// arrow strip, with the arrow centred in it.
        /// </summary>
        private void Paint_Arrow(Graphics this_Graphics)
        {
            // The arrow is a triangle 8 pixels wide and 4 high, kept 4 pixels from the chosen
            // edges.
            const int cArrow = 8;
            const int cPadding = 4;
            int iLeft;
            int iTop;

            switch (_my_ArrowAlign)
            {
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    iLeft = (Width - cArrow) / 2;
                    break;
                default:
                    iLeft = Is_ArrowLeft() ? cPadding : Width - cArrow - cPadding;
                    break;
            }
            switch (_my_ArrowAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    iTop = cPadding;
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    // Example: Height 30 gives (30 - 4) / 2 = 13, so the 4-pixel-high triangle
                    // spans rows 13 to 17, centred.
                    iTop = (Height - cArrow / 2) / 2;
                    break;
                default:
                    // Height 30 gives 22, which leaves the triangle's tip 4 pixels above the
                    // bottom edge.
                    iTop = Height - cArrow / 2 - cPadding;
                    break;
            }

            Color colArrow = Enabled ? ForeColor : SystemColors.GrayText;
            if (_my_SplitButton)
            {
                int iLine = Is_ArrowLeft() ? _my_ArrowButtonWidth : Width - _my_ArrowButtonWidth;
                using (Pen penLine = new Pen(SystemColors.ControlDark))
                {
                    this_Graphics.DrawLine(penLine, iLine, cPadding, iLine, Height - cPadding);
                }
                // In split mode the arrow is centred in the strip whatever the horizontal
                // alignment: Width 100 and strip 20 give 80 + 6 = 86 on the right and 0 + 6 = 6 on
                // the left.
                iLeft = (Is_ArrowLeft() ? 0 : iLine) + (_my_ArrowButtonWidth - cArrow) / 2;
            }
            using (Brush brArrow = new SolidBrush(colArrow))
            {
                this_Graphics.FillPolygon(brArrow, new Point[] {
                    new Point(iLeft, iTop),
                    new Point(iLeft + cArrow, iTop),
                    new Point(iLeft + cArrow / 2, iTop + cArrow / 2) });
            }
        }
    }
}
