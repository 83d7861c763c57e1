/*
 * Draws a round, owner-painted socket button. OnResize fits a circle centred in the control and an
 * inner circle inset from it. OnPaint fills both circles with colours chosen from Enabled,
 * IsRunning, IsPaused and IsConnected, then centres PanelName over them. A name too wide for the
 * circle is split at its last space into two lines. Every state setter calls Refresh so the change
 * is drawn at once. Dispose releases the pens, brushes and font the control created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Norbevel.Deluxe.UI
{
    public class SocketButton : Control
    {
        private bool _IsRunning = false;
        private bool _IsPaused = false;
        private bool _IsConnected = false;

        private string _PanelName;

        /// <summary>
        /// Caches the measured size of the whole PanelName. A zero size means it has not been
        /// measured, and the PanelName setter resets it so the next paint measures again.
        /// </summary>
        private SizeF _panelSize = new SizeF(0, 0);


        private Rectangle _square;
        private Rectangle _inner;

        /// <summary>
        /// Both pens are black and 3 px wide, so the border does not change with connection state.
        /// OnResize uses this width as the margin around the circle.
        /// </summary>
        private Pen _connectedPen = new Pen(Color.Black, 3);
        private Pen _disconnectedPen = new Pen(Color.Black, 3);
        private Brush _normalTextBrush = new SolidBrush(Color.White);
        private Brush _pausedTextBrush = new SolidBrush(Color.Black);
        private Brush _disabledBrush = new SolidBrush(Color.Gray);
        private Brush _runningBrush = new SolidBrush(Color.Green);
        private Brush _pausedBrush = new SolidBrush(Color.LightGreen);
        private Brush _idleBrush = new SolidBrush(Color.Blue);

        private bool _mouseDown = false;

        private IContainer components = null;


        public SocketButton()
        {
            // OnPaint draws PanelName, not Text.
            Text = "LW TLi";
            // This font is disposed in Dispose together with the brushes.
            Font = new Font("Arial", 10, FontStyle.Bold);
            InitializeComponent();
        }

        public bool IsRunning
        {
            get { return _IsRunning; }
            set
            {
                _IsRunning = value;
                Refresh();
            }
        }

        public bool IsPaused
        {
            get { return _IsPaused; }
            set
            {
                _IsPaused = value;
                Refresh();
            }
        }

        public bool IsConnected
        {
            get { return _IsConnected; }
            set
            {
                _IsConnected = value;
                Refresh();
            }
        }

        public string PanelName
        {
            get { return _PanelName; }
            set
            {
                _PanelName = value;
                _panelSize = new SizeF(0, 0);
                Refresh();
            }
        }



        protected override void OnPaint(PaintEventArgs pe)
        {
            Pen borderPen = (_IsConnected) ? _connectedPen : _disconnectedPen;
            Brush backBrush, outerBrush;

            // The colours come out as follows. A disabled button is gray throughout. When enabled,
            // the inner circle is green while running, light green while running and paused, and
            // blue otherwise, including paused while not running. The outer disc is blue when
            // connected and gray when not.
            if (Enabled)
            {
                if (_IsRunning)
                {
                    if (_IsPaused) outerBrush = _pausedBrush;
                    else outerBrush = _runningBrush;
                }
                else outerBrush = _idleBrush;

                if (_IsConnected) backBrush = _idleBrush;
                else backBrush = _disabledBrush;
            }
            else
            {
                backBrush = _disabledBrush;
                outerBrush = _disabledBrush;
            }


            pe.Graphics.FillEllipse(backBrush, _square);
            pe.Graphics.FillEllipse(outerBrush, _inner);
            pe.Graphics.DrawEllipse(borderPen, _inner);

            if (!String.IsNullOrEmpty(_PanelName))
            {
                // Measured once per name and then reused. The cached size is always that of the
                // full name, even when it is drawn on two lines.
                if (_panelSize.Width == 0 || _panelSize.Height == 0) _panelSize = pe.Graphics.MeasureString(_PanelName, Font);

                // The limit is 90% of the circle's diameter. For example, with an 80 px circle a
                // name measuring 75 px is over 72 and is split.
                if (pe.Graphics.MeasureString(_PanelName, Font).Width > _square.Width * 0.9)
                {
                    String first = "";
                    String second = "";
                    if (_PanelName.Contains(' '))
                    {
                        // Splits at the last space: "Panel A B" becomes "Panel A" and "B". A name
                        // with no space keeps whole on the first line, and the second line is
                        // empty.
                        second = _PanelName.Substring(_PanelName.LastIndexOf(' ')).Trim();
                        first = _PanelName.Substring(0, _PanelName.LastIndexOf(' ')).Trim();
                    }
                    else
                    {
                        first = _PanelName;
                    }

                    // Paused buttons use black text on the light green fill, and all other states
                    // use white.
                    if (IsPaused)
                    {
                        // The position uses the full-name size, not the size of each half, and the
                        // second line is drawn 12 px lower. For example, with the circle at X 10
                        // and 80 wide and a name 100 wide, x is 10 + (80 - 100) / 2 = 0.
                        pe.Graphics.DrawString(first, Font, _pausedTextBrush, _square.X + (_square.Width - _panelSize.Width) / 2, _square.Y + (_square.Height - _panelSize.Height) / 2);
                        pe.Graphics.DrawString(second, Font, _pausedTextBrush, _square.X + (_square.Width - _panelSize.Width) / 2, _square.Y + (_square.Height - _panelSize.Height) / 2 + 12);
                    }
                    else
                    {
                        pe.Graphics.DrawString(first, Font, _normalTextBrush, _square.X + (_square.Width - _panelSize.Width) / 2, _square.Y + (_square.Height - _panelSize.Height) / 2);
                        pe.Graphics.DrawString(second, Font, _normalTextBrush, _square.X + (_square.Width - _panelSize.Width) / 2, _square.Y + (_square.Height - _panelSize.Height) / 2 + 12);
                    }
                }
                else
                {
                    if (IsPaused)
                        pe.Graphics.DrawString(_PanelName, Font, _pausedTextBrush, _square.X + (_square.Width - _panelSize.Width) / 2, _square.Y + (_square.Height - _panelSize.Height) / 2);
                    else
                        pe.Graphics.DrawString(_PanelName, Font, _normalTextBrush, _square.X + (_square.Width - _panelSize.Width) / 2, _square.Y + (_square.Height - _panelSize.Height) / 2);
                }
            }

            base.OnPaint(pe);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            int size; int left; int top;
            // For example, in a 115x97 control the height is smaller, so size = 97 - 6 = 91, left
            // = (115 - 97) / 2 + 3 = 12 and top = 3.
            if (Bounds.Width <= Bounds.Height)
            {
                size = Bounds.Width - (int)(_connectedPen.Width * 2);
                left = (int)_connectedPen.Width;
                top = (Bounds.Height - Bounds.Width) / 2 + (int)_connectedPen.Width;
            }
            else
            {
                size = Bounds.Height - (int)(_connectedPen.Width * 2);
                left = (Bounds.Width - Bounds.Height) / 2 + (int)_connectedPen.Width;
                top = (int)_connectedPen.Width;
            }


            // _inner shrinks by 5 px on each side and then by 1 more px in width and height. From
            // 91 that gives 91 - 10 - 1 = 80, with the circle offset 5 px into the outer one.
            _square = new Rectangle(left, top, size, size);
            _inner = _square;
            _inner.Inflate(-5, -5);
            _inner.Width -= 1;
            _inner.Height -= 1;

            Refresh();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _mouseDown = true;
            Refresh();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _mouseDown = false;
            Refresh();
        }

        /// <summary>
        /// Repaints so that a change in Enabled switches the gray colours on or off.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Disposes whatever Font holds at that moment, together with the pens and brushes made
            // in the field initializers.
            if (disposing)
                foreach (IDisposable gdi in new IDisposable[] { _connectedPen, _disconnectedPen, _normalTextBrush, _pausedTextBrush,
                    _disabledBrush, _runningBrush, _pausedBrush, _idleBrush, Font })
                    gdi.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
