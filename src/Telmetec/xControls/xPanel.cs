/*
 * Draws a panel whose background is either a filled rounded rectangle or a single edge line, then
 * places an optional image and a list of text labels on top of it. Each OnPaint follows a fixed
 * order: it builds the border pen and fill brush, computes the corner flags, draws the shape,
 * moves and sizes a child PictureBox that shows the image, and draws each visible label with text,
 * storing each label's box so _GetLabelClicked can hit test it later. Clicks, paints and mouse
 * actions on the PictureBox are raised again as the panel's own image events, with the panel as
 * sender. Labels live in a nested CollectionBase subclass that gives each added label a back
 * reference to the panel, so changes to labels and to the collection repaint it. Ratio size mode
 * ties the panel's width and height to the image aspect ratio through _SizeWidth and _SizeHeight.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using Telmetec.RoundedRectangles;
using System.Drawing.Drawing2D;

namespace Telmetec.xControls
{
    #region CLASS XPANEL

    /// <summary>
    /// A WinForms Panel that paints its own shape, image and labels. OnPaint forces the control's
    /// own BackColor to transparent and its BorderStyle to none on every paint, so its look comes
    /// only from the underscored properties below.
    /// </summary>
    public class xPanel : System.Windows.Forms.Panel
    {
        #region ENUMERATION

        /// <summary>
        /// How Paint_Image sizes the image. Zoom scales it by _ImageSizeZoom percent, then steps
        /// down one percent at a time until it fits the client area. Fit finds the largest whole
        /// percent that stays under _ImageSizeFit percent of the padded area. Ratio gives the
        /// padded area to the picture box and lets the panel's own size follow the image
        /// proportions.
        /// </summary>
        public enum ENUM_SizeMode
        {
            Zoom,
            Fit,
            Ratio,
        }

        /// <summary>
        /// Chooses what OnPaint draws behind the image and text: None draws no shape, FullShape
        /// draws a filled rounded rectangle with a border, and each Line value draws one edge of
        /// the client area with the border pen and no fill.
        /// </summary>
        public enum ENUM_TypeShape
        {
            None,
            FullShape,
            LineTop,
            LineLeft,
            LineRight,
            LineBottom
        }

        #endregion

        #region EVENTS

        /// <summary>
        /// The image events use custom add and remove accessors over private delegate fields, and
        /// the On methods raise them with the panel, not the picture box, as sender.
        /// </summary>
        public delegate void ImagePaintedHandler(object sender, PropertyImageEventArgs e);
        private ImagePaintedHandler _ImagePaintedEventHandler = null;
        [Category("Action"), Description("Image is painted control")]
        public event ImagePaintedHandler _ImagePainted
        {
            add { _ImagePaintedEventHandler += value; }
            remove { _ImagePaintedEventHandler -= value; }
        }
        /// <summary>
        /// Raised from the picture box Paint handler; the rectangle it carries is the one
        /// Paint_Image stored on the panel's latest paint.
        /// </summary>
        protected virtual void OnImagePainted(object sender, PropertyImageEventArgs e)
        {
            // if nobody is registered, this will be null
            if (_ImagePaintedEventHandler != null)
                _ImagePaintedEventHandler(sender, e);
        }

        public delegate void ImageClickHandler(object sender, PropertyImageEventArgs e);
        private ImageClickHandler _ImageClickEventHandler = null;
        [Category("Action"), Description("Image is clicked")]
        public event ImageClickHandler _ImageClick
        {
            add { _ImageClickEventHandler += value; }
            remove { _ImageClickEventHandler -= value; }
        }
        protected virtual void OnImageClick(object sender, PropertyImageEventArgs e)
        {
            // if nobody is registered, this will be null
            if (_ImageClickEventHandler != null)
                _ImageClickEventHandler(sender, e);
        }

        public delegate void ImageDoubleClickHandler(object sender, PropertyImageEventArgs e);
        private ImageDoubleClickHandler _ImageDoubleClickEventHandler = null;
        [Category("Action"), Description("Image is double-clicked")]
        public event ImageDoubleClickHandler _ImageDoubleClick
        {
            add { _ImageDoubleClickEventHandler += value; }
            remove { _ImageDoubleClickEventHandler -= value; }
        }
        protected virtual void OnImageDoubleClick(object sender, PropertyImageEventArgs e)
        {
            // if nobody is registered, this will be null
            if (_ImageDoubleClickEventHandler != null)
                _ImageDoubleClickEventHandler(sender, e);
        }

        /// <summary>
        /// The mouse events pass the picture box's MouseEventArgs through unchanged, so their
        /// coordinates are relative to the picture box, not to the panel.
        /// </summary>
        public delegate void ImageMouseDownHandler(object sender, MouseEventArgs e);
        private ImageMouseDownHandler _ImageMouseDownEventHandler = null;
        [Category("Action"), Description("Mouse Down on the image")]
        public event ImageMouseDownHandler _ImageMouseDown
        {
            add { _ImageMouseDownEventHandler += value; }
            remove { _ImageMouseDownEventHandler -= value; }
        }
        protected virtual void OnImageMouseDown(object sender, MouseEventArgs e)
        {
            // if nobody is registered, this will be null
            if (_ImageMouseDownEventHandler != null)
                _ImageMouseDownEventHandler(sender, e);
        }
        
        public delegate void ImageMouseMoveHandler(object sender, MouseEventArgs e);
        private ImageMouseMoveHandler _ImageMouseMoveEventHandler = null;
        [Category("Action"), Description("Mouse Move on the image")]
        public event ImageMouseMoveHandler _ImageMouseMove
        {
            add { _ImageMouseMoveEventHandler += value; }
            remove { _ImageMouseMoveEventHandler -= value; }
        }
        protected virtual void OnImageMouseMove(object sender, MouseEventArgs e)
        {
            // if nobody is registered, this will be null
            if (_ImageMouseMoveEventHandler != null)
                _ImageMouseMoveEventHandler(sender, e);
        }

        public delegate void ImageMouseUpHandler(object sender, MouseEventArgs e);
        private ImageMouseUpHandler _ImageMouseUpEventHandler = null;
        [Category("Action"), Description("Mouse Up on the image")]
        public event ImageMouseUpHandler _ImageMouseUp
        {
            add { _ImageMouseUpEventHandler += value; }
            remove { _ImageMouseUpEventHandler -= value; }
        }
        protected virtual void OnImageMouseUp(object sender, MouseEventArgs e)
        {
            // if nobody is registered, this will be null
            if (_ImageMouseUpEventHandler != null)
                _ImageMouseUpEventHandler(sender, e);
        }

        public delegate void ImageMouseDoubleClickHandler(object sender, MouseEventArgs e);
        private ImageMouseDoubleClickHandler _ImageMouseDoubleClickEventHandler = null;
        [Category("Action"), Description("Mouse Down on the image")]
        public event ImageMouseDoubleClickHandler _ImageMouseDoubleClick
        {
            add { _ImageMouseDoubleClickEventHandler += value; }
            remove { _ImageMouseDoubleClickEventHandler -= value; }
        }
        protected virtual void OnImageMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // if nobody is registered, this will be null
            if (_ImageMouseDoubleClickEventHandler != null)
                _ImageMouseDoubleClickEventHandler(sender, e);
        }

        #endregion

        #region VARIABLES

        /// <summary>
        /// Corner radius for the full shape; on each paint it is copied into a local before being
        /// handed by reference to the rounded rectangle routine.
        /// </summary>
        private int _my_CornerRadius = 20;
        private int _saveWidth = -1;
        private int _saveHeight = -1;
        private Color _my_BorderColor = Color.Black;
        private int _my_BorderWidth = 0;
        /// <summary>
        /// Get_Corners recomputes this from the four corner flags on each paint that draws a shape.
        /// Paint_Text also uses it for label backgrounds, so labels get the corner set from the
        /// last shape paint.
        /// </summary>
        private cls_RoundedRectangle.RectangleCorners _my_Corners = cls_RoundedRectangle.RectangleCorners.All;
        private bool _my_CornerIsTopLeft = true;
        private bool _my_CornerIsTopRight = true;
        private bool _my_CornerIsBottomRight = true;
        private bool _my_CornerIsBottomLeft = true;
        private bool _my_BackColorUseGradient = false;
        /// <summary>
        /// Fill colour of the shape, kept apart from Control.BackColor, which OnPaint pins to
        /// transparent.
        /// </summary>
        private Color _my_BackColor = new Color();
        private Color _my_BackColorGradient = new Color();
        private LinearGradientMode _my_GradientMode = LinearGradientMode.Vertical;
        /// <summary>
        /// Percentages given to ControlPaint.Light and Dark when the gradient colours are computed
        /// automatically; a negative dark index switches the dark end to Light.
        /// </summary>
        private float _my_GradientAdjustIndexLight = 0.5F;
        private float _my_GradientAdjustIndexDark = 0.5F;
        private bool _my_GradientUseAutoColor = true;
        private ENUM_TypeShape _my_ShapeType = ENUM_TypeShape.FullShape;

        /// <summary>
        /// Created in the constructor with this panel as owner, so labels added through it get the
        /// panel as their repaint target.
        /// </summary>
        private LabelsCollection _my_LabelsCollection;

        #region IMAGE

        /// <summary>
        /// Child control that shows the image. Paint_Image moves and resizes it on each panel
        /// paint, and its own SizeMode of Zoom keeps the image's aspect ratio inside whatever box
        /// it is given.
        /// </summary>
        PictureBox _pictureBox = new PictureBox();

        string _my_ImageTooltip;
        System.Drawing.Image _my_Image;
        /// <summary>
        /// Image width divided by image height, or -1 when there is no image. Only the Ratio sizing
        /// methods read it, and they skip any value that is not above zero.
        /// </summary>
        double _ImageRatio = -1;
        ContentAlignment _my_ImageAlign = ContentAlignment.MiddleCenter;
        ENUM_SizeMode _my_ImageSizeMode;
        int _my_ImageZoom = 100;
        int _my_ImageSizeFit = 100;
        int _my_ImagePadding = 0;
        /// <summary>
        /// Position and size of the picture box as last set by Paint_Image. _ImageRectangle and the
        /// image event arguments expose it, and it stays empty until the first paint with an image.
        /// </summary>
        Rectangle _my_ImageRectangle = new Rectangle();
        ToolTip _ToolTip;

        #endregion

        #endregion

        // Constructor
        public xPanel()
        {
            // The labels collection is created first so that _Labels can be used before any other
            // property is set.
            _my_LabelsCollection = new LabelsCollection(this);
            BorderStyle = BorderStyle.None;
            this.BackColor = System.Drawing.Color.Transparent; 

            // The picture box starts hidden and becomes visible only when _Image receives a
            // non-null image.
            _pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            _pictureBox.Visible = false;

            this.Controls.Add(_pictureBox);

            // The picture box's own events are forwarded so that callers subscribe on the panel.
            _pictureBox.Paint += _pictureBox_Paint;
            _pictureBox.Click += _pictureBox_Click;
            _pictureBox.DoubleClick += _pictureBox_DoubleClick;
            _pictureBox.MouseDown += _pictureBox_MouseDown;
            _pictureBox.MouseUp += _pictureBox_MouseUp;
            _pictureBox.MouseDoubleClick += _pictureBox_MouseDoubleClick;
            _pictureBox.MouseMove += _pictureBox_MouseMove;

            Resize += _xPanel_Resize;

            _saveWidth = this.Width;
            _saveHeight = this.Height;
        }

        private void _xPanel_Resize(object sender, EventArgs e)
        {
        }

        #region PHOTO
        // Paint picture box
        void _pictureBox_Paint(object sender, PaintEventArgs e)
        {
            // The width and height reported are the image's pixel size, while ImageRectangle is
            // the box the image is shown in, so a handler can derive the scale: a 400 wide image
            // in a 200 wide box is shown at half size. These handlers rely on an image being set,
            // which holds while the picture box is visible, because _Image hides it for null.
            PropertyImageEventArgs pPropertyImage = new PropertyImageEventArgs();

            pPropertyImage.ImageRectangle = _my_ImageRectangle;
            pPropertyImage.ImageHeight = _my_Image.Height; 
            pPropertyImage.ImageWidth = _my_Image.Width; 

            OnImagePainted(this, pPropertyImage);
        }
        void _pictureBox_Click(object sender, EventArgs e)
        {
            PropertyImageEventArgs pPropertyImage = new PropertyImageEventArgs();

            pPropertyImage.ImageRectangle = _my_ImageRectangle;
            pPropertyImage.ImageHeight = _my_Image.Height;
            pPropertyImage.ImageWidth = _my_Image.Width;

            OnImageClick(this, pPropertyImage);
        }
        void _pictureBox_DoubleClick(object sender, EventArgs e)
        {
            PropertyImageEventArgs pPropertyImage = new PropertyImageEventArgs();

            pPropertyImage.ImageRectangle = _my_ImageRectangle;
            pPropertyImage.ImageHeight = _my_Image.Height;
            pPropertyImage.ImageWidth = _my_Image.Width;

            OnImageDoubleClick(this, pPropertyImage);
        }
        void _pictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            OnImageMouseDown(this, e);
        }
        void _pictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            OnImageMouseUp(this, e);
        }
        void _pictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            OnImageMouseMove(this, e);
        }
        void _pictureBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            OnImageMouseDoubleClick(this, e);
        }

        #endregion

        #region PROPERTIES
        
        #region BACKCOLOR
        /// <summary>
        /// Hides Control.BackColor with new. It stores the shape fill that Paint_Gradient_Backcolor
        /// uses, while the base BackColor stays transparent.
        /// </summary>
        [Category("Shape Panel")]
        [Description("BackColor of the shape")]
        new public Color _BackColor
        {
            get { return _my_BackColor; }
            set
            {
                _my_BackColor = value;
                Invalidate();
            }
        }

        [Category("Shape Panel")]
        [Description("Gradient BackColor of the shape")]
        public Color _BackColorGradient
        {
            get { return _my_BackColorGradient; }
            set
            {
                _my_BackColorGradient = value;
                Invalidate();
            }
        }

        /// <summary>
        /// When true, the fill is a LinearGradientBrush across the shape rectangle; when false, it
        /// is a solid brush of _BackColor.
        /// </summary>
        [DefaultValue(false)]
        [Category("Shape Panel")]
        [Description("Used Gradient BackColor for the shape")]
        public bool _BackColorUseGradient
        {
            get { return _my_BackColorUseGradient; }
            set
            {
                _my_BackColorUseGradient = value;
                Invalidate();
            }
        }
        #endregion

        #region BORDER
        [Category("Shape Panel")]
        [Description("BorderColor of the shape")]
        public Color _BorderColor
        {
            get { return _my_BorderColor; }
            set
            {
                _my_BorderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Negative values are clamped to zero, and a width of zero makes Paint_Border return a pen
        /// with an empty colour.
        /// </summary>
        [DefaultValue(0)]
        [Category("Shape Panel")]
        [Description("Width of the Border")]
        public int _BorderWidth
        {
            get { return _my_BorderWidth; }
            set
            {
                _my_BorderWidth = value;
                if (_my_BorderWidth < 0) _my_BorderWidth = 0;

                Invalidate();
            }
        }
        #endregion

        #region CORNERS

        /// <summary>
        /// Get_Corners adds one bit for each corner flag that is set, and only those bits are
        /// passed to the rounded rectangle routine.
        /// </summary>
        [DefaultValue(true)]
        [Category("Shape Panel")]
        [Description("Corners of the shape")]
        public bool _CornerIsTopLeft
        {
            get { return _my_CornerIsTopLeft; }
            set
            {
                _my_CornerIsTopLeft = value;
                Invalidate();
            }
        }
        [DefaultValue(true)]
        [Category("Shape Panel")]
        [Description("Corners of the shape")]
        public bool _CornerIsTopRight
        {
            get { return _my_CornerIsTopRight; }
            set
            {
                _my_CornerIsTopRight = value;
                Invalidate();
            }
        }
        [DefaultValue(true)]
        [Category("Shape Panel")]
        [Description("Corners of the shape")]
        public bool _CornerIsBottomLeft
        {
            get { return _my_CornerIsBottomLeft; }
            set
            {
                _my_CornerIsBottomLeft = value;
                Invalidate();
            }
        }
        [Category("Shape Panel")]
        [Description("Corners of the shape")]
        [DefaultValue(true)]
        public bool _CornerIsBottomRight
        {
            get { return _my_CornerIsBottomRight; }
            set
            {
                _my_CornerIsBottomRight = value;
                Invalidate();
            }
        }

        /// <summary>
        /// There is no range check; the value goes to the rounded rectangle routine as given.
        /// </summary>
        [Category("Shape Panel")]
        [Description("CornerRadius")]
        [DefaultValue(20)]
        public int _CornerRadius
        {
            get { return _my_CornerRadius; }
            set
            {
                _my_CornerRadius = value;
                Invalidate();
            }
        }

        #endregion

        #region GRADIENT PROPERTIES

        /// <summary>
        /// Dark end percentage for automatic gradients; a negative value lightens instead, through
        /// ControlPaint.Light.
        /// </summary>
        [Category("Shape Panel")]
        [Description("Index (float) dark gradient backColor for the shape")]
        public float _GradientAdjustIndexDark
        {
            get { return _my_GradientAdjustIndexDark; }
            set
            {
                _my_GradientAdjustIndexDark = value;
                Invalidate();
            }
        }
        [Category("Shape Panel")]
        [Description("Index (float) light gradient backColor for the shape")]
        public float _GradientAdjustIndexLight
        {
            get { return _my_GradientAdjustIndexLight; }
            set
            {
                _my_GradientAdjustIndexLight = value;
                Invalidate();
            }
        }

        /// <summary>
        /// When this is true, or when _BackColorGradient is empty, the gradient runs from a
        /// lightened to a darkened _BackColor and _BackColorGradient is ignored.
        /// </summary>
        [DefaultValue(true)]
        [Category("Shape Panel")]
        [Description("Calculate the color of the gradient backcolor")]
        public bool _GradientUseAutoColor
        {
            get { return _my_GradientUseAutoColor; }
            set
            {
                _my_GradientUseAutoColor = value;
                Invalidate();
            }
        }

        [DefaultValue(LinearGradientMode.Vertical)]
        [Category("Shape Panel")]
        [Description("Gradient mode of the Shape")]
        public LinearGradientMode _GradientMode
        {
            get { return _my_GradientMode; }
            set
            {
                _my_GradientMode = value;
                Invalidate();
            }
        }
        #endregion

        #region PHOTO

        /// <summary>
        /// Setting the image updates the cached aspect ratio, hands the image to the picture box,
        /// and shows the picture box only while the image is non-null.
        /// </summary>
        [Category("Shape Panel")]
        [Description("Background image")]
        public Image _Image
        {
            get
            { return _my_Image; }
            set
            {
                _my_Image = value;
                // Example: a 640 by 480 image gives a ratio of 640/480, about 1.333.
                if (_my_Image == null) _ImageRatio = -1;
                else _ImageRatio = (double)_my_Image.Width / _my_Image.Height;

                _pictureBox.Image = _my_Image;
                _pictureBox.Visible = (_my_Image != null);
            }
        }

        [DefaultValue(ContentAlignment.MiddleCenter)]
        [Category("Shape Panel")]
        [Description("Image align")]
        public ContentAlignment _ImageAlign
        {
            get { return _my_ImageAlign; }
            set
            {
                _my_ImageAlign = value;
                Invalidate();
            }
        }

        [DefaultValue(0)]
        [Category("Shape Panel")]
        [Description("Image padding")]
        public int _ImagePadding
        {
            get { return _my_ImagePadding; }
            set
            {
                _my_ImagePadding = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Percentage of the padded area that Fit mode aims at, clamped to 0 through 100, so
        /// setting 150 reads back as 100 and setting -5 reads back as 0.
        /// </summary>
        [DefaultValue(100)]
        [Category("Shape Panel")]
        [Description("Image zoom")]
        public int _ImageSizeFit
        {
            get { return _my_ImageSizeFit; }
            set
            {
                _my_ImageSizeFit = value;
                if (_my_ImageSizeFit < 0) _my_ImageSizeFit = 0;
                else if (_my_ImageSizeFit > 100) _my_ImageSizeFit = 100;

                Invalidate();
            }
        }

        /// <summary>
        /// Read-only; it reports the box from the last Paint_Image call and does not compute a new
        /// one.
        /// </summary>
        [Category("Shape Panel")]
        [Description("Image rectangle")]
        public Rectangle _ImageRectangle
        {
            get { return _my_ImageRectangle; }
        }

        [DefaultValue(ENUM_SizeMode.Zoom)]
        [Category("Shape Panel")]
        [Description("Image size mode")]
        public ENUM_SizeMode _ImageSizeMode
        {
            get { return _my_ImageSizeMode; }
            set
            {
                _my_ImageSizeMode = value;
                // Switching to Ratio applies the current height again through _SizeHeight, which
                // also sets the width from the image proportions when an image is set.
                if (_my_ImageSizeMode == ENUM_SizeMode.Ratio)
                {
                    if (this.Height > 0)
                        _SizeHeight(this.Height);
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Zoom percentage, clamped below at zero but not above. Paint_Image still lowers it until
        /// the image fits the client area.
        /// </summary>
        [DefaultValue(100)]
        [Category("Shape Panel")]
        [Description("Image zoom")]
        public int _ImageSizeZoom
        {
            get { return _my_ImageZoom; }
            set
            {
                _my_ImageZoom = value;
                if (_my_ImageZoom < 0) _my_ImageZoom = 0;

                Invalidate();
            }
        }

        [DefaultValue(100)]
        [Category("Shape Panel")]
        [Description("Image zoom")]
        public string _ImageTooltip
        {
            get { return _my_ImageTooltip; }
            set
            {
                _my_ImageTooltip = value;

                // The previous ToolTip is disposed, which takes its text off the image. A blank
                // tooltip leaves none; a non-blank one creates a new instance.
                if (_ToolTip != null) _ToolTip.Dispose();
                if (string.IsNullOrWhiteSpace(_my_ImageTooltip)) _ToolTip = null;
                else
                {
                    _ToolTip = new ToolTip();
                    _ToolTip.SetToolTip(_pictureBox, _my_ImageTooltip);
                }

                Invalidate();
            }
        }

        #endregion

        #region TEXT
        /// <summary>
        /// Serialized as content, so the designer writes out the individual labels. Replacing the
        /// collection does not change the parent references that its labels hold.
        /// </summary>
        [Category("Shape Panel")]
        [Description("Texts")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public LabelsCollection _Labels
        {
            get { return _my_LabelsCollection; }
            set
            {
                _my_LabelsCollection = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Appends a new label and returns its index. When asked, it clears all existing labels
        /// first, so the result is then 0; any exception yields -1.
        /// </summary>
        public int NewLabel(bool bClearAll = false)
        {
            int iRet = -1;

            try
            {
                if (bClearAll)
                    _my_LabelsCollection.Clear();

                Labels labelNew = new Labels();
                _my_LabelsCollection.Add(labelNew);
                // IndexOf finds this same object, since Labels keeps the default reference
                // equality.
                iRet = _my_LabelsCollection.IndexOf(labelNew);
            }
            catch (Exception e)
            {
                iRet = -1;
            }

            return iRet;
        }
        #endregion

        [DefaultValue(ENUM_TypeShape.FullShape)]
        [Category("Shape Panel")]
        [Description("Type of the Shape")]
        public ENUM_TypeShape _ShapeType
        {
            get { return _my_ShapeType; }
            set
            {
                _my_ShapeType = value;
                Invalidate();
            }
        }
#endregion

        #region PAINT CONTROL 

        #region PAINT ON CONTROL

        /// <summary>
        /// Each paint resets the base appearance, draws the shape unless the type is None, and then
        /// always places the image and draws the labels, so text lands on top of the shape.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // These base properties are forced again on every paint, so values set elsewhere, for
            // example by the designer, do not last.
            BorderStyle = BorderStyle.None;
            this.BackColor = System.Drawing.Color.Transparent;
            base.OnPaint(e);

            Rectangle r = this.ClientRectangle;
            if (_my_ShapeType != ENUM_TypeShape.None)
            {
                // Shrinking by one pixel keeps the right and bottom edges inside the client area:
                // with a 200 by 100 panel, the right line draws at x 199 and the bottom line at y
                // 99.
                r.Width -= 1; r.Height -= 1;
                // Paint_ShapeLine disposes this pen; the brush is disposed here once the shape is
                // drawn.
                Pen myPen = Paint_Border(e);
                Brush myBrush = Paint_Gradient_Backcolor(e, r);
                // This must run before Paint_ShapeLine and Paint_Text, which both read the stored
                // corner flags.
                _my_Corners = Get_Corners();

                Paint_ShapeLine(e, myPen, myBrush, r);
                myBrush.Dispose();
            }

            // The image and the text use the full client rectangle, not the shape rectangle that
            // is one pixel smaller.
            Paint_Image(e, this.ClientRectangle);
            Paint_Text(e, this.ClientRectangle); 
        }

        protected override void Dispose(bool disposing)
        {
            // The panel disposes the image it was given, so callers must not keep using an image
            // after assigning it here and disposing the control. The finalizer leaves it to its own.
            if (disposing && _my_Image != null)
            {
                _my_Image.Dispose();
                _my_Image = null;
            }
            
            base.Dispose(disposing);
        }

        #endregion

        #region PAINT BORDER

        // Paint backColor zone BorderColor
        private Pen Paint_Border(PaintEventArgs e)
        {
            // A width of zero gives a pen with an empty colour, a nonzero width with an empty
            // colour falls back to black, and otherwise the chosen colour is used. The caller owns
            // the pen and disposes it.
            Pen myPen;
            int BorderWidth = _my_BorderWidth;

            if (_my_BorderWidth == 0) myPen = new Pen(new Color(), BorderWidth);
            else if (_my_BorderColor.IsEmpty)
                myPen = new Pen(Color.Black, BorderWidth);
            else myPen = new Pen(_my_BorderColor, BorderWidth);

            return myPen;
        }

        #endregion BORDER

        #region PAINT GRADIENT

        /// <summary>
        /// Returns a new brush that the caller owns: a solid _BackColor brush without a gradient,
        /// otherwise a linear gradient across r in _GradientMode.
        /// </summary>
        private Brush Paint_Gradient_Backcolor(PaintEventArgs e, Rectangle r)
        {
            Brush myBrush;

            if (!_my_BackColorUseGradient)
            {
                myBrush = new SolidBrush(_my_BackColor);
                return myBrush;
            }

            Color clr = new Color();
            Color clrDark = new Color();

            // Example: with a gray _BackColor and both indexes at 0.5, the gradient runs from
            // ControlPaint.Light(gray, 0.5) to ControlPaint.Dark(gray, 0.5).
            if (_my_BackColorGradient.IsEmpty || _my_GradientUseAutoColor)
            {
                clr = ControlPaint.Light(_my_BackColor, _my_GradientAdjustIndexLight);
                
                if (_my_GradientAdjustIndexDark < 0)
                    clrDark = ControlPaint.Light(_my_BackColor, _my_GradientAdjustIndexDark);
                else
                    clrDark = ControlPaint.Dark(_my_BackColor,_my_GradientAdjustIndexDark);

                myBrush = new LinearGradientBrush(r, clr, clrDark, _my_GradientMode);
            }
            else
            {
                // A gradient colour is set and auto colour is off, so the gradient runs from
                // _BackColor to _BackColorGradient unchanged.
                clr = _my_BackColor;
                clrDark = _my_BackColorGradient;

                myBrush = new LinearGradientBrush(r, clr, clrDark, _my_GradientMode);
            }

            return myBrush;
        }

        #endregion

        #region PAINT SHAPE CONTROL

        /// <summary>
        /// Starts from None and ORs in one bit for each enabled corner; if all four flags are
        /// false, the result is None.
        /// </summary>
        private cls_RoundedRectangle.RectangleCorners Get_Corners()
        {
            cls_RoundedRectangle.RectangleCorners rcs = cls_RoundedRectangle.RectangleCorners.None;
            if (_my_CornerIsTopLeft) rcs |= cls_RoundedRectangle.RectangleCorners.TopLeft;
            if (_my_CornerIsTopRight) rcs |= cls_RoundedRectangle.RectangleCorners.TopRight;
            if (_my_CornerIsBottomRight) rcs |= cls_RoundedRectangle.RectangleCorners.BottomRight;
            if (_my_CornerIsBottomLeft) rcs |= cls_RoundedRectangle.RectangleCorners.BottomLeft;
            return rcs;
        }

        // Paint RoundRectangle shape
        private void Paint_ShapeLine(PaintEventArgs e, Pen p, Brush br, Rectangle r)
        {
            // A value that is not listed draws nothing, and the pen is still disposed below.
            switch (_my_ShapeType)
            {
                case ENUM_TypeShape.FullShape:
                    // The radius is passed by reference through a local copy, so whatever the
                    // routine does to it never reaches _my_CornerRadius.
                    int IndexCorner = _my_CornerRadius;
                    cls_RoundedRectangle.DrawRoundedRectangle(e.Graphics, r, ref IndexCorner, p, br, _my_Corners);
                    break;
                case ENUM_TypeShape.LineLeft:
                    // Line shapes use only the pen; the brush built for them goes unused and
                    // OnPaint disposes it.
                    e.Graphics.DrawLine(p, r.X, r.Y, r.X, r.Bottom);
                    break;
                case ENUM_TypeShape.LineTop:
                    e.Graphics.DrawLine(p, r.X, r.Y, r.Right, r.Y);
                    break;
                case ENUM_TypeShape.LineRight:
                    e.Graphics.DrawLine(p, r.Right, r.Y, r.Right , r.Bottom);
                    break;
                case ENUM_TypeShape.LineBottom:
                    e.Graphics.DrawLine(p, r.X, r.Bottom, r.Right, r.Bottom);
                    break;
            }

            // Takes ownership of the pen from Paint_Border, so callers must not use it afterwards.
            p.Dispose();
        }

        #endregion

        #region PAINT IMAGE

        /// <summary>
        /// Returns at once when there is no image, leaving the picture box and _my_ImageRectangle
        /// as they were. Otherwise it builds the padded area, sizes the image by the size mode,
        /// aligns it, then moves the picture box and records its rectangle.
        /// </summary>
        private void Paint_Image(PaintEventArgs e, Rectangle r)
        {
            if (_my_Image == null)
                return;

            // rect is the client area inset by the padding on each side: 300 by 200 with padding
            // 10 gives 10,10,280,180. Zoom tests the fit against r, the unpadded area, while Fit
            // and Ratio use rect.
            int Top = _my_ImagePadding;
            int Left = _my_ImagePadding;
            int Width = r.Width - (2 * _my_ImagePadding);
            int Height = r.Height - (2 * _my_ImagePadding);
            Rectangle rect = new Rectangle(Left, Top, Width, Height);

            Top = 0;
            Left = 0;
            Width = _my_Image.Width;
            Height = _my_Image.Height;

            switch (_my_ImageSizeMode)
            {
                case ENUM_SizeMode.Zoom:
                    // Example: a 400 by 300 image at zoom 100 in a 200 by 200 client area starts
                    // at 400 by 300, and the loop lowers the index to 50, giving 200 by 150, the
                    // first size where both sides fit.
                    int ZoomIndex = _my_ImageZoom;
                    try
                    {
                        Width = _my_Image.Width * ZoomIndex / 100;
                        Height = _my_Image.Height * ZoomIndex / 100;
                    }
                    catch (Exception er)
                    {
                        Width = _my_Image.Width;
                        Height = _my_Image.Height;
                    }

                    while (Width > r.Width || Height > r.Height)
                    {
                        ZoomIndex --;
                        
                        try
                        {
                            Width = _my_Image.Width * ZoomIndex / 100;
                            Height = _my_Image.Height * ZoomIndex / 100;
                        }
                        catch (Exception er)
                        {
                            Width = _my_Image.Width - _my_ImagePadding;
                            Height = _my_Image.Height - _my_ImagePadding;
                            break;
                        }
                    }
                    break;

                // Fit raises a percentage from 1 until either side reaches its target, then steps
                // back one. Example: a 400 by 200 image, a 200 by 200 padded area and fit 100 give
                // targets of 200 and 200; the loop stops at 50, where the width reaches 200, and
                // the step back gives 49 percent, which is 196 by 98.
                case ENUM_SizeMode.Fit:
                    {
                        int FitIndex = _my_ImageSizeFit;
                        int wrIndex = rect.Width * FitIndex / 100;
                        int hrIndex = rect.Height * FitIndex / 100;

                        Width = 0;
                        Height = 0;
                        FitIndex = 0;
                        // If either target is zero, the loop never runs, FitIndex stays 0, and the
                        // image gets a size of 0 by 0.
                        while (Width < wrIndex && Height < hrIndex)
                        {
                            FitIndex++;

                            try
                            {
                                Width = _my_Image.Width * FitIndex / 100;
                                Height = _my_Image.Height * FitIndex / 100;
                            }
                            catch (Exception er)
                            {
                                Width = _my_Image.Width - _my_ImagePadding;
                                Height = _my_Image.Height - _my_ImagePadding;
                                break;
                            }
                        }

                        // Before the step back, the loop condition held at the previous percent,
                        // so the result stays strictly below both targets.
                        if (FitIndex > 0)
                        {
                            FitIndex--;
                            try
                            {
                                Width = _my_Image.Width * FitIndex / 100;
                                Height = _my_Image.Height * FitIndex / 100;
                            }
                            catch (Exception er)
                            {
                                Width = _my_Image.Width - _my_ImagePadding;
                                Height = _my_Image.Height - _my_ImagePadding;
                            }
                        }
                        break;
                    }
                // Ratio gives the whole padded area to the picture box, and its Zoom mode fits the
                // image inside it with the aspect ratio kept. When the panel was sized through
                // _SizeWidth or _SizeHeight, that area is already close to the image proportions.
                case ENUM_SizeMode.Ratio:
                    Width = rect.Width;
                    Height = rect.Height;
                    break;
            }

            // Places the sized image. Padding counts only on the sides the image is aligned to,
            // and a centred axis splits the free space equally. Example for MiddleCenter: a 300 by
            // 200 client area and a 100 by 50 image give Top 75 and Left 100.
            switch (_my_ImageAlign)
            {
                case ContentAlignment.BottomCenter:
                    Top = r.Height - Height - _my_ImagePadding;
                    Left = (r.Width - Width) / 2;
                    break;
                case ContentAlignment.BottomLeft:
                    Top = r.Height - Height - _my_ImagePadding;
                    Left = _my_ImagePadding;
                    break;
                case ContentAlignment.BottomRight:
                    Top = r.Height - Height - _my_ImagePadding;
                    Left = r.Width - Width - _my_ImagePadding;
                    break;
                case ContentAlignment.MiddleCenter:
                    Top = (r.Height - Height) / 2;
                    Left = (r.Width - Width) / 2;
                    break;
                case ContentAlignment.MiddleLeft:
                    Top = (r.Height - Height) / 2;
                    Left = _my_ImagePadding;
                    break;
                case ContentAlignment.MiddleRight:
                    Top = (r.Height - Height) / 2;
                    Left = r.Width - Width - _my_ImagePadding;
                    break;
                case ContentAlignment.TopCenter:
                    Top = _my_ImagePadding;
                    Left = (r.Width - Width) / 2;
                    break;
                case ContentAlignment.TopLeft:
                    Top = _my_ImagePadding;
                    Left = _my_ImagePadding;
                    break;
                case ContentAlignment.TopRight:
                    Top = _my_ImagePadding;
                    Left = r.Width - Width - _my_ImagePadding;
                    break;
            }

            // The child control is moved here, during the panel's paint, and this is how the image
            // follows changes to size mode and alignment: each Invalidate from a setter leads to a
            // new placement.
            _pictureBox.Top = Top;
            _pictureBox.Left = Left;
            _pictureBox.Width = Width;
            _pictureBox.Height = Height;

            // Stored after the move, so image events and _ImageRectangle report the box now on
            // screen.
            _my_ImageRectangle = new Rectangle(Left, Top, Width, Height);
        }

        #endregion

        #region PAINT TEXT

        /// <summary>
        /// Draws each label whose text is not blank and whose _Visible is true. It measures the
        /// text, places a box by the label's alignment, margin, padding and _Left offset, fills the
        /// box when the label has a background colour, and stores the box in the label's _Rectangle
        /// for hit testing.
        /// </summary>
        private void Paint_Text(PaintEventArgs e, Rectangle r)
        {
            foreach (Labels label in _Labels)
            {
                if (string.IsNullOrWhiteSpace(label._Text) || !label._Visible)
                    continue;

                int Top = 0, Left = 0, TextTop = 0, TextLeft = 0;

                // The assignment goes through the _Font setter, which invalidates the panel; on
                // the next paint the font is already set, so this happens once per label.
                if (label._Font == null)
                    label._Font = this.Font;

                StringFormat strFormat = new StringFormat();

                // Without word wrap, maxWidth ends at zero. With word wrap, it is the label's
                // _Width, or the client width when _Width is 0, minus both paddings. Example: wrap
                // on, _Width 0, client width 300 and padding 5 give 290, and with _Left 10 the
                // layout width passed to MeasureString is 280.
                int maxWidth = 2 * label._Padding;
                if (label._WordWrap)
                {
                    if (label._Width > 0)
                    {
                        maxWidth = label._Width;
                    }
                    else
                    {
                        maxWidth = r.Width;
                    }
                }
                maxWidth -= (2 * label._Padding);
                
                // Only a starting value: it is replaced by the measured size, or, if MeasureString
                // throws, by the unwrapped size from _GetTextSize.
                SizeF textSize = new SizeF(0, label._Width - (2 * label._Padding));
                try
                {
                    textSize = e.Graphics.MeasureString(label._Text, label._Font, maxWidth - (label._Left));
                }
                catch (Exception er)
                {
                    textSize = _GetTextSize(label._Text, label._Font);
                }

                // The box size is the measured text plus padding on both sides, truncated to whole
                // pixels.
                Size szText = new Size();
                szText.Width = (int)(textSize.Width + (2 * label._Padding));
                szText.Height = (int)(textSize.Height + (2 * label._Padding));

                // Each case sets the box corner (TextLeft, TextTop) and the text origin (Left,
                // Top), which is the corner moved in by the padding. Left, right, top and bottom
                // alignments keep _Margin from those edges, centred axes ignore it, and _Left
                // shifts every case horizontally. Example for MiddleCenter: a 300 by 100 client
                // area, 80 by 20 text and padding 5 give a 90 by 30 box at 105,35 with the text at
                // 110,40.
                switch (label._TextAlign)
                {
                    case ContentAlignment.BottomLeft:
                        TextTop = r.Height - szText.Height - label._Margin;
                        TextLeft = r.Y + label._Margin;
                        TextLeft += (label._Left);
                        Top = TextTop;
                        Left = TextLeft;
                        strFormat.LineAlignment = StringAlignment.Far;
                        strFormat.Alignment = StringAlignment.Near;
                        Top += (label._Padding);
                        Left += (label._Padding);
                        break;
                    case ContentAlignment.BottomCenter:
                        TextTop = r.Height - szText.Height - label._Margin;
                        TextLeft = (r.Width - szText.Width) / 2;
                        TextLeft += (label._Left);
                        Top = TextTop;
                        Left = TextLeft;
                        strFormat.LineAlignment = StringAlignment.Far;
                        strFormat.Alignment = StringAlignment.Center;
                        Top += (label._Padding);
                        Left += (label._Padding);
                        break;
                    case ContentAlignment.BottomRight:
                        TextTop = r.Height - szText.Height - label._Margin;
                        TextLeft = r.Width - szText.Width - label._Margin;
                        TextLeft += (label._Left);
                        Top = TextTop;
                        Left = TextLeft;
                        strFormat.LineAlignment = StringAlignment.Far;
                        strFormat.Alignment = StringAlignment.Far;
                        Top += (label._Padding);
                        Left += (label._Padding);
                        break;
                    case ContentAlignment.MiddleLeft:
                        TextTop = (r.Height - szText.Height) / 2;
                        TextLeft = r.Y + label._Margin;
                        TextLeft += (label._Left);
                        Top = TextTop;
                        Left = TextLeft;
                        strFormat.LineAlignment = StringAlignment.Center;
                        strFormat.Alignment = StringAlignment.Near;
                        Top += (label._Padding);
                        Left += (label._Padding);
                        break;
                    case ContentAlignment.MiddleCenter:
                        TextTop = (r.Height - szText.Height) / 2;
                        TextLeft = (r.Width - szText.Width) / 2;
                        TextLeft += (label._Left);
                        Top = TextTop;
                        Left = TextLeft;
                        strFormat.LineAlignment = StringAlignment.Center;
                        strFormat.Alignment = StringAlignment.Center;
                        Top += (label._Padding);
                        Left += (label._Padding);
                        break;
                    case ContentAlignment.MiddleRight:
                        TextTop = (r.Height - szText.Height) / 2;
                        TextLeft = r.Width - szText.Width - label._Margin;
                        TextLeft += (label._Left);
                        Top = TextTop;
                        Left = TextLeft;
                        strFormat.LineAlignment = StringAlignment.Center;
                        strFormat.Alignment = StringAlignment.Far;
                        Top += (label._Padding);
                        Left += (label._Padding);
                        break;
                    case ContentAlignment.TopLeft:
                        TextTop = label._Margin;
                        TextLeft = r.Y + label._Margin;
                        TextLeft += (label._Left);
                        Top = TextTop;
                        Left = TextLeft;
                        strFormat.LineAlignment = StringAlignment.Near;
                        strFormat.Alignment = StringAlignment.Near;
                        Top += (label._Padding);
                        Left += (label._Padding);
                        break;
                    case ContentAlignment.TopCenter:
                        TextTop = label._Margin;
                        TextLeft = (r.Width - szText.Width) / 2;
                        TextLeft += (label._Left);
                        Top = TextTop;
                        Left = TextLeft;
                        strFormat.LineAlignment = StringAlignment.Near;
                        strFormat.Alignment = StringAlignment.Center;
                        Top += (label._Padding);
                        Left += (label._Padding);
                        break;
                    case ContentAlignment.TopRight:
                        TextTop = label._Margin;
                        TextLeft = r.Width - szText.Width - label._Margin;
                        TextLeft += (label._Left);
                        Top = TextTop;
                        Left = TextLeft;
                        strFormat.LineAlignment = StringAlignment.Near;
                        strFormat.Alignment = StringAlignment.Far;
                        Top += (label._Padding);
                        Left += (label._Padding);
                        break;
                }

                Rectangle RectText = new Rectangle(TextLeft, TextTop, szText.Width, szText.Height);
                Brush brText = new SolidBrush(label._ForeColor);

                try
                {
                    Color bgColor = label._BackColor;
                    // An empty background colour means no box is drawn, only the text.
                    if (!bgColor.IsEmpty)
                    {
                        // The fallback is written back through the setter, so from then on the
                        // label keeps its background colour as its border colour, and the panel is
                        // invalidated once more.
                        if (label._BorderColor.IsEmpty)
                            label._BorderColor = label._BackColor;

                        // A local copy is used for the by-reference parameter, so the label's own
                        // radius stays untouched. The box takes the panel's corner flags from
                        // _my_Corners, not a set of its own.
                        int CornerIndex = label._CornerRadius;
                        Pen penBorder = new Pen(label._BorderColor);
                        Brush brBack = new SolidBrush(label._BackColor);

                        cls_RoundedRectangle.DrawRoundedRectangle(
                            e.Graphics,
                            RectText,
                            ref CornerIndex,
                            penBorder,
                            brBack,
                            _my_Corners);
                        penBorder.Dispose();
                        brBack.Dispose();
                    }

                    if (label._Font == null)
                        label._Font = this.Font;

                    // The text is drawn inside a rectangle of exactly the measured size at the
                    // padded origin, with the alignment chosen above applied within it.
                    e.Graphics.DrawString(
                        label._Text,
                        label._Font,
                        brText,
                        new RectangleF(Left, Top, textSize.Width, textSize.Height),
                        strFormat);
                }
                finally
                {
                    // The brush and the format are freed even if drawing throws; in that case the
                    // label's rectangle below is not updated.
                    if (brText != null) brText.Dispose();
                    strFormat.Dispose();
                }

                // Only labels drawn on this paint get a new rectangle; hidden or blank labels keep
                // the one from their last drawing.
                label._Rectangle = RectText;
            }
        }


        #endregion

        #endregion

        #region ROUTINES 

        // Get text size
        public System.Drawing.Size _GetTextSize(string s, Font f)
        {
            // Returns 0 by 0 for null, empty or whitespace text; otherwise it measures with
            // TextRenderer, with no width limit.
            Size szRet = new Size(0, 0);

            if (!string.IsNullOrWhiteSpace(s))
            {
                SizeF sz = TextRenderer.MeasureText(s, f);
                szRet.Width = (int)Math.Ceiling(sz.Width); 
                szRet.Height = (int)Math.Ceiling(sz.Height);
            }

            return szRet;
        }

        /// <summary>
        /// Setting the width through this method, rather than the Width property, is what keeps the
        /// height in Ratio mode tied to the image.
        /// </summary>
        public void _SizeWidth(int w)
        {
            Width = w;

            if (_my_ImageSizeMode == ENUM_SizeMode.Ratio && _ImageRatio > 0)
            {
                // Ratio mode derives Height from Width using the cached image aspect ratio
                // (width/height). Example: ratio 2.0 and width 300 give Height 150. With no image
                // the ratio is -1, and the height is left as it is.
                Height = (int)Math.Ceiling(Width / _ImageRatio); 
            }

            Invalidate(); 
        }

        /// <summary>
        /// Counterpart of _SizeWidth; the _ImageSizeMode setter calls it when switching to Ratio.
        /// </summary>
        public void _SizeHeight(int h)
        {
            Height = h;

            if (_my_ImageSizeMode == ENUM_SizeMode.Ratio && _ImageRatio > 0)
            {
                // Ratio mode derives Width from Height, rounded up. Example: ratio 1.5 and height
                // 101 give 151.5, so Width becomes 152. With no image the width is left as it is.
                Width = (int)Math.Ceiling(_ImageRatio * Height); 
            }

            Invalidate(); 
        }

        /// <summary>
        /// Returns the index of the first label, in collection order, whose stored _Rectangle
        /// contains the mouse point, or -1 if none does. The point is taken as panel coordinates
        /// and the rectangles come from the last Paint_Text, so a label that was never painted has
        /// an empty rectangle and never matches, while a hidden label is still tested against its
        /// last box.
        /// </summary>
        public int _GetLabelClicked(MouseEventArgs e)
        {
            int iClickedLabel = -1;
            for (int i = 0; i < _my_LabelsCollection.Count; i++)
            {
                if (_my_LabelsCollection[i]._Rectangle.Contains(new Point(e.X, e.Y)))
                {
                    iClickedLabel = i;
                    break;
                }
            }

            return iClickedLabel;
        }

        #endregion
        #region CLASS LABEL

        /// <summary>
        /// Data holder for one text item. Most setters invalidate the owning panel when it is
        /// known; Paint_Text reads these values on each paint and writes back _Rectangle, and
        /// sometimes _Font and _BorderColor.
        /// </summary>
        public class Labels
        {
            private ContentAlignment _myLabel_TextAlign = ContentAlignment.MiddleCenter;
            /// <summary>
            /// An empty background colour means no box is drawn; an empty border colour means the
            /// background colour is used for the border.
            /// </summary>
            private Color
                _myLabel_TextForeColor = Color.Black,
                _myLabel_TextBackColor = new Color(),
                _myLabel_TextBorderColor = new Color();
            private int _myLabel_CornerRadius = 20;
            private Rectangle _myLabel_Rectangle = new Rectangle();
            private bool _myLabel_Visible = true;
            private string _myLabel_Name = "";
            private bool _myLabel_WordWrap = true;



            #region CONSTRUCTOR
            public Labels()
            {
            }
            #endregion
            #region PROPERTIES
            private string _myLabel_Text;
            private string _myLabel_Text_Old;
            private System.Drawing.Font _myLabel_TextFont;
            private ContextMenuStrip _myLabel_ContextMenu;
            private int _myLabel_TextPadding;
            private int _myLabel_TextMargin;
            private int _myLabel_TextLeft;
            private int _myLabel_TextWidth;
            private object _myLabel_Tag;
            /// <summary>
            /// Set by LabelsCollection.Add and null until then; while it is null, setters change
            /// the value without repainting anything.
            /// </summary>
            protected xPanel _myLabel_Parent;
    
            internal xPanel _my_Parent
            {
                get { return _myLabel_Parent; }
                set { _myLabel_Parent = value; }
            }

            [Category("Control")]
            [Description("Indicates the name of the control")]
            [DefaultValue("")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            public string _Name
            {
                // Names are stored and returned in upper case, so lookups through the collection's
                // name indexer ignore case. A null name throws in the setter when ToUpper is
                // called on it.
                get { return _myLabel_Name.ToUpper(); }
                set { _myLabel_Name = value.ToUpper(); }
            }

            [Category("Appearance")]
            [Description("Indicates if the label is visible")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            [DefaultValue(true)]
            public bool _Visible
            {
                get { return _myLabel_Visible; }
                set
                {
                    _myLabel_Visible = value;
                    if (_my_Parent != null)
                        _my_Parent.Invalidate();
                }
            }

            [Category("Behavior")]
            [Description("Indicates wether the label is visible")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            [DefaultValue(true)]
            public object _Tag
            {
                // Caller data only; the panel never reads it, and setting it does not repaint.
                get { return _myLabel_Tag; }
                set { _myLabel_Tag = value; }
            }

            /// <summary>
            /// Paint_Text writes this each time it draws the label, and _GetLabelClicked reads it,
            /// so a value set by hand lasts only until the next paint that draws this label.
            /// </summary>
            [Description("Rectangle of the label")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            [Category("Layout")]
            public Rectangle _Rectangle
            {
                get { return _myLabel_Rectangle; }
                set { _myLabel_Rectangle = value; }
            }

            [Category("Layout")]
            [Description("Radius used for the corners")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            [DefaultValue(20)]
            public int _CornerRadius
            {
                get { return _myLabel_CornerRadius; }
                set
                {
                    _myLabel_CornerRadius = value;
                    if (_my_Parent != null)
                        _my_Parent.Invalidate();
                }
            }

            [Category("System")]
            [Description("Label Contextmenu")]
            [DefaultValue(null)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            public ContextMenuStrip _ContextMenu
            {
                get { return _myLabel_ContextMenu; }
                // Stored only; nothing in the panel shows it.
                set { _myLabel_ContextMenu = value; }
            }

            [Category("Color")]
            [Description("Font color used for the Text of the Shape")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            public Color _ForeColor
            {
                get { return _myLabel_TextForeColor; }
                set
                {
                    _myLabel_TextForeColor = value;
                    if (_my_Parent != null)
                        _my_Parent.Invalidate();
                }
            }

            [Category("Appearance")]
            [Description("Font used for the Text of the Shape")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            public System.Drawing.Font _Font
            {
                // A null font is replaced by the panel's Font at paint time.
                get { return _myLabel_TextFont; }
                set
                {
                    _myLabel_TextFont = value;
                    if (_my_Parent != null)
                        _my_Parent.Invalidate();
                }
            }

            [Category("Layout")]
            [Description("Left position used to adjust text position")]
            [DefaultValue(0)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            public int _Left
            {
                // Horizontal offset added to the box position in every alignment and subtracted
                // from the measuring width.
                get { return _myLabel_TextLeft; }
                set
                {
                    _myLabel_TextLeft = value;
                    if (_my_Parent != null)
                        _my_Parent.Invalidate();
                }
            }

            [Category("Layout")]
            [Description("Margin used to adjust text position")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            [DefaultValue(0)]
            public int _Margin
            {
                get { return _myLabel_TextMargin; }
                set
                {
                    _myLabel_TextMargin = value;
                    if (_my_Parent != null)
                        _my_Parent.Invalidate();
                }
            }

            [Category("Shape Panel")]
            [Description("Word wrap")]
            [DefaultValue(true)]
            public bool _WordWrap
            {
                // Without wrapping, the width passed to MeasureString is zero minus _Left, so zero
                // or less for a non-negative offset.
                get { return _myLabel_WordWrap; }
                set
                {
                    _myLabel_WordWrap = value;
                    if (_my_Parent != null)
                        _my_Parent.Invalidate();
                }
            }

            [Category("Layout")]
            [Description("Padding used to adjust text position")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            [DefaultValue(0)]
            public int _Padding
            {
                get { return _myLabel_TextPadding; }
                set
                {
                    _myLabel_TextPadding = value;
                    if (_my_Parent != null)
                        _my_Parent.Invalidate();
                }
            }

            [Description("Text of the Shape")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            [Category("Data")]
            [DefaultValue("")]
            public string _Text
            {
                get { return _myLabel_Text; }
                set
                {
                    _myLabel_Text = value;
                    // Any change, one of letter case included, repaints the parent.
                    if (String.Compare(_myLabel_Text_Old, _myLabel_Text, false) != 0)
                    {
                        _myLabel_Text_Old = _myLabel_Text;
                        if (_my_Parent != null)
                            _my_Parent.Invalidate();
                    }
                }
            }

            [Category("Layout")]
            [Description("Width of the label")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            [DefaultValue(0)]
            public int _Width
            {
                // Wrap width for the label when positive; 0 means the panel's client width is
                // used. Negative values are clamped to 0.
                get { return _myLabel_TextWidth; }
                set
                {
                    _myLabel_TextWidth = value;
                    if (_myLabel_TextWidth < 0)
                        _myLabel_TextWidth = 0;

                    if (_my_Parent != null)
                        _my_Parent.Invalidate();
                }
            }

            [Category("Color")]
            [Description("Backcolor used for the Text of the Shape")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            public Color _BackColor
            {
                get { return _myLabel_TextBackColor; }
                set
                {
                    _myLabel_TextBackColor = value;
                    if (_my_Parent != null)
                        _my_Parent.Invalidate();
                }
            }

            [Category("Color")]
            [Description("Backcolor used for the Text of the Shape")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            public Color _BorderColor
            {
                // When this is empty at paint time, Paint_Text sets it to _BackColor.
                get { return _myLabel_TextBorderColor; }
                set
                {
                    _myLabel_TextBorderColor = value;
                    if (_my_Parent != null)
                        _my_Parent.Invalidate();
                }
            }

            [Category("Appearance")]
            [Description("Align text of the Shape")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
            [DefaultValue(ContentAlignment.MiddleCenter)]
            public ContentAlignment _TextAlign
            {
                // Sets both where the box is placed in the panel and how the text is aligned
                // inside its rectangle.
                get { return _myLabel_TextAlign; }
                set
                {
                    _myLabel_TextAlign = value;
                    if (_my_Parent != null)
                        _my_Parent.Invalidate();
                }

            }

            #endregion
        }

        #endregion
        #region COLLECTION CLASS

        /// <summary>
        /// Typed list of Labels built on CollectionBase. The Complete hooks repaint the owning
        /// panel after each insert, removal, replacement or clear, and OnValidate admits only
        /// objects whose exact type is Labels.
        /// </summary>
        public class LabelsCollection : System.Collections.CollectionBase
        {
            protected xPanel _my_TopParent;
            public xPanel _TopParent
            {
                get { return _my_TopParent; }
            }
            /// <summary>
            /// Internal, so only this assembly creates collections, each one bound to a single
            /// panel.
            /// </summary>
            internal LabelsCollection(xPanel this_Parent)
            {
                _my_TopParent = this_Parent;
            }

            public Labels this[int index]
            {
                get { return (Labels)List[index]; }
                set { List[index] = value; }
            }

            /// <summary>
            /// Name lookup: the getter returns the first label whose _Name matches, ignoring case,
            /// or null if none does; the setter replaces the first match and does nothing when no
            /// label has that name. A null name throws at ToUpper.
            /// </summary>
            public Labels this[string name]
            {
                get
                {
                    name = name.ToUpper();
                    Labels labelRet = null;
                    foreach (Labels label in List)
                    {
                        if (String.Compare(label._Name, name, true) == 0)
                        {
                            labelRet = label;
                            break;
                        }
                    }

                    return labelRet;
                }
                set
                {
                    name = name.ToUpper();
                    for (int i = 0; i < List.Count; i++)
                    {
                        Labels label = (Labels)List[i];
                        if (String.Compare(label._Name, name, true) == 0)
                        {
                            List[i] = value;
                            return;
                        }
                    }
                }
            }

            /// <summary>
            /// Sets the back reference before inserting, so both the repaint from the insert and
            /// later property changes reach the panel.
            /// </summary>
            public int Add(Labels value)
            {
                value._my_Parent = _my_TopParent;
                return List.Add(value);
            }

            public int IndexOf(Labels value)
            {
                return List.IndexOf(value);
            }

            /// <summary>
            /// Insert and the indexer setters do not assign the parent, so a label added only this
            /// way does not repaint the panel when its properties change.
            /// </summary>
            public void Insert(int index, Labels value)
            {
                List.Insert(index, value);
            }

            public void Remove(Labels value)
            {
                List.Remove(value);
            }

            public bool Contains(Labels value)
            {
                return List.Contains(value);
            }

            /// <summary>
            /// Empty overrides; only the Complete hooks act.
            /// </summary>
            protected override void OnInsert(int index, Object value)
            {
            }

            protected override void OnInsertComplete(int index, Object value)
            {
                base.OnInsertComplete(index, value);
                if (_my_TopParent != null)
                    _my_TopParent.Invalidate();
            }

            protected override void OnClearComplete()
            {
                base.OnClearComplete();

                if (_my_TopParent != null)
                    _my_TopParent.Invalidate();
            }

            protected override void OnRemove(int index, Object value)
            {
            }

            protected override void OnRemoveComplete(int index, Object value)
            {
                base.OnRemoveComplete(index, value);
                if (_my_TopParent != null)
                    _my_TopParent.Invalidate();
            }

            protected override void OnSet(int index, Object oldValue, Object newValue)
            {
            }

            protected override void OnSetComplete(int index, Object oldValue, Object newValue)
            {
                base.OnSetComplete(index, oldValue, newValue);
                if (_my_TopParent != null)
                    _my_TopParent.Invalidate();
            }

            /// <summary>
            /// The check is on the exact type, so a subclass of Labels is rejected with an
            /// ArgumentException, and a null value throws a NullReferenceException here at GetType.
            /// </summary>
            protected override void OnValidate(Object value)
            {
                if (value.GetType() != typeof(Labels))
                    throw new ArgumentException("value must be TextItem.", "value");
            }
        }

        #endregion

        /// <summary>
        /// Filled by the picture box Click, DoubleClick and Paint handlers; the setters are
        /// internal, so only this assembly sets the values.
        /// </summary>
        public class PropertyImageEventArgs : EventArgs
        {
            public Rectangle ImageRectangle { get; internal set; }

            public int ImageWidth { get; internal set; }

            public int ImageHeight { get; internal set; }

            public PropertyImageEventArgs()
            {
            }
        }
    }

    #endregion

}
