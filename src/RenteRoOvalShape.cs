/*
 * Draws an ellipse inside the control's bounds, inset by the border width, over a transparent
 * background. The fill can be a hatch, a solid colour or a gradient, followed by an optional
 * dashed outline and then the Text centred in the same rectangle. The appearance properties store
 * a value and call Invalidate, so each change repaints through OnPaint. Painting reads only the
 * fields, so properties can be set in any order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LorvoTro
{
    public class RenteRoOvalShape : Control
    {
        /// <summary>
        /// Used both as the pen width and as the inset on every side of the ellipse; the setter
        /// keeps it at zero or above.
        /// </summary>
        private int _borderWidth = 1;
        private Color _borderColor = SystemColors.ControlText;
        /// <summary>
        /// The field's zero default is DashStyle.Solid, which matches the DefaultValue declared on
        /// BorderStyle.
        /// </summary>
        private DashStyle _borderStyle;
        private Color _fillColor = Color.White;
        private Color _fillGradientColor = Color.SteelBlue;
        private FillGradientStyle _fillGradientStyle = FillGradientStyle.Vertical;
        private FillStyle _fillStyle = FillStyle.Gradient;
        /// <summary>
        /// The field's zero default is HatchStyle.Horizontal, which matches the DefaultValue
        /// declared on FillHatchStyle.
        /// </summary>
        private HatchStyle _fillHatchStyle;

        public RenteRoOvalShape()
        {
            // SupportsTransparentBackColor allows the Transparent BackColor set on the next line.
            // ResizeRedraw repaints on every resize, so the ellipse follows the new size.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;
            Size = new Size(100, 50);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);            
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // Insetting by the border width keeps the outline inside the control, because the pen
            // is centred on this path. For example, a 100x50 control with a border of 1 gives (1,
            // 1, 98, 48).
            var rectBorder = new Rectangle(_borderWidth, _borderWidth, Width - 2 * _borderWidth, Height - 2 * _borderWidth);

            if (_fillStyle == FillStyle.Hatch)
            {
                // Gaps between hatch lines take BackColor, so with the Transparent default the
                // parent shows through.
                var brush = new HatchBrush(_fillHatchStyle, _fillColor, BackColor);
                e.Graphics.FillEllipse(brush, rectBorder);
                brush.Dispose();
            }
            else if (_fillStyle == FillStyle.Solid)
            {
                var brush = new SolidBrush(_fillColor);
                e.Graphics.FillEllipse(brush, rectBorder);
                brush.Dispose();
            }
            else if (_fillStyle == FillStyle.Gradient && rectBorder.Width > 0 && rectBorder.Height > 0)
            {
                // A border of half the width or height leaves an empty rectangle: nothing to fill,
                // and the gradient brushes refuse it.
                if (_fillGradientStyle == FillGradientStyle.Central)
                {
                    var gp = new GraphicsPath();
                    gp.AddEllipse(rectBorder);
                    var brush = new PathGradientBrush(gp);
                    // The centre uses integer division of the full control size, so a control 101
                    // wide gives 50. The gradient runs from FillGradientColor at the centre to
                    // FillColor at the edge.
                    brush.CenterPoint = new PointF(Width/2, Height/2);
                    brush.CenterColor = _fillGradientColor;
                    brush.SurroundColors = new[] { _fillColor };
                    e.Graphics.FillPath(brush, gp);
                    brush.Dispose();
                    gp.Dispose();
                }
                else
                {
                    // Angles are measured clockwise from the x axis: 0 runs left to right and 90
                    // runs top to bottom, going from FillColor to FillGradientColor. Any unlisted
                    // style keeps 0.
                    float angle=0;
                    switch (_fillGradientStyle)
                    {
                        case FillGradientStyle.Horizontal:
                            angle = 0;
                            break;
                        case FillGradientStyle.Vertical:
                            angle = 90;
                            break;
                        case FillGradientStyle.ForwardDiagonal:
                            angle = 45;
                            break;
                        case FillGradientStyle.BackwardDiagonal:
                            angle = 135;
                            break;
                        default:
                            break;
                    }
                    var brush = new LinearGradientBrush(rectBorder, _fillColor, _fillGradientColor, angle);
                    e.Graphics.FillEllipse(brush, rectBorder);
                    brush.Dispose();
                }
            }

            // A zero width or the Custom style draws no outline at all.
            if (_borderWidth > 0 && _borderStyle != DashStyle.Custom)
            {
                var pen = new Pen(_borderColor, _borderWidth);
                pen.DashStyle = _borderStyle;
                e.Graphics.DrawEllipse(pen, rectBorder);
                pen.Dispose();
            }

            if (!String.IsNullOrEmpty(Text))
            {
                var brush = new SolidBrush(ForeColor);
                var sf = new StringFormat();
                DrawUtil.AdjustStringFormat(sf, RightToLeft, ContentAlignment.MiddleCenter);
                // The caption is laid out within the inset rectangle, not the full control bounds.
                e.Graphics.DrawString(Text, Font, brush, rectBorder, sf);
                brush.Dispose();
                sf.Dispose();
            }
        }

        [DefaultValue(typeof(Color), "ControlText")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Redeclared only to give the designer a Transparent default, matching the constructor.
        /// </summary>
        [DefaultValue(typeof(Color), "Transparent")]
        public new Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        /// <summary>
        /// Redeclared so that changing the text repaints the drawn caption.
        /// </summary>
        public new string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        [DefaultValue(1)]
        public int BorderWidth
        {
            get { return _borderWidth; }
            set
            {
                // A negative value is ignored and the previous width is kept.
                if (value >= 0)
                {
                    _borderWidth = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(typeof(DashStyle), "Solid")]
        public DashStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(Color), "White")]
        public Color FillColor
        {
            get { return _fillColor; }
            set
            {
                _fillColor = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(Color), "SteelBlue")]
        public Color FillGradientColor
        {
            get { return _fillGradientColor; }
            set
            {
                _fillGradientColor = value;
                Invalidate();
            }
        }        

        [DefaultValue(typeof(FillGradientStyle), "Vertical")]
        public FillGradientStyle FillGradientStyle
        {
            get { return _fillGradientStyle; }
            set
            {
                _fillGradientStyle = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(FillStyle), "Gradient")]
        public FillStyle FillStyle
        {
            get { return _fillStyle; }
            set
            {
                _fillStyle = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(HatchStyle), "Horizontal")]
        public HatchStyle FillHatchStyle
        {
            get { return _fillHatchStyle; }
            set
            {
                _fillHatchStyle = value;
                Invalidate();
            }
        }
    }
}
