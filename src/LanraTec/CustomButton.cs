/*
 * Draws a button with either a flat fill or a gradient, and turns mouse and Space/Enter input into
 * Click events. Every paint goes to an offscreen bitmap sized to the client area, and that bitmap
 * is then copied to the screen. The property setters keep the color fields and the cached brushes
 * and pens in step, then queue a repaint. Pressed state comes from two sources: mouse capture
 * while the cursor is inside the bounds, and the key-down flag. OnPaint passes that state to
 * DrawButton.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;


namespace LanraTec
{
    public class CustomButton : Control
    {
        /// <summary>
        /// Drawn around the whole control, but only in gradient mode.
        /// </summary>
        private readonly Pen _outerBorderPen = new Pen(SystemColors.WindowFrame);
        /// <summary>
        /// Used in solid mode when the control is disabled.
        /// </summary>
        private readonly Brush _disabledBrush = new SolidBrush(Color.Gray);

        /// <summary>
        /// In gradient mode the offsets are the widths of solid bands at each end, along the fill
        /// direction. In solid mode they are the horizontal and vertical insets of the inner
        /// rectangle.
        /// </summary>
        GradientFill.FillDirection fillDirectionValue = GradientFill.FillDirection.LeftToRight;
        private int startOffsetValue = 0;
        private int endOffsetValue = 0;

        /// <summary>
        /// Setting this does not repaint on its own, so the change shows at the next paint.
        /// </summary>
        private bool _UseGradient = false;

        //value of property startColor
        private Color startColorValue = Color.Blue;

        //value of property endColor
        private Color endColorValue = Color.SkyBlue;

        //value of property pressedColor
        private Color pressedColorValue = Color.Blue;

        //value of property borderColor
        private Color borderColorValue = Color.Blue;

        /// <summary>
        /// Offscreen drawing surface, replaced whenever the control is resized.
        /// </summary>
        private Bitmap bmDoubleBuffer;

        /// <summary>
        /// The coordinates of the last known position of the mouse cursor.
        /// This is needed because when we get an OnMouseMove event we don't know
        /// whether the user DRAGGED the mouse cursor (which wouldn't affect our
        /// button, so we ignore it!) or just moved it.
        /// </summary>
        private Point lastCursorCoordinates;

        /// <summary>
        /// Each of these is built first from the default colors in the constructor, then again by
        /// its property setter (BorderColor, PressedColor, StartColor, ForeColor), which disposes
        /// the one it replaces.
        /// </summary>
        private Pen _borderPen;
        private Brush _borderBrush;
        private Brush _pressedBrush;
        private Brush _buttonBrush;
        private Brush _textBrush;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set by OnKeyDown for Space or Enter, cleared by any other key down and once OnKeyUp
        /// raises Click for Space or Enter. While it is set, OnPaint draws the button pressed, and
        /// a key-up without a matching key-down here raises no Click.
        /// </summary>
        private bool bGotKeyDown = false;

        public CustomButton()
            : base()
        {
            components = new System.ComponentModel.Container();

            // Replaces the inherited font with a bold copy of the same face and size.
            Font = new Font(Font.Name, Font.Size, FontStyle.Bold);

            _buttonBrush = new SolidBrush(startColorValue);
            _pressedBrush = new SolidBrush(pressedColorValue);
            _borderBrush = new SolidBrush(borderColorValue);
            _borderPen = new Pen(borderColorValue, 1.0F);
            _textBrush = new SolidBrush(ForeColor);
        }

        /// <summary>
        /// FillDirection
        /// </summary>
        public GradientFill.FillDirection FillDirection
        {
            get { return fillDirectionValue; }
            set
            {
                fillDirectionValue = value;
                Invalidate();
            }
        }

        public bool UseGradient
        {
            get { return _UseGradient; }
            set 
            {
                _UseGradient = value;
            }
        }

        /// <summary>
        /// StartColor
        /// </summary>
        public Color StartColor
        {
            get { return startColorValue; }
            set
            {
                startColorValue = value;
                // _buttonBrush is the flat fill in solid mode and fills the end bands in gradient
                // mode.
                _buttonBrush.Dispose();
                _buttonBrush = new SolidBrush(value);
                Invalidate();
            }
        }

        /// <summary>
        /// EndColor
        /// </summary>
        public Color EndColor
        {
            get { return endColorValue; }
            set
            {
                endColorValue = value;
                // EndColor is used only by the gradient, so no brush is cached for it.
                Invalidate();
            }
        }

        /// <summary>
        /// PressedColor
        /// </summary>
        public Color PressedColor
        {
            get { return pressedColorValue; }
            set
            {
                pressedColorValue = value;
                _pressedBrush.Dispose();
                _pressedBrush = new SolidBrush(value);
                Invalidate();
            }
        }

        /// <summary>
        /// BorderColor
        /// </summary>
        public Color BorderColor
        {
            get { return borderColorValue; }
            set
            {
                borderColorValue = value;
                _borderBrush.Dispose();
                _borderBrush = new SolidBrush(value);
                // This 1-pixel pen outlines the inner rectangle in solid mode.
                _borderPen.Dispose();
                _borderPen = new Pen(value, 1.0F);
                Invalidate();
            }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                _textBrush.Dispose();
                _textBrush = new SolidBrush(value);
                Invalidate();
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        public int StartOffset
        {
            get { return startOffsetValue; }
            set
            {
                startOffsetValue = value;
                Invalidate();
            }
        }
        public int EndOffset
        {
            get { return endOffsetValue; }
            set
            {
                endOffsetValue = value;
                Invalidate();
            }
        }
        private Bitmap DoubleBufferImage
        {
            get
            {
                // Created lazily at the current client size the first time it is painted.
                if (bmDoubleBuffer == null)
                    bmDoubleBuffer = new Bitmap(ClientSize.Width, ClientSize.Height);

                return bmDoubleBuffer;
            }
            set
            {
                // The old bitmap is disposed before it is replaced, so each resize does not leave
                // a bitmap undisposed.
                if (bmDoubleBuffer != null)
                    bmDoubleBuffer.Dispose();
                bmDoubleBuffer = value;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // Assigning through the property disposes the old bitmap and makes a new one at the
            // new size, at least 1x1, because a bitmap cannot have a zero side.
            DoubleBufferImage = new Bitmap(Math.Max(ClientSize.Width, 1), Math.Max(ClientSize.Height, 1));
            base.OnResize(e);

            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }


        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Capture is set only between a left-button down and the following up. The button
            // repaints only when the cursor crosses the edge. On a button 50 wide, moving from
            // (5,5) to (-3,5) changes Contains from true to false, so the button redraws as
            // unpressed.
            if (Capture)
            {
                Point p = new Point(e.X, e.Y);
                if (ClientRectangle.Contains(p) != ClientRectangle.Contains(lastCursorCoordinates))
                {
                    Invalidate();
                }

                lastCursorCoordinates = p;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Capturing keeps mouse moves and the release coming here even when the cursor
                // leaves the bounds.
                Capture = true;
                lastCursorCoordinates = e.Location;
                Focus();
                Invalidate();
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                // Capture is released first, so the repaint shows the button unpressed.
                Capture = false;
                Invalidate();
                base.OnMouseUp(e);

                // this will throw an exception if an event handler has opened a
                // modal window while this object's OnMouseUp is executing.
                // We just catch and ignore it.
            }
            catch (Exception oex) { }

        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            this.bGotKeyDown = e.KeyCode == Keys.Space || e.KeyCode == Keys.Enter;

            // Only Space and Enter set the flag. They only draw the pressed state here, and the
            // click comes on key-up. Arrow keys move focus to the previous or next control,
            // wrapping around. Any other key goes to the base handler.
            switch (e.KeyCode)
            {
                case Keys.Space:
                case Keys.Enter:
                    Invalidate();
                    break;
                case Keys.Left:
                case Keys.Up:
                    Parent.SelectNextControl(this, false, false, true, true);
                    break;
                case Keys.Right:
                case Keys.Down:
                    Parent.SelectNextControl(this, true, false, true, true);
                    break;
                default:
                    this.bGotKeyDown = false;
                    base.OnKeyDown(e);
                    break;
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Space:
                case Keys.Enter:
                    if (this.bGotKeyDown)
                    {
                        OnClick(EventArgs.Empty);
                        this.bGotKeyDown = false;
                        Invalidate();
                    }
                    break;
                default:
                    base.OnKeyUp(e);
                    break;
            }
        }


        protected override void OnEnabledChanged(EventArgs e)
        {
            // Dropping capture when the control is disabled stops it being drawn as pressed.
            if ((!Enabled) && Capture)
                Capture = false;

            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        /// <summary>
        /// Because this uses 'new', it applies only when the control is reached through a
        /// CustomButton reference. Through a Control reference the base property is used and no
        /// Invalidate is called.
        /// </summary>
        new public bool Visible
        {
            get
            {
                return base.Visible;
            }

            set
            {
                base.Visible = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Left empty because DrawButton covers the whole client area with the bitmap, so erasing
        /// the background first would only cause flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Drawn pressed while the mouse holds capture and the last cursor position is inside
            // the bounds, or while a key press is pending.
            DrawButton(e.Graphics, (Capture && ClientRectangle.Contains(lastCursorCoordinates)) || this.bGotKeyDown);
        }

        private void DrawButton(Graphics grfx, bool pressed)
        {
            // All drawing goes to the offscreen bitmap, and the finally block copies it to the
            // screen.
            Graphics gOff = Graphics.FromImage(DoubleBufferImage);

            try
            {
                Rectangle rc = ClientRectangle;

                bool bOuterBorder = true;

                // Example, left-to-right, Width 100, StartOffset 10, EndOffset 5: a solid band
                // covers x 0 to 10, the gradient fills X=10 with Width 85, and a second solid band
                // starts at x 95 with width 5. Any direction other than LeftToRight uses the same
                // layout on the Y axis.
                if (UseGradient)
                {
                    if (startOffsetValue > 0)
                    {
                        if (fillDirectionValue == GradientFill.FillDirection.LeftToRight)
                        {
                            gOff.FillRectangle(pressed ? _pressedBrush : _buttonBrush, 0, 0, startOffsetValue, this.Height);
                        }
                        else
                        {
                            gOff.FillRectangle(pressed ? _pressedBrush : _buttonBrush, 0, 0, this.Width, startOffsetValue);
                        }
                    }

                    if (fillDirectionValue == GradientFill.FillDirection.LeftToRight)
                    {
                        rc.X = startOffsetValue;
                        rc.Width -= startOffsetValue + endOffsetValue;
                    }
                    else
                    {
                        rc.Y = startOffsetValue;
                        rc.Height -= startOffsetValue + endOffsetValue;
                    }
                    // When pressed, the start and end colors are swapped, which reverses the
                    // gradient.
                    GradientFill.Fill(gOff, rc, pressed ? endColorValue : startColorValue, pressed ? startColorValue : endColorValue, fillDirectionValue);

                    if (endOffsetValue > 0)
                    {
                        if (fillDirectionValue == GradientFill.FillDirection.LeftToRight)
                        {
                            gOff.FillRectangle(pressed ? _pressedBrush : _buttonBrush, rc.X + rc.Width, 0, endOffsetValue, this.Height);
                        }
                        else
                        {
                            gOff.FillRectangle(pressed ? _pressedBrush : _buttonBrush, 0, rc.Y + rc.Height, this.Width, endOffsetValue);
                        }
                    }
                }
                else
                {
                    // Example, 80x40 with StartOffset 4 and EndOffset 2: Inflate gives
                    // (4,2,72,36). The decrements make it 71x35, so DrawRectangle's right and
                    // bottom edges stay inside the filled area.
                    gOff.FillRectangle(Enabled ? _buttonBrush : _disabledBrush, rc);
                    rc.Inflate(-StartOffset, -EndOffset);
                    rc.Width--;
                    rc.Height--;
                    gOff.FillRectangle(pressed ? _pressedBrush : (Enabled ? _buttonBrush : _disabledBrush), rc);
                    gOff.DrawRectangle(_borderPen, rc);
                    // Solid mode has just drawn its own border with _borderPen, so the outer frame
                    // is skipped.
                    bOuterBorder = false;
                }

                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // The text is centered in rc, which is the gradient region or the inset rectangle,
                // not always the whole control.
                gOff.DrawString(Text, Font, _textBrush, rc, sf);
                sf.Dispose();

                if (bOuterBorder)
                {
                    rc = ClientRectangle;
                    // Shrunk by one pixel so the right and bottom frame lines fall inside the
                    // bitmap.
                    rc.Width--;
                    rc.Height--;
                    gOff.DrawRectangle(_outerBorderPen, rc);
                }
            }
            catch (Exception oex)
            {
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // If drawing fails, the exception's type name is drawn in place of the button.
                gOff.DrawString(oex.GetType().ToString(), Font, _textBrush, ClientRectangle, sf);
                sf.Dispose();
            }
            finally
            {
                // The bitmap is copied to the screen even after a failure, so the control always
                // shows what was drawn.
                grfx.DrawImage(DoubleBufferImage, 0, 0);
                gOff.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                DoubleBufferImage = null;
                foreach (IDisposable gdi in new IDisposable[] { _outerBorderPen, _disabledBrush, _borderPen, _borderBrush, _pressedBrush, _buttonBrush, _textBrush })
                    gdi.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
