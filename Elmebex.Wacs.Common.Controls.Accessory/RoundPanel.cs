/*
 * A WinForms panel that paints its own rounded-rectangle background and border, where each corner
 * can be drawn square instead of rounded. Every property setter stores its value and calls
 * Invalidate, and OnResize also invalidates, so each change leads to a repaint. OnPaint builds the
 * outline from the client rectangle with GetRoundRectangle, fills it with the custom back color,
 * then strokes the same path with the border pen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Elmebex.Wacs.Common.Controls.Accessory {
    [ToolboxItem(true)]
    public class RoundPanel : Panel {
        /// <summary>
        /// Per corner, true draws a square corner as two straight lines meeting at the corner
        /// point, and false draws a quarter arc.
        /// </summary>
        private bool _isFillLeftTop;
        private bool _isFillRightTop;
        private bool _isFillLeftBtm;
        private bool _isFillRightBtm;

        private int _cornerRadius = 10;
        private Color _borderColor = Color.FromArgb(201, 201, 201);
        private int _borderWidth = 1;
        private Color _backColor = Color.White;

        public RoundPanel() {
            DoubleBuffered = true;
            Padding = new Padding(5);
        }

        [Category("Appearance")]
        [Description("Rounded Corner Radius")]
        public int CornerRadius {
            get => _cornerRadius;
            set {
                // The radius is clamped to half the smaller side at the time it is set, and
                // negatives become zero, so a 100x40 panel turns a requested 30 into 20. A later
                // resize does not clamp it again.
                var maxRadius = Math.Min(Width, Height) / 2;
                _cornerRadius = Math.Max(0, Math.Min(value, maxRadius));
                Invalidate();
            }
        }

        [Category("Appearance")]
        [Description("Border Color")]
        public Color BorderColor {
            get => _borderColor;
            set {
                _borderColor = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [Description("Border Width")]
        public int BorderWidth {
            get => _borderWidth;
            set {
                _borderWidth = value;
                Invalidate();
            }
        }

        /// <summary>
        /// The fill uses this value, not the inherited BackColor, and covers only the path, so the
        /// area outside the rounded corners keeps the control's normal background.
        /// </summary>
        [Category("Appearance")]
        [Description("Background Color")]
        public Color BackColorCustom {
            get => _backColor;
            set {
                _backColor = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [Description("Fill the upper-left rectangle")]
        public bool IsFillLeftTop {
            get => _isFillLeftTop;
            set {
                _isFillLeftTop = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [Description("Fill the upper-right rectangle")]
        public bool IsFillRightTop {
            get => _isFillRightTop;
            set {
                _isFillRightTop = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [Description("Fill the lower-left rectangle")]
        public bool IsFillLeftBtm {
            get => _isFillLeftBtm;
            set {
                _isFillLeftBtm = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [Description("Fill the lower-right rectangle")]
        public bool IsFillRightBtm {
            get => _isFillRightBtm;
            set {
                _isFillRightBtm = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);

            if (e.Graphics == null) {
                return;
            }

            // The path depends on the current size, so a new one is built on each paint and
            // disposed after use.
            using (var roundRectangleGraphicsPath = GetRoundRectangle(ClientRectangle)) {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                using (var brush = new SolidBrush(_backColor)) {
                    e.Graphics.FillPath(brush, roundRectangleGraphicsPath);
                }

                using (var pen = new Pen(_borderColor, _borderWidth)) {
                    e.Graphics.DrawPath(pen, roundRectangleGraphicsPath);
                }
            }
        }

        private GraphicsPath GetRoundRectangle(Rectangle rectangle) {
            var graphicsPath = new GraphicsPath();
            var x = rectangle.X;
            var y = rectangle.Y;
            // The border width is subtracted so the centered pen stroke stays inside the client
            // area on the right and bottom, e.g. width 200 with border 1 gives right = 199.
            var right = rectangle.X + rectangle.Width - _borderWidth;
            var bottom = rectangle.Y + rectangle.Height - _borderWidth;

            // Top-left
            if (_isFillLeftTop) {
                // Segments are added clockwise: top-left, top-right, bottom-right, bottom-left.
                // The path joins each segment to the next with a straight edge, so the sides come
                // from those joins.
                graphicsPath.AddLine(x, y + _cornerRadius, x, y);
                graphicsPath.AddLine(x, y, x + _cornerRadius, y);
            }
            else {
                // The arc's bounding box is a 2r square in the corner. A start of 180 with a sweep
                // of 90 runs from the left edge up to the top edge, because y grows downward.
                graphicsPath.AddArc(x, y, 2 * _cornerRadius, 2 * _cornerRadius, 180, 90);
            }

            // Top-right
            if (_isFillRightTop) {
                graphicsPath.AddLine(right - _cornerRadius, y, right, y);
                graphicsPath.AddLine(right, y, right, y + _cornerRadius);
            }
            else {
                graphicsPath.AddArc(right - 2 * _cornerRadius, y, 2 * _cornerRadius, 2 * _cornerRadius, 270, 90);
            }

            // Bottom-right
            if (_isFillRightBtm) {
                graphicsPath.AddLine(right, bottom - _cornerRadius, right, bottom);
                graphicsPath.AddLine(right, bottom, right - _cornerRadius, bottom);
            }
            else {
                graphicsPath.AddArc(right - 2 * _cornerRadius, bottom - 2 * _cornerRadius, 2 * _cornerRadius, 2 * _cornerRadius, 0, 90);
            }

            // Bottom-left
            if (_isFillLeftBtm) {
                graphicsPath.AddLine(x + _cornerRadius, bottom, x, bottom);
                graphicsPath.AddLine(x, bottom, x, bottom - _cornerRadius);
            }
            else {
                graphicsPath.AddArc(x, bottom - 2 * _cornerRadius, 2 * _cornerRadius, 2 * _cornerRadius, 90, 90);
            }

            // Closing the figure adds the final left side, from the bottom-left corner back to the
            // first point.
            graphicsPath.CloseAllFigures();

            return graphicsPath;
        }

        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            // The outline is built from ClientRectangle, so a size change must repaint the whole
            // control.
            Invalidate();
        }
    }
}
