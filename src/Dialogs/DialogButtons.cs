using System.Windows.Forms;

namespace CalvaFen.Dialogs
{
    /// <summary>
    /// The OK and Avbryt buttons at the bottom of a dialog; add them after the dialog's other controls.
    /// </summary>
    internal static class DialogButtons
    {
        /// <summary>Adds the buttons and returns OK; Avbryt is the form's CancelButton.</summary>
        public static Button Add(Form form)
        {
            // Avbryt and its panel cause no validation, so Avbryt closes whatever the fields hold.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 35, CausesValidation = false };
            var cancel = new Button { Text = "Avbryt", DialogResult = DialogResult.Cancel, CausesValidation = false };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            form.Controls.Add(buttons);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return ok;
        }
    }
}
