/*
 * A check box drawn as a toggle button, with separate ON and OFF text, text position, font, text
 * colour and back colour chosen from Checked. Checking it, or setting a back-colour property,
 * calls Set_BackColor, which copies the matching colour into BackColor; every setter invalidates
 * so the next paint uses the new value. OnPaint lets the base button draw first, then Paint_OnOff
 * draws the state text on top, at a point taken from the alignment and padding. An empty colour or
 * a null font falls back to the control's own BackColor, ForeColor or Font.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telmetec.xControls
{
    public class xCheckBox : CheckBox
    {

        #region " USER-DEFINED PROPERTIES "

        #region " Must Be Redeclared "

        /// <summary>
        /// Drawn by Paint_OnOff, over the base painting, while Checked is true.
        /// </summary>
        [DefaultValue(""),
        Category("xCheckBox"),
        Description("Text displayed when checkbox is ON")]
        public string _TextON
        {
            get { return _my_TextON; }
            set { _my_TextON = value; Invalidate (); }
        }
        private string _my_TextON = "";


        [DefaultValue(""),
        Category("xCheckBox"),
        Description("Text displayed when checkbox is OFF")]
        public string _TextOFF
        {
            get { return _my_TextOFF; }
            set { _my_TextOFF = value; Invalidate(); }
        }
        private string _my_TextOFF = "";


        [Category("xCheckBox"),
        Description("BackColor ON")]
        public Color _BackColorON
        {
            get { return _my_BackColorON; }
            set
            {
                _my_BackColorON = value;

                Set_BackColor();

                Invalidate();
            }
        }
        /// <summary>
        /// new Color() is Color.Empty, which Set_BackColor takes as leaving BackColor unchanged.
        /// </summary>
        private Color _my_BackColorON = new Color();


        [Category("xCheckBox"),
        Description("BackColor OFF")]
        public Color _BackColorOFF
        {
            get { return _my_BackColorOFF; }
            set
            {
                _my_BackColorOFF = value;

                Set_BackColor();

                Invalidate();
            }
        }
        private Color _my_BackColorOFF = new Color();


        [Category("xCheckBox"),
                Description("Color ON")]
        public Color _ColorON
        {
            get { return _my_ColorON; }
            set { _my_ColorON = value; Invalidate(); }
        }
        /// <summary>
        /// When empty, the state text uses ForeColor; a disabled control draws LightGray whatever
        /// is set here.
        /// </summary>
        private Color _my_ColorON = new Color();


        [Category("xCheckBox"),
                Description("Color OFF")]
        public Color _ColorOFF
        {
            get { return _my_ColorOFF; }
            set { _my_ColorOFF = value; Invalidate(); }
        }
        private Color _my_ColorOFF = new Color();
        #endregion

        #region " Extra "

        /// <summary>
        /// Where the ON text is anchored; Paint_OnOff maps each of the nine values to a point and a
        /// StringFormat.
        /// </summary>
        [DefaultValue(ContentAlignment.MiddleRight), 
        Category("xCheckBox"),
        Description("Position of Text displayed when checkbox is ON")]
        public ContentAlignment _TextAlignON
        {
            get { return _my_TextAlignON; }
            set { _my_TextAlignON = value; Invalidate(); }
        }
        private ContentAlignment _my_TextAlignON = ContentAlignment.MiddleRight;

        [DefaultValue(ContentAlignment.MiddleRight),
        Category("xCheckBox"),
        Description("Position of Text displayed when checkbox is OFF")]
         public ContentAlignment _TextAlignOFF
         {
             get { return _my_TextAlignOFF; }
             set { _my_TextAlignOFF = value; Invalidate(); }
         }
         private ContentAlignment _my_TextAlignOFF = ContentAlignment.MiddleRight;

        [Category("xCheckBox"),
        Description("Font Text displayed when checkbox is ON")]
        public Font _FontON
        {
            get { return _my_FontON; }
            set { _my_FontON = value; Invalidate(); }
        }
        /// <summary>
        /// Null until set; Paint_OnOff then draws with the control's Font.
        /// </summary>
        private Font _my_FontON;


        [Category("xCheckBox"),
        Description("Font Text displayed when checkbox is OFF")]
        public Font _FontOFF
        {
            get { return _my_FontOFF; }
            set { _my_FontOFF = value; Invalidate(); }
        }
        private Font _my_FontOFF;


        [DefaultValue(3),
        Category("xCheckBox"),
        Description("Padding used on displayed Text")]
        public int _Padding
        {
            get { return _my_Padding; }
            set { _my_Padding = value; Invalidate(); }
        }
        /// <summary>
        /// Distance in pixels kept from the edges on any axis that is not centred; for example,
        /// TopLeft with 3 anchors the text at (3,3).
        /// </summary>
        private int _my_Padding = 3;

        #endregion

        #endregion
        public xCheckBox()
            : base()
        {
        }

        /// <summary>
        /// Anchor point for the state text, recomputed on each paint from the alignment, the
        /// control size and the padding.
        /// </summary>
        private int _iLeft;
        private int _iTop;
        /// <summary>
        /// After base setup, Appearance is forced to Button; OnAppearanceChanged keeps it there
        /// afterwards.
        /// </summary>
        protected override void OnCreateControl()
        {
            //To draw text and shapes on top of background, we need this style set.
            SetStyle(ControlStyles.UserPaint, true);
            base.OnCreateControl();
            base.Appearance = Appearance.Button;
        }

        protected override void OnPaint(PaintEventArgs pEvent)
        {
            //First, let the control draw normally 
            base.OnPaint(pEvent);
            Paint_OnOff(pEvent);
        }

        /// <summary>
        /// Any change to Appearance is turned back to Button before base raises the change event.
        /// </summary>
        protected override void OnAppearanceChanged(System.EventArgs e)
        {
            base.Appearance = Appearance.Button;
            base.OnAppearanceChanged(e);
        }

        protected override void OnCheckedChanged(System.EventArgs e)
        {
            // The back colour is switched before base raises CheckedChanged, so handlers already
            // see the new colour.
            Set_BackColor();

            base.OnCheckedChanged(e);
        }

        /// <summary>
        /// Only a non-empty colour is copied. With OFF left empty, the ON colour stays after
        /// unchecking, since the earlier BackColor is never restored here.
        /// </summary>
        private void Set_BackColor()
        {
            if (Checked)
            {
                if (!_my_BackColorON.IsEmpty)
                {
                    BackColor = _my_BackColorON;
                }
            }
            else
            {
                if (!_my_BackColorOFF.IsEmpty)
                {
                    BackColor = _my_BackColorOFF;
                }
            }
        }

        private void Paint_OnOff(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            StringFormat format = new StringFormat();
            ContentAlignment alignText;

            // Centred defaults, replaced by whichever case of the switch below matches.
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            if (Checked)
            {
                alignText = _my_TextAlignON;
            }
            else
            {
                alignText = _my_TextAlignOFF;
            }

            // With a point as layout, StringFormat alignment says which side of the text sits on
            // the point. For MiddleRight on a 120x30 control with padding 3, the point is
            // (117,15), and Far/Center put the text's right end at x 117, centred at y 15.
            switch (alignText)
            {
                case ContentAlignment.BottomCenter:
                    // Bottom alignments anchor at Height minus padding with LineAlignment Far, so
                    // the text's bottom sits padding pixels above the lower edge: height 30 and
                    // padding 3 give y 27.
                    _iTop = Height - _my_Padding;
                    _iLeft = Width / 2;
                    format.LineAlignment = StringAlignment.Far;
                    format.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomLeft:
                    _iTop = Height - _my_Padding;
                    _iLeft = _my_Padding;
                    format.LineAlignment = StringAlignment.Far;
                    format.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.BottomRight:
                    _iTop = Height - _my_Padding;
                    _iLeft = Width - _my_Padding;
                    format.LineAlignment = StringAlignment.Far;
                    format.Alignment = StringAlignment.Far;
                    break;
                case ContentAlignment.MiddleCenter:
                    // Centred axes ignore padding and use half the size, rounded down by integer
                    // division; for example, width 121 gives x 60.
                    _iTop = Height / 2;
                    _iLeft = Width / 2;
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleLeft:
                    _iTop = Height / 2;
                    _iLeft = _my_Padding;
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.MiddleRight:
                    _iTop = Height / 2;
                    _iLeft = Width - _my_Padding;
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Far;
                    break;
                case ContentAlignment.TopCenter:
                    _iTop = _my_Padding;
                    _iLeft = Width / 2;
                    format.LineAlignment = StringAlignment.Near;
                    format.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopLeft:
                    _iTop = _my_Padding;
                    _iLeft = _my_Padding;
                    format.LineAlignment = StringAlignment.Near;
                    format.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopRight:
                    _iTop = _my_Padding;
                    _iLeft = Width - _my_Padding;
                    format.LineAlignment = StringAlignment.Near;
                    format.Alignment = StringAlignment.Far;
                    break;
            }

            Brush brushText = new SolidBrush(this.ForeColor);

            string sText = "";
            Font fntText;
            if (Checked)
            {
                sText = _my_TextON;
                fntText = _my_FontON;
            }
            else
            {
                sText = _my_TextOFF;
                fntText = _my_FontOFF;
            }

            if (fntText == null)
            {
                fntText = this.Font;
            }

            // A disabled control always draws LightGray text, overriding the per-state colours. The
            // brush made above is replaced below, so it is disposed first.
            brushText.Dispose();
            if (!Enabled)
            {
                brushText = new SolidBrush(Color.LightGray);
            }
            else if (Checked)
            {
                // With no ON colour set, the text uses ForeColor, like the base control.
                if (_my_ColorON.IsEmpty)
                {
                    brushText = new SolidBrush(this.ForeColor);
                }
                else
                {
                    brushText = new SolidBrush(_my_ColorON);
                }
            }
            else
            {
                if (_my_ColorOFF.IsEmpty)
                {
                    brushText = new SolidBrush(this.ForeColor);
                }
                else
                {
                    brushText = new SolidBrush(_my_ColorOFF);
                }
            }
            // Draws the state text over what base.OnPaint already drew; an empty string draws
            // nothing.
            graphics.DrawString(sText, fntText, brushText, _iLeft, _iTop, format);
            // Brush and format are made on every paint and disposed here. The font is borrowed
            // from a property or the control, so it is not disposed.
            brushText.Dispose();
            format.Dispose();
        }
    }
}
