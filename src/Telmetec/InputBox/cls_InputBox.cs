/*
 * Shows a modal prompt built in code: a label, a text box and OK/Cancel buttons on a fixed tool
 * window. It returns the DialogResult of the button that closed it and passes the typed text back
 * through the ref argument. Every call builds and disposes its own form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telmetec.InputBox
{
    public class cls_InputBox
    {

        public static DialogResult InputBox(Font this_Font, string this_Title, string this_Text, ref string this_Value, bool this_PasswordChar = false, IWin32Window owner = null, string this_Ok = "OK", string this_Cancel = "Cancel")
        {
            Form l_Form = new Form();
            Label l_Label = new Label();
            TextBox l_TextBox = new TextBox();
            Button l_Button_Ok = new Button();
            Button l_Button_Cancel = new Button();

            // Initialize
            l_Form.Font = this_Font;
            l_Form.Text = this_Title;
            l_Label.Text = this_Text;
            l_TextBox.Text = this_Value;
            // The text box uses the form font's family one point larger, in regular style; for
            // example, a 9 pt bold form font gives 10 pt regular input.
            l_TextBox.Font = new Font(l_Form.Font.Name, (l_Form.Font.Size + 1), FontStyle.Regular);
            if (this_PasswordChar)
            {
                l_TextBox.PasswordChar = '*';
            }
            l_Button_Ok.Text = this_Ok;
            l_Button_Cancel.Text = this_Cancel;
            l_Button_Ok.DialogResult = DialogResult.OK;
            l_Button_Cancel.DialogResult = DialogResult.Cancel;
            l_Label.SetBounds(9, 14, 400, 13);
            l_TextBox.SetBounds(12, 34, 400, 30);
            l_Button_Ok.SetBounds(226, 72, 90, 30);
            l_Button_Cancel.SetBounds(322, 72, 90, 30);
            l_Label.AutoSize = true;
            l_TextBox.Anchor = l_TextBox.Anchor | AnchorStyles.Right;
            l_Button_Ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            l_Button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // Client size is set before the controls are added, so their right anchors are
            // measured against a 424 px width. The resize after AddRange then shifts them: at 400
            // px, used whenever the label's right edge is under 390, Cancel moves from x 322 to
            // 298 and the text box narrows from 400 to 376.
            l_Form.ClientSize = new Size(424, 114);
            l_Form.Controls.AddRange(new Control[] { l_Label, l_TextBox, l_Button_Ok, l_Button_Cancel });
            l_Form.ClientSize = new Size(Math.Max(400, l_Label.Right + 10), l_Form.ClientSize.Height);
            l_Form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            l_Form.StartPosition = FormStartPosition.CenterParent;
            l_Form.MinimizeBox = false;
            l_Form.MaximizeBox = false;
            l_Form.ShowInTaskbar = false;
            l_Form.AcceptButton = l_Button_Ok;
            l_Form.CancelButton = l_Button_Cancel;

            DialogResult l_Result = l_Form.ShowDialog(owner);

            // The text is copied back whichever button closed the form, so a cancelled prompt also
            // replaces this_Value; callers tell the two apart only by the returned result.
            this_Value = l_TextBox.Text;
            // The form and the text box's font are made here, and disposed once the text is read.
            Font l_Font = l_TextBox.Font;
            l_Form.Dispose();
            l_Font.Dispose();

            return l_Result;

        }
    }
}
