/*
 * Routes user-facing messages through one place. Each overload first writes the text with
 * global::Helpers.Global.writeLog, then either returns DialogResult.OK at once or shows a
 * MessageBox. Whether to stay silent depends on flags on this namespace's Global class: isService
 * is tested first, then GenerateAnalytics, then either the caller's logOnly argument or, in the
 * two owner-less button overloads, Global.lanneTec. The overloads differ only in the dialog they
 * build: whether it has an owner window, caption, button set or icon, and whether an empty caption
 * falls back to Global.ProductName. The flags are static and read on every call, so setting them
 * early in a run decides how every later message behaves.
 */
using System.Windows.Forms;
using Helpers;

namespace WinFormReport.Helpers
{
    /// <summary>
    /// Every message is logged. Service and analytics runs never show a dialog and always answer
    /// OK, so callers asking a question get OK as the default choice.
    /// </summary>
    public static class Messenger
    {
        /// <summary>
        /// Here logOnly logs without the warning flag, while the other overloads pass bWarning
        /// through.
        /// </summary>
        public static DialogResult Show(string text, bool logOnly = false, bool bWarning = false)
        {
            if (Global.isService)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if(Global.GenerateAnalytics)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            // logOnly is tested only after both silent modes, so it changes nothing in a service
            // or analytics run.
            if (logOnly)
            {
                global::Helpers.Global.writeLog(text, false);
                return DialogResult.OK;
            }
            else
            {
                global::Helpers.Global.writeLog(text, bWarning);
                // Despite the name Show, this dialog always has the Warning icon and only an OK
                // button. Its caption is Global.ProductName as it stands, with no empty-caption
                // fallback like the button overloads have.
                return System.Windows.Forms.MessageBox.Show(text, Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Same checks as Show(text, ...), except that the logOnly branch here keeps the caller's
        /// bWarning when logging.
        /// </summary>
        public static DialogResult Warning(string text, bool logOnly = false, bool bWarning = false)
        {
            if (Global.isService)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (Global.GenerateAnalytics)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (logOnly)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return System.Windows.Forms.MessageBox.Show(text, Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// The log entry gets the caller's bWarning, which defaults to false, whatever the icon, so
        /// the Error icon alone does not change how the message is logged.
        /// </summary>
        public static DialogResult Error(string text, bool logOnly = false, bool bWarning = false)
        {
            if (Global.isService)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (Global.GenerateAnalytics)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (logOnly)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return System.Windows.Forms.MessageBox.Show(text, Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// The caption is passed on unchanged, so an empty one gives an untitled dialog. No icon is
        /// set, and MessageBox supplies only an OK button.
        /// </summary>
        public static DialogResult Show(string text, string caption, bool logOnly = false, bool bWarning = false)
        {
            if (Global.isService)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (Global.GenerateAnalytics)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (logOnly)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return System.Windows.Forms.MessageBox.Show(text, caption);
            }

        }
        /// <summary>
        /// These overloads have no logOnly parameter; instead the viewer mode also suppresses the
        /// dialog. Checking order is service, analytics, then viewer.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, bool bWarning=false)
        {
            // An empty caption falls back to the product name, which may still be null if it was
            // never set.
            if (string.IsNullOrEmpty(caption))
                caption = Global.ProductName;

            if (Global.isService)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (Global.GenerateAnalytics)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (Global.lanneTec)
            {
                // lanneTec takes the place of logOnly in this overload. When it is set the dialog
                // is skipped, even though these callers cannot ask for log-only output themselves.
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                global::Helpers.Global.writeLog(text, bWarning);
                // Only this path can return a choice other than OK. In the silent modes a caller
                // passing YesNo still gets OK, which is neither Yes nor No, so a test for
                // DialogResult.Yes fails and a test for DialogResult.No fails as well.
                return System.Windows.Forms.MessageBox.Show(text, caption, buttons);
            }
        }
        /// <summary>
        /// Same as the overload above with an icon added. The caption fallback to
        /// Global.ProductName runs before the silent checks, so any dialog shown always has a title
        /// when the product name is set.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool bWarning = false)
        {
            if (string.IsNullOrEmpty(caption))
                caption = Global.ProductName;
            if (Global.isService)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (Global.GenerateAnalytics)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (Global.lanneTec)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
            }

        }

        /// <summary>
        /// Owner overloads attach the dialog to the given window; the same silent modes apply
        /// first.
        /// </summary>
        public static DialogResult Warning(IWin32Window owner, string text, bool logOnly = false, bool bWarning = false)
        {
            // The owner window is used only when a dialog is actually shown; the silent branches
            // ignore it.
            if (Global.isService)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (Global.GenerateAnalytics)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (logOnly)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return System.Windows.Forms.MessageBox.Show(owner, text, Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Parented to owner like Warning(owner, ...) but with the Error icon; bWarning passes
        /// through on every branch, including logOnly.
        /// </summary>
        public static DialogResult Error(IWin32Window owner, string text, bool logOnly = false, bool bWarning = false)
        {
            if (Global.isService)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (Global.GenerateAnalytics)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (logOnly)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return System.Windows.Forms.MessageBox.Show(owner, text, Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public static DialogResult Show(IWin32Window owner, string text, bool logOnly = false, bool bWarning = false)
        {
            if (Global.isService)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (Global.GenerateAnalytics)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (logOnly)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                global::Helpers.Global.writeLog(text, bWarning);
                // No caption argument is given, so the title bar is empty and the box shows only
                // OK with no icon.
                return System.Windows.Forms.MessageBox.Show(owner, text);
            }

        }
        /// <summary>
        /// The caption is used as given here; only the overloads that take buttons swap an empty
        /// caption for Global.ProductName.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, bool logOnly = false, bool bWarning = false)
        {
            if (Global.isService)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (Global.GenerateAnalytics)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (logOnly)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return System.Windows.Forms.MessageBox.Show(owner, text, caption);
            }
        }
        /// <summary>
        /// Unlike the owner-less button overloads, this one honours logOnly and never checks
        /// Global.lanneTec, so viewer mode alone does not silence it.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, bool logOnly = false, bool bWarning = false)
        {
            if (string.IsNullOrEmpty(caption))
                caption = Global.ProductName;
            if (Global.isService)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (Global.GenerateAnalytics)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (logOnly)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons);
            }

        }
        /// <summary>
        /// Example from Create Reports: Show(this, "Invalid output directory &lt;...&gt;!", "", OK,
        /// Warning, false, true) gets Global.ProductName as its caption and logs with bWarning
        /// true. Outside the silent modes it shows a warning box owned by the main form.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool logOnly = false, bool bWarning = false)
        {
            if (string.IsNullOrEmpty(caption))
                caption = Global.ProductName;
            if (Global.isService)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (Global.GenerateAnalytics)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else if (logOnly)
            {
                global::Helpers.Global.writeLog(text, bWarning);
                return DialogResult.OK;
            }
            else
            {
                global::Helpers.Global.writeLog(text, bWarning);
                // The returned value is whichever of the given buttons the user pressed, so
                // callers that pass OKCancel or YesNo see their real answer only on this line.
                return System.Windows.Forms.MessageBox.Show(owner, text, caption, buttons, icon);
            }

        }
    }
}
