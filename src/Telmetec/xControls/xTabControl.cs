/*
 * A TabControl that draws its own tab headers, with an optional font, text color and back color
 * for the selected tab and another set for the other tabs, each set switched on by its own flag.
 * Every property setter invalidates the control so a change repaints at once. When the control is
 * created it switches to owner-drawn fixed tabs and hooks its DrawItem handler. That handler fills
 * each tab rectangle and centres the caption, rotating it for tabs on the left or right. The
 * nested xTab class holds a fore color, back color and bold flag tied to one control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telmetec.xControls
{
    public class xTabControl : TabControl
    {
        /// <summary>
        /// A null font or an Empty color means "not set", and drawing falls back to the page's own
        /// colors or the event's font.
        /// </summary>
        private Font _my_TabFont;
        private Color _my_TabColor;
        private Color _my_TabColorBack;
        private bool _my_TabUseColors;
        private Font _my_TabSelectedFont;
        private Color _my_TabSelectedColor;
        private Color _my_TabSelectedColorBack;
        private bool _my_TabUseSelectedColors;

        #region Properties

        [Category("xTabControl")]
        [Description("Font")]
        public Font _TabFont
        {
            get { return _my_TabFont; }
            set { _my_TabFont = value; this.Invalidate(); }
        }

        [Category("xTabControl")]
        [Description("Color")]
        public Color _TabColor
        {
            get { return _my_TabColor; }
            set { _my_TabColor = value; this.Invalidate(); }
        }

        [Category("xTabControl")]
        [Description("BackColor")]
        public Color _TabColorBack
        {
            get { return _my_TabColorBack; }
            set { _my_TabColorBack = value; this.Invalidate(); }
        }

        [Category("xTabControl")]
        [Description("Font")]
        public Font _TabSelectedFont
        {
            get { return _my_TabSelectedFont; }
            set { _my_TabSelectedFont = value; this.Invalidate(); }
        }

        [Category("xTabControl")]
        [Description("Color")]
        public Color _TabSelectedColor
        {
            get { return _my_TabSelectedColor; }
            set { _my_TabSelectedColor = value; this.Invalidate(); }
        }

        [Category("xTabControl")]
        [Description("BackColor")]
        public Color _TabSelectedColorBack
        {
            get { return _my_TabSelectedColorBack; }
            set { _my_TabSelectedColorBack = value; this.Invalidate(); }
        }

        /// <summary>
        /// DefaultValue(false) lets the designer skip writing the flag when it is off.
        /// </summary>
        [DefaultValue(false)]
        [Category("xTabControl")]
        [Description("Use Colors")]
        public bool _TabUseColors
        {
            get { return _my_TabUseColors; }
            set { _my_TabUseColors = value; this.Invalidate(); }
        }

        [DefaultValue(false)]
        [Category("xTabControl")]
        [Description("Use Colors")]
        public bool _TabUseSelectedColors
        {
            get { return _my_TabUseSelectedColors; }
            set { _my_TabUseSelectedColors = value; this.Invalidate(); }
        }

        #endregion Properties

        public xTabControl()
        {
        }

        /// <summary>
        /// Owner drawing is enabled here rather than in the constructor, after the base creation
        /// step has run.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            DrawMode = TabDrawMode.OwnerDrawFixed;
            DrawItem += new DrawItemEventHandler(xTabControl_DrawItem);
        }

        private void xTabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            TabPage tabPage = TabPages[e.Index];
            Rectangle rcTab = GetTabRect(e.Index);
            SolidBrush brushBack = null;
            SolidBrush brushText = null;
            Font fntText = null;
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            // The selected tab uses only the selected set. With _TabUseSelectedColors off it gets
            // page defaults even when _TabUseColors is on.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                if (_my_TabUseSelectedColors)
                {
                    if (_my_TabSelectedFont != null) { fntText = _my_TabSelectedFont; }
                    // Color.IsEmpty is true for an unassigned Color, so a color that was never set
                    // leaves its brush null for the fallback below.
                    if (!_my_TabSelectedColor.IsEmpty) { brushText = new SolidBrush(_my_TabSelectedColor); }
                    if (!_my_TabSelectedColorBack.IsEmpty) { brushBack = new SolidBrush(_my_TabSelectedColorBack); }
                }
            }
            else if (_my_TabUseColors)
            {
                if (_my_TabFont != null) { fntText = _my_TabFont; }
                if (!_my_TabColor.IsEmpty) { brushText = new SolidBrush(_my_TabColor); }
                if (!_my_TabColorBack.IsEmpty) { brushBack = new SolidBrush(_my_TabColorBack); }
            }

            // Fallbacks: the page's BackColor and ForeColor, and the font supplied by the event.
            if (brushBack == null) { brushBack = new SolidBrush(tabPage.BackColor); }
            if (brushText == null) { brushText = new SolidBrush(tabPage.ForeColor); }
            if (fntText == null) { fntText = e.Font; }

            //
            //  Rotate the text for vertical tabs
            //
            if (Alignment == TabAlignment.Left || Alignment == TabAlignment.Right)
            {
                float fAngle = 90f;
                // Left tabs turn text 270 degrees and right tabs 90 degrees, so the text reads
                // along the tab's long side.
                if (Alignment == TabAlignment.Left) { fAngle = 270f; }
                // Integer division: a tab 21 pixels wide has its centre at Left + 10.
                PointF ptCenter = new PointF(rcTab.Left + rcTab.Width / 2, rcTab.Top + rcTab.Height / 2);
                e.Graphics.TranslateTransform(ptCenter.X, ptCenter.Y);
                e.Graphics.RotateTransform(fAngle);
                // After moving the origin to the tab centre and rotating, the rectangle swaps
                // width and height around the origin. A 20×80 tab becomes (-40, -10, 80, 20).
                rcTab = new Rectangle(-(rcTab.Height / 2), -(rcTab.Width / 2), rcTab.Height, rcTab.Width);
            }

            e.Graphics.FillRectangle(brushBack, rcTab);
            e.Graphics.DrawString(tabPage.Text, fntText, brushText, rcTab, sf);
            // Clears the translation and rotation so they do not carry into later drawing on this
            // Graphics.
            e.Graphics.ResetTransform();

            // Only the brushes and the format made here are disposed; the fonts belong to the
            // control or the event.
            brushBack.Dispose();
            brushText.Dispose();
            sf.Dispose();
        }

        /// <summary>
        /// A small holder of fore color, back color and bold flag, plus the control it was created
        /// for.
        /// </summary>
        public class xTab
        {
            private Color _myForeColor;
            private Color _myBackColor;
            private bool _myFontBold;
            private xTabControl _myTabControl;

            /// <summary>
            /// Starts with a red fore color, bold off and an Empty back color.
            /// </summary>
            public xTab(xTabControl this_CustomTabControl)
            {
                _myTabControl = this_CustomTabControl;
                _myForeColor = Color.Red;
                _myFontBold = false;
            }

            public Color ForeColor
            {
                get { return _myForeColor; }
                set { _myForeColor = value; }
            }

            public Color BackColor
            {
                get { return _myBackColor; }
                set { _myBackColor = value; }
            }

            public bool StyleBold
            {
                get { return _myFontBold; }
                set { _myFontBold = value; }
            }

            /// <summary>
            /// Resets both colors to Empty; the bold flag and the control reference are kept.
            /// </summary>
            public void Clear()
            {
                _myForeColor = default(Color);
                _myBackColor = default(Color);
            }
        }
    }
}
