/*
 * Reports a message through a WinForms MessageBox and always writes its text to the log through
 * Helpers.Global.writeLog, passing bWarning along. Every Show overload runs the same checks in the
 * same order: the Helpers.Global.isService flag, then Helpers.Global.lanneTec, then the caller's
 * logOnly argument. If any of them holds, no dialog appears and DialogResult.OK is returned.
 * Callers that branch on Yes, No or Cancel therefore see OK instead and must handle it.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace calnoVio.Report.Tools
{
    public static class Messenger
    {
        public static DialogResult Show(string text, bool logOnly = false, bool bWarning = false)
        {
            if (Helpers.Global.isService)
            {//controlling service.
                Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            if (Helpers.Global.lanneTec)
            {//viewing in readonly mode
                Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            if (logOnly)
            {
                Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                // Only the text is logged, not the caption, buttons or icon, and it is logged
                // before the dialog whatever the user then chooses.
                Helpers.Global.writeLog(text, bWarning);
                return MessageBox.Show(text);
            }
        }
        /// <summary>
        /// A dialog with a caption and an OK button, routed as the simple overload.
        /// </summary>
        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, false);
        }
        /// <summary>
        /// Same routing as the first overload; the MessageBox arguments only matter when a dialog
        /// is actually shown.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool logOnly, bool bWarning = false)
        {
            if (Helpers.Global.isService)
            {//controlling service.
                Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            if (Helpers.Global.lanneTec)
            {//viewing in readonly mode
                Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            if (logOnly)
            {
                Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                Helpers.Global.writeLog(text, bWarning);
                return MessageBox.Show(text, caption, buttons, icon);
            }
        }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, bool logOnly, bool bWarning = false)
        {
            if (Helpers.Global.isService)
            {//controlling service.
                Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            if (Helpers.Global.lanneTec)
            {//viewing in readonly mode
                Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            if (logOnly)
            {
                Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                Helpers.Global.writeLog(text, bWarning);
                return MessageBox.Show(text, caption, buttons, icon, defaultButton);
            }
        }
    }
}
