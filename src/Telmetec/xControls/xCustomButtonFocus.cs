/*
 * A WinForms button that can hide its focus rectangle and treats the Down arrow as a press.
 * IsInputKey claims Down so OnKeyDown receives it, and OnKeyDown then raises mouse-down and click.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;


namespace Telmetec.xControls
{
    [ToolboxBitmap(typeof(Button))]
    public class xCustomButtonFocus : Button
    {
        private bool _my_DisplayFocusCues = true;

        [Description("Indicates whether the focus should be displayed.")]
        [DefaultValue(true)]
        [Category("Custom Button Focus")]
        public bool _DisplayFocusCues
        {
            get { return _my_DisplayFocusCues; }
            set { _my_DisplayFocusCues = value; }
        }



        protected override bool IsInputKey(Keys keyData)
        {
            // Without true here, Down would move focus to the next control instead of reaching
            // OnKeyDown.
            if (keyData.Equals(Keys.Down))
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }


        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            if (kevent.KeyCode.Equals(Keys.Down))
            {
                //use this code to simulate mouse click
                this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, Control.MousePosition.X, Control.MousePosition.Y, 0));
                // The mouse-down carries screen cursor coordinates, not client ones. No mouse-up
                // is raised.
                OnClick(new EventArgs());
            }
            base.OnKeyDown(kevent);
        }

        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            base.OnKeyUp(kevent);
        }



        protected override bool ShowFocusCues
        {
            get
            {
                // When false, painting omits the focus rectangle even while focused.
                return _my_DisplayFocusCues;
            }
        }
    }
}
