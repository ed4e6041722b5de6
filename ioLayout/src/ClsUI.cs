/*
 * Walks a Windows Forms or DevExpress control tree and applies one shared look, and in one
 * overload also localised text. The look is a set of colors and fonts held in public fields and
 * filled by the constructor. Each public SetLanguage overload paints its root, then passes each
 * direct child to a Set* helper chosen by the child's exact runtime type name. The container
 * helpers run the same dispatch over their own children, so the helpers recurse into one another
 * to the deepest nesting. Dispose releases the template fonts, so it belongs after the last
 * styling call.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

namespace ioLayout{
    /// <summary>
    /// Holds the palette and template fonts that every Set* helper reads, and owns those fonts
    /// through IDisposable. One instance can style any number of forms while it is undisposed.
    /// </summary>
    public class ClsUI : IDisposable{

        // Define colors here
        public Color buttonBGColor;
        /// <summary>
        /// The constructor leaves this and the two mouse colors below at default(Color), so flat
        /// buttons and button-style check boxes get those values unless a caller assigns the fields
        /// before SetLanguage runs.
        /// </summary>
        public Color buttonBorderColor;
        public Color buttonMouseDownBackColor;
        public Color buttonMouseOverBackColor;
        public Color buttonForeColor;
        /// <summary>
        /// Painted on each root passed to SetLanguage and on group boxes, table layouts and tab
        /// pages, which do not take Color.Transparent like panels do.
        /// </summary>
        public Color formBGColor;

        // Define Fonts
        public Font labelFont;
        /// <summary>
        /// Each template font gives helpers a family, and often a size. Helpers never hand these
        /// objects to a control: they build a new Font from them, so disposing this class never
        /// disposes a font a control is using.
        /// </summary>
        public Font buttonFont;
        public Font treeViewFont;
        public Font listBoxFont;
        public Font numericUpDownFont;
        public Font comboBoxFont;
        public Font checkBoxFont;
        public Font radioButtonFont;
        public Font groupBoxFont;
        public Font panelFont;
        public Font gridViewFont;
        public Font textBoxFont;
        public Font tabControlFont;

        /// <summary>
        /// Read only by the constructor to build the template fonts. Changing it or fontStyle later
        /// has no effect on fonts already created.
        /// </summary>
        public float fontSize;
        /// <summary>
        /// Only buttonFont is built with this style. The other template fonts use the Font
        /// constructor's default Regular style.
        /// </summary>
        public FontStyle fontStyle;
        public Color groupBoxBGColor;

        /// <summary>
        /// Sets the palette and builds all thirteen template fonts in the same family at fontSize
        /// (10). Each font is a separate GDI+ object that Dispose must release.
        /// </summary>
        public ClsUI(){
            fontSize = 10;
            fontStyle = FontStyle.Regular;

            // Background colours
            formBGColor = Color.LightYellow;
            // This later assignment overwrites the one before it, so after construction forms are
            // painted 238,238,238, a light grey.
            formBGColor = Color.FromArgb(238, 238, 238);

            // Buttons and button-style check boxes get this blue background, with buttonForeColor
            // (black) as text color.
            buttonBGColor = Color.FromArgb(0, 120, 215);
            groupBoxBGColor = Color.FromArgb(0, 120, 215);
            buttonForeColor = Color.Black;

            // Fonts
            labelFont = new Font("Franklin Gothic", fontSize);
            // The only template font that passes fontStyle explicitly, and SetButton copies its
            // Style as well as family and size.
            buttonFont = new Font("Franklin Gothic", fontSize, fontStyle);
            treeViewFont = new Font("Franklin Gothic", fontSize);
            listBoxFont = new Font("Franklin Gothic", fontSize);
            numericUpDownFont = new Font("Franklin Gothic", fontSize);
            comboBoxFont = new Font("Franklin Gothic", fontSize);
            checkBoxFont = new Font("Franklin Gothic", fontSize);
            radioButtonFont = new Font("Franklin Gothic", fontSize);
            panelFont = new Font("Franklin Gothic", fontSize);
            groupBoxFont = new Font("Franklin Gothic", fontSize);
            textBoxFont = new Font("Franklin Gothic", fontSize);
            gridViewFont = new Font("Franklin Gothic", fontSize);
            tabControlFont = new Font("Franklin Gothic", fontSize);
        }

        /// <summary>
        /// Styles a whole Form without changing any text: every helper is called with an empty
        /// title. The ToolTip is only passed through to containers here, because leaf buttons and
        /// labels use the overloads without a tip.
        /// </summary>
        public void SetLanguage(Form f,ToolTip tip ,ArrayList exceptions = null){
            // The form color is set before the children are visited because SetPage and
            // SetGridView copy the BackColor of the topmost ancestor. When f is that ancestor,
            // they pick up formBGColor.
            f.BackColor = formBGColor;

            // Only direct children are visited here. Deeper controls are reached through the
            // container helpers, which receive the same exceptions list.
            foreach(Control theControl in f.Controls) {
                // exceptions is an Arraylist object containing controls to keep their original function untouched.
                if (exceptions != null && exceptions.Contains(theControl.Name))
                    continue;

                // Dispatch compares the full type name, so only exact types match. A subclass such
                // as a custom Button has a different name, falls to default, and is left unstyled
                // along with everything inside it.
                var controlType = theControl.GetType().ToString();

                switch(controlType){
                    case "System.Windows.Forms.SplitContainer":
                        // A SplitContainer goes through SetSplitContainer, which reaches its two
                        // SplitterPanels and the controls inside them.
                        SetSplitContainer((SplitContainer)theControl,"",tip,exceptions);
                        break;
                    case "System.Windows.Forms.Label":
                        // The empty title leaves the label's text alone. Only font and transparent
                        // background change.
                        SetLabel(theControl,"");
                        break;

                    case "System.Windows.Forms.LinkLabel":
                        SetLinkLabel(theControl,"");
                        break;
                    case "System.Windows.Forms.Button":
                        SetButton((Button)theControl,"");
                        break;

                    case "System.Windows.Forms.GroupBox":
                        var groupBoxControl = (GroupBox)theControl;
                        SetGroupBox(groupBoxControl,"", tip, exceptions);
                        break;

                    case "System.Windows.Forms.Panel":
                        var panelControl = (Panel)theControl;
                        SetPanel(panelControl,"",tip,exceptions);
                        break;
                    case "System.Windows.Forms.TreeView":
                        SetTreeView(theControl);
                        break;

                    case "System.Windows.Forms.ListBox":
                        SetListBox(theControl);
                        break;
                    case "System.Windows.Forms.NumericUpDown":
                        SetNumeric(theControl);
                        break;
                    case "System.Windows.Forms.ComboBox":
                        SetDdl(theControl);
                        break;

                    case "System.Windows.Forms.CheckBox":
                        SetCheckbox(theControl,"");
                        break;
                    case "System.Windows.Forms.RadioButton":
                        SetRadioButton(theControl,"");
                        break;
                    case "System.Windows.Forms.DataGridView":
                        SetGridView((DataGridView)theControl);
                        break;

                    case "System.Windows.Forms.TextBox":
                        SetTextBox(theControl);
                        break;

                    case "System.Windows.Forms.TabControl":
                        var tabControl = (TabControl)theControl;
                        SetTab(tabControl,"",tip,exceptions);
                        break;
                    case "System.Windows.Forms.TableLayoutPanel":
                        var pageControl = (TableLayoutPanel)theControl;
                        SetTableLayout(pageControl,"", tip,exceptions);
                        break;

                    //  Dev Express Controls
                    case "DevExpress.XtraEditors.PanelControl":
                        var dPanelControl = (PanelControl)theControl;
                        SetPanel(dPanelControl, "",tip,exceptions);
                        break;
                    case "DevExpress.XtraTab.XtraTabControl":
                        var dtabControl = (XtraTabControl)theControl;
                        SetTab(dtabControl,"",tip,exceptions);
                        break;
                    // Unlisted types, for example PictureBox or DevExpress GroupControl at the top
                    // level, are skipped, and their children are not visited either.
                    default:
                        break;
                }
            }
        }

        
        /// <summary>
        /// Overload for any ContainerControl that also localises text. The root's Name and each
        /// direct child's Name are looked up in rm, and a found string replaces that control's
        /// text. Nested children are styled with an empty title and keep their text. With rm null
        /// every lookup yields "", so only styling happens.
        /// </summary>
        public void SetLanguage(ContainerControl f,ToolTip tip, ArrayList exceptions = null, ResourceManager rm=null)
        {
            // The whole walk sits in a catch that discards every exception. If one child throws,
            // for example on an invalid cast, the remaining siblings are left unstyled and the
            // caller gets no signal.
            try
            {
                string ctlTxt = "";
                // rm?.GetString yields null when rm is null or the key is absent, and
                // GetValueIfNull turns that null into "". A missing resource therefore means "keep
                // the current text".
                ctlTxt = (string)GetValueIfNull(rm?.GetString(f.Name), "");

                f.BackColor = formBGColor;

                // An empty resource string is treated the same as a missing one, so a root's
                // caption can never be cleared through resources.
                if (ctlTxt != "")
                {
                    f.Text = ctlTxt;
                }

                foreach (Control theControl in f.Controls)
                {

                    // exceptions is an Arraylist object containing controls to keep their original function untouched.
                    if (exceptions != null && exceptions.Contains(theControl.Name))
                        continue;

                    // ctlTxt is recomputed for every child. A child with no resource entry gets
                    // "", not the previous child's text.
                    ctlTxt = (string)GetValueIfNull(rm?.GetString(theControl.Name), "");
                    // Resource strings may contain the token CURRENT_YEAR_PLACEHOLDER, which
                    // becomes DateTime.Now.Year as digits. SetLabel with a tip repeats the
                    // replace, which has no further effect because the token is already gone.
                    ctlTxt = ctlTxt.Replace("CURRENT_YEAR_PLACEHOLDER", System.DateTime.Now.Year.ToString());

                    Control groupBox;
                    Panel panelControl;
                    PanelControl dPanelControl;
                    XtraTabControl dtabControl;

                    // Same exact-type dispatch as the Form overload, plus explicit no-op cases for
                    // TrackBar, SpreadsheetControl and RibbonControl. These end up unstyled just
                    // like the default case.
                    switch (theControl.GetType().ToString())
                    {
                        case "System.Windows.Forms.SplitContainer":
                            SetSplitContainer((SplitContainer)theControl, "", tip, exceptions);
                            break;

                        case "DevExpress.XtraEditors.PanelControl":
                            dPanelControl = (PanelControl)theControl;
                            SetPanel(dPanelControl, "", tip, exceptions);
                            break;

                        // A TrackBar is listed so that it is passed over without styling. Its
                        // BackColor is left as it is.
                        case "System.Windows.Forms.TrackBar":
                            break;


                        // The group box is styled with an empty title first, so its children keep
                        // their own text. Only the group box's own caption then comes from the
                        // resource.
                        case "System.Windows.Forms.GroupBox":
                            groupBox = (GroupBox)theControl;
                            SetGroupBox(groupBox, "", tip, exceptions);
                            if (ctlTxt != "")
                            {
                                // Colons are removed from group box captions: a resource value
                                // "Options:" shows as "Options".
                                groupBox.Text = ctlTxt.Replace(":", "");
                            }
                            break;

                        case "System.Windows.Forms.TreeView":
                            SetTreeView(theControl);
                            break;

                        case "System.Windows.Forms.Label":
                            // Labels at the top level get the resource text.
                            SetLabel(theControl, ctlTxt, tip);
                            break;
                        // SpreadsheetControl and, below, RibbonControl are matched by name only.
                        // The cases keep them and their contents untouched.
                        case "DevExpress.XtraSpreadsheet.SpreadsheetControl":
                            break;
                        
                        case "System.Windows.Forms.Panel":
                            panelControl = (Panel)theControl;
                            // As in the Form overload, children inside containers keep their own
                            // text.
                            SetPanel(panelControl, "", tip, exceptions);
                            break;
                        case "DevExpress.XtraBars.Ribbon.RibbonControl":
                            break;
                        case "System.Windows.Forms.LinkLabel":
                            // Link labels take the resource text unchanged, colons included,
                            // unlike buttons and check boxes.
                            SetLinkLabel(theControl, ctlTxt);
                            break;

                        case "System.Windows.Forms.Button":
                            // The button overload with a tip is used here, so the resource text
                            // also becomes the button's tooltip.
                            SetButton((Button)theControl, ctlTxt, tip);
                            break;
                        case "System.Windows.Forms.NumericUpDown":
                            SetNumeric(theControl);
                            break;

                        case "System.Windows.Forms.CheckBox":
                            // With the tip overload, the check box gets its resource text without
                            // colons and does not get the Transparent background that the overload
                            // without a tip applies.
                            SetCheckbox(theControl, ctlTxt, tip);
                            break;
                        case "System.Windows.Forms.RadioButton":
                            SetRadioButton(theControl, ctlTxt);
                            break;

                        case "System.Windows.Forms.DataGridView":
                            SetGridView((DataGridView)theControl);
                            break;

                        case "System.Windows.Forms.TabControl":
                            SetTab((TabControl)theControl, "", tip, exceptions);
                            break;

                        case "System.Windows.Forms.ComboBox":
                            SetDdl(theControl);
                            break;
                        case "System.Windows.Forms.TableLayoutPanel":
                            var pageControl = (TableLayoutPanel)theControl;
                            SetTableLayout(pageControl, "", tip, exceptions);
                            break;
                        case "DevExpress.XtraTab.XtraTabControl":
                            dtabControl = (XtraTabControl)theControl;
                            SetTab(dtabControl, "", tip, exceptions);
                            break;
                        case "System.Windows.Forms.ListBox":
                            SetListBox(theControl);

                            break;
                        case "System.Windows.Forms.TextBox":
                            SetTextBox(theControl);

                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }


        }

        /// <summary>
        /// Tip-aware variant used only by the ContainerControl overload. It sets text, tooltip and
        /// flat styling in one pass.
        /// </summary>
        void SetButton(ButtonBase btn,string title, ToolTip tip){
            // An empty title keeps the designer text. A non-empty one loses its colons: "Save:"
            // becomes "Save".
            if(title != ""){
                btn.Text = title.Replace(":", "");
            }
            
            // ttip starts empty, so the tooltip text comes from title. The tooltip keeps any
            // colons, which are stripped only from btn.Text.
            string ttip = "";
            if (string.IsNullOrEmpty(ttip))
            {
                ttip = title;
            }
            // Ampersands are removed from the tooltip only: "&Save" shows "Save" as a tooltip,
            // while btn.Text keeps the "&" that marks its keyboard mnemonic.
            ttip = ttip.Replace("&", "");
            if(tip != null)
                tip.SetToolTip(btn, ttip);

            // A fresh Font is built from the template's family, size and style, so the button owns
            // its own font object and disposing the template later does not affect it.
            btn.Font = new Font(buttonFont.FontFamily, buttonFont.Size, buttonFont.Style);

            //Styling
            btn.FlatStyle = FlatStyle.Flat;
            // FlatAppearance colors only show because FlatStyle was set to Flat just before. Any
            // other FlatStyle ignores them.
            btn.FlatAppearance.BorderColor = buttonBorderColor;
            btn.FlatAppearance.MouseOverBackColor = buttonMouseOverBackColor;
            btn.FlatAppearance.MouseDownBackColor = buttonMouseDownBackColor;
            // Back and fore colors come from the palette, so with the constructor values a button
            // is blue with black text.
            btn.BackColor = buttonBGColor;
            btn.ForeColor = buttonForeColor;

            // Buttons that carry an image get 3 pixels of left padding. Others keep their existing
            // padding.
            if (btn.Image != null)
                btn.Padding = new Padding(3, 0, 0, 0);
        }

        /// <summary>
        /// Tip-aware label styling. The title replaces the text only when non-empty, after the year
        /// token is expanded.
        /// </summary>
        void SetLabel(Control lbl, string title, ToolTip tip)
        {
            if (title != "")
            {
                title = title.Replace("CURRENT_YEAR_PLACEHOLDER", System.DateTime.Now.Year.ToString());
                lbl.Text = title;
            }
            // ttip is always the empty string here, so when a ToolTip is supplied the label's
            // tooltip text is set to empty.
            string ttip = "";
            if (ttip != null)
                ttip = ttip.Replace("&", "");

            if (tip!=null)
                tip.SetToolTip(lbl, ttip);

            //Styling
            lbl.BackColor = Color.Transparent;
            // Labels get the template family and size (10) with a transparent background, so the
            // parent's color shows through.
            lbl.Font = new Font(labelFont.FontFamily, labelFont.Size);
        }

        /// <summary>
        /// DevExpress tab control variant. Its font is rebuilt from its own Appearance.Font name
        /// and size, not from tabControlFont, and each XtraTabPage is styled through SetPage like a
        /// WinForms TabPage.
        /// </summary>
        void SetTab(XtraTabControl devTabControl,string title, ToolTip tip,ArrayList exceptions)
        {

            // Only name and size are copied, so any bold or italic in Appearance.Font is not
            // carried into Font.
            devTabControl.Font = new Font(devTabControl.Appearance.Font.Name, devTabControl.Appearance.Font.Size);
            devTabControl.BackColor = Color.Transparent;

            // Pages are reached through TabPages, not Controls, and SetPage recurses into each
            // page's children.
            foreach (XtraTabPage page in devTabControl.TabPages)
            {
                SetPage(page,title,tip,exceptions);
            }
        }

        /// <summary>
        /// Tip-aware check box variant. Text loses its colons when a title is given, and
        /// button-style check boxes get the same flat look as buttons.
        /// </summary>
        void SetCheckbox(Control checkBox, string title, ToolTip tip)
        {
            if (title != "")
            {
                checkBox.Text = title.Replace(":", "");
            }
            // Uses the template family and size together, so any designer size is replaced by 10.
            checkBox.Font = new Font(checkBoxFont.FontFamily, checkBoxFont.Size);

            string ttip = "";
            if (!string.IsNullOrEmpty(ttip))
            {
                tip.SetToolTip(checkBox, ttip);
            }

            //Styling
            CheckBox cb = (CheckBox)checkBox;
            // The cast is guarded by the exact CheckBox type match at every call site. Only
            // Appearance.Button check boxes are restyled as flat buttons, and normal check boxes
            // keep their colors.
            if (cb.Appearance == Appearance.Button)
            {

                cb.FlatStyle = FlatStyle.Flat;
                cb.FlatAppearance.BorderColor = buttonBorderColor;
                cb.FlatAppearance.MouseOverBackColor = buttonMouseOverBackColor;
                cb.FlatAppearance.MouseDownBackColor = buttonMouseDownBackColor;
                cb.BackColor = buttonBGColor;
                cb.ForeColor = buttonForeColor;
                if (cb.Image != null)
                    cb.Padding = new Padding(3, 0, 0, 0);
            }
        }

        /// <summary>
        /// UserControl overload. It has the same behaviour as the Form overload with empty titles,
        /// but has no DevExpress cases, so PanelControl and XtraTabControl children here are
        /// skipped.
        /// </summary>
        public void SetLanguage(UserControl f, ToolTip tip, ArrayList exceptions = null)
        {
            //Styling
            f.BackColor = formBGColor;

            foreach (Control theControl in f.Controls)
            {
                // The type name is read before the exceptions test. A control named in exceptions
                // is skipped whatever its type.
                var controlType = theControl.GetType().ToString();
                // exceptions is an Arraylist object containing controls to keep their original function untouched.
                if (exceptions != null && exceptions.Contains(theControl.Name))
                    continue;

                // There is no default label, so any unlisted type falls out of the switch and is
                // left as it is, together with its children.
                switch (controlType){
                    case "System.Windows.Forms.SplitContainer":
                        SetSplitContainer((SplitContainer)theControl,"",tip,exceptions);
                        break;
                    case "System.Windows.Forms.Label":
                        SetLabel(theControl,"");
                        break;
                    
                    case "System.Windows.Forms.LinkLabel":
                        SetLinkLabel(theControl,"");
                        break;

                    case "System.Windows.Forms.Button":
                        SetButton((Button)theControl,"");
                        break;

                    case "System.Windows.Forms.GroupBox":
                        var groupBoxControl = (GroupBox)theControl;
                        SetGroupBox(groupBoxControl,"", tip,exceptions);
                        break;
                    case "System.Windows.Forms.Panel":
                        var panelControl = (Panel)theControl;
                        SetPanel(panelControl,"",tip,exceptions);
                        break;
                    case "System.Windows.Forms.TreeView":
                        SetTreeView(theControl);
                        break;

                    case "System.Windows.Forms.ListBox":
                        SetListBox(theControl);
                        break;
                    case "System.Windows.Forms.NumericUpDown":
                        SetNumeric(theControl);
                        break;
                    case "System.Windows.Forms.ComboBox":
                        SetDdl(theControl);
                        break;

                    case "System.Windows.Forms.CheckBox":
                        SetCheckbox(theControl,"");
                        break;
                    case "System.Windows.Forms.RadioButton":
                        SetRadioButton(theControl,"");
                        break;
                    case "System.Windows.Forms.DataGridView":
                        SetGridView((DataGridView)theControl);
                        break;

                    case "System.Windows.Forms.TextBox":
                        SetTextBox(theControl);
                        break;

                    case "System.Windows.Forms.TabControl":
                        var tabControl = (TabControl)theControl;
                        SetTab(tabControl,"",tip,exceptions);
                        break;
                    case "System.Windows.Forms.TableLayoutPanel":
                        var pageControl = (TableLayoutPanel)theControl;
                        SetTableLayout(pageControl,"", tip,exceptions);
                        break;
                }
            }
        }

        /// <summary>
        /// Styles one tab page, WinForms or DevExpress, and then dispatches its children. It is
        /// reached only from the two SetTab overloads. The title is passed to every child, and
        /// every caller in this class passes "", so no child text changes.
        /// </summary>
        void SetPage(Control thePage, string title,ToolTip tip, ArrayList exceptions=null){
            if(title != ""){
                thePage.Text = title.Replace(":", "");
            }
            // The page keeps its own font size and takes only the tabControlFont family: a page at
            // 9pt stays 9pt.
            thePage.Font = new Font(tabControlFont.FontFamily, thePage.Font.Size);

            //Fix for transparent backcolor from mono repo
            thePage.BackColor = formBGColor;
            // parentBackground starts as formBGColor, which is what remains when the page has no
            // parent yet.
            Color parentBackground = thePage.BackColor;
            Control parent = thePage.Parent;
            // The loop climbs to the topmost ancestor and keeps that control's BackColor, not the
            // nearest parent's. For a page inside a TabControl on a form painted 238,238,238, the
            // page ends up 238,238,238 even if the TabControl itself is Transparent.
            while(parent != null){
                parentBackground = parent.BackColor;
                parent = parent.Parent;
            }
            // This overwrites the formBGColor assigned above whenever the page has a parent, so
            // the page always matches the root of its tree.
            thePage.BackColor = parentBackground;

            // Children are filtered by the same exceptions list, so a named control inside a tab
            // page is protected just like one at the top level.
            foreach (Control theControl in thePage.Controls)
            {
                // exceptions is an Arraylist object containing controls to keep their original function untouched.
                if (exceptions != null && exceptions.Contains(theControl.Name))
                    continue;

                // This dispatch adds DevExpress GroupControl and XtraTabControl to the WinForms
                // types handled by the other containers.
                switch (theControl.GetType().ToString())
                {
                    case "System.Windows.Forms.SplitContainer":
                        SetSplitContainer((SplitContainer)theControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.Label":
                        SetLabel(theControl,title);
                        break;

                    case "System.Windows.Forms.LinkLabel":
                        SetLinkLabel(theControl,title);
                        break;

                    case "System.Windows.Forms.Button":
                        SetButton((Button)theControl,title);
                        break;

                    case "System.Windows.Forms.GroupBox":
                        var groupBox = (GroupBox)theControl;
                        SetGroupBox(groupBox,title,tip,exceptions);
                        break;
                    // A GroupControl is styled by SetGroupBox through its Control base, getting
                    // the group box font, formBGColor and recursion into its children.
                    case "DevExpress.XtraEditors.GroupControl":
                        var groupControlBox = (GroupControl)theControl;
                        SetGroupBox(groupControlBox, title, tip, exceptions);
                        break;
                    case "System.Windows.Forms.Panel":
                        var panelControl = (Panel)theControl;
                        SetPanel(panelControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.TreeView":
                        SetTreeView(theControl);
                        break;

                    case "System.Windows.Forms.ListBox":
                        SetListBox(theControl);

                        break;
                    case "System.Windows.Forms.NumericUpDown":
                        SetNumeric(theControl);

                        break;
                    case "System.Windows.Forms.ComboBox":
                        SetDdl(theControl);

                        break;

                    case "System.Windows.Forms.CheckBox":
                        SetCheckbox(theControl,title);
                        break;
                    case "System.Windows.Forms.RadioButton":
                        SetRadioButton(theControl,title);
                        break;
                    case "System.Windows.Forms.DataGridView":
                        SetGridView((DataGridView)theControl);
                        break;

                    case "System.Windows.Forms.TextBox":
                        SetTextBox(theControl);
                        break;

                    case "System.Windows.Forms.TabControl":
                        SetTab((TabControl)theControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.TableLayoutPanel":
                        var pageControl = (TableLayoutPanel)theControl;
                        SetTableLayout(pageControl,title,tip,exceptions);
                        break;

                    //Dev Express Controls
                    case "DevExpress.XtraTab.XtraTabControl":
                        var dtabControl = (XtraTabControl)theControl;
                        SetTab(dtabControl, title, tip, exceptions);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Handles a SplitContainer. Its own children are the two SplitterPanels, which go to
        /// SetSplitterPanel, and the other cases cover any other direct child types.
        /// </summary>
        void SetSplitContainer(SplitContainer theContainer, string title, ToolTip tip, ArrayList exceptions=null){
            theContainer.Font = new Font(panelFont.FontFamily, theContainer.Font.Size);
            // Transparent lets the color of whatever holds the split container show through both
            // panels.
            theContainer.BackColor = Color.Transparent;

            foreach (Control theControl in theContainer.Controls)
            {
                // exceptions is an Arraylist object containing controls to keep their original function untouched.
                if (exceptions != null && exceptions.Contains(theControl.Name))
                    continue;

                switch (theControl.GetType().ToString())
                {
                    // SplitterPanel is matched by exact name, which is the type the WinForms split
                    // container creates for its Panel1 and Panel2.
                    case "System.Windows.Forms.SplitterPanel":
                        SetSplitterPanel((SplitterPanel)theControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.SplitContainer":
                        SetSplitContainer((SplitContainer)theControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.Label":
                        SetLabel(theControl,title);
                        break;

                    case "System.Windows.Forms.LinkLabel":
                        SetLinkLabel(theControl,title);
                        break;

                    case "System.Windows.Forms.Button":
                        SetButton((Button)theControl,title);
                        break;

                    case "System.Windows.Forms.GroupBox":
                        var groupBox = (GroupBox)theControl;
                        SetGroupBox(groupBox,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.Panel":
                        var panelControl = (Panel)theControl;
                        SetPanel(panelControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.TreeView":
                        SetTreeView(theControl);
                        break;

                    case "System.Windows.Forms.ListBox":
                        SetListBox(theControl);

                        break;
                    case "System.Windows.Forms.NumericUpDown":
                        SetNumeric(theControl);

                        break;
                    case "System.Windows.Forms.ComboBox":
                        SetDdl(theControl);

                        break;

                    case "System.Windows.Forms.CheckBox":
                        SetCheckbox(theControl,title);
                        break;
                    case "System.Windows.Forms.RadioButton":
                        SetRadioButton(theControl,title);
                        break;
                    case "System.Windows.Forms.DataGridView":
                        SetGridView((DataGridView)theControl);
                        break;

                    case "System.Windows.Forms.TextBox":
                        SetTextBox(theControl);
                        break;

                    case "System.Windows.Forms.TabControl":
                        SetTab((TabControl)theControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.TableLayoutPanel":
                        var pageControl = (TableLayoutPanel)theControl;
                        SetTableLayout(pageControl,title,tip,exceptions);
                        break;
                }
            }
        }

        /// <summary>
        /// Styles one half of a SplitContainer with the same dispatch as SetPanel. Nested
        /// SplitContainers recurse back through SetSplitContainer.
        /// </summary>
        void SetSplitterPanel(SplitterPanel thePanel, string title, ToolTip tip,ArrayList exceptions=null){
            thePanel.Font = new Font(panelFont.FontFamily, thePanel.Font.Size);
            // The panel keeps its own font size and takes only the panelFont family, and its
            // background becomes Transparent.
            thePanel.BackColor = Color.Transparent;

            foreach (Control theControl in thePanel.Controls)
            {

                // exceptions is an Arraylist object containing controls to keep their original function untouched.
                if (exceptions != null && exceptions.Contains(theControl.Name))
                    continue;

                switch (theControl.GetType().ToString())
                {
                    case "System.Windows.Forms.SplitContainer":
                        SetSplitContainer((SplitContainer)theControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.Label":
                        SetLabel(theControl,title);
                        break;

                    case "System.Windows.Forms.LinkLabel":
                        SetLinkLabel(theControl,title);
                        break;

                    case "System.Windows.Forms.Button":
                        SetButton((Button)theControl,title);
                        break;

                    case "System.Windows.Forms.GroupBox":
                        var groupBox = (GroupBox)theControl;
                        SetGroupBox(groupBox,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.Panel":
                        var panelControl = (Panel)theControl;
                        SetPanel(panelControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.TreeView":
                        SetTreeView(theControl);
                        break;

                    case "System.Windows.Forms.ListBox":
                        SetListBox(theControl);

                        break;
                    case "System.Windows.Forms.NumericUpDown":
                        SetNumeric(theControl);

                        break;
                    case "System.Windows.Forms.ComboBox":
                        SetDdl(theControl);

                        break;

                    case "System.Windows.Forms.CheckBox":
                        SetCheckbox(theControl,title);
                        break;
                    case "System.Windows.Forms.RadioButton":
                        SetRadioButton(theControl,title);
                        break;
                    case "System.Windows.Forms.DataGridView":
                        SetGridView((DataGridView)theControl);
                        break;

                    case "System.Windows.Forms.TextBox":
                        SetTextBox(theControl);
                        break;

                    case "System.Windows.Forms.TabControl":
                        SetTab((TabControl)theControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.TableLayoutPanel":
                        var pageControl = (TableLayoutPanel)theControl;
                        SetTableLayout(pageControl,title,tip,exceptions);
                        break;
                }
            }
        }

        /// <summary>
        /// Shared by WinForms Panel and DevExpress PanelControl, both passed as Control. It styles
        /// the panel and dispatches its children with the same title and exceptions.
        /// </summary>
        void SetPanel(Control thePanel, string title, ToolTip tip,ArrayList exceptions=null){
            thePanel.Font = new Font(panelFont.FontFamily, thePanel.Font.Size);
            // Panels become Transparent rather than formBGColor, so they show their parent's
            // color. Grids and tab pages inside still take the root color through their ancestor
            // walk.
            thePanel.BackColor = Color.Transparent;

            foreach (Control theControl in thePanel.Controls)
            {

                // exceptions is an Arraylist object containing controls to keep their original function untouched.
                if (exceptions != null && exceptions.Contains(theControl.Name))
                    continue;

                switch (theControl.GetType().ToString())
                {
                    case "System.Windows.Forms.SplitContainer":
                        SetSplitContainer((SplitContainer)theControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.Label":
                        SetLabel(theControl,title);
                        break;

                    case "System.Windows.Forms.LinkLabel":
                        SetLinkLabel(theControl,title);
                        break;

                    case "System.Windows.Forms.Button":
                        SetButton((Button)theControl,title);
                        break;

                    case "System.Windows.Forms.GroupBox":
                        var groupBox = (GroupBox)theControl;
                        SetGroupBox(groupBox,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.Panel":
                        var panel = (Panel)theControl;
                        // A panel nested in a panel recurses into this method. Depth is bounded
                        // only by how deeply the designer nested the controls.
                        SetPanel(panel,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.TreeView":
                        SetTreeView(theControl);
                        break;

                    case "System.Windows.Forms.ListBox":
                        SetListBox(theControl);

                        break;
                    case "System.Windows.Forms.NumericUpDown":
                        SetNumeric(theControl);

                        break;
                    case "System.Windows.Forms.ComboBox":
                        SetDdl(theControl);

                        break;

                    case "System.Windows.Forms.CheckBox":
                        SetCheckbox(theControl,title);
                        break;
                    case "System.Windows.Forms.RadioButton":
                        SetRadioButton(theControl,title);
                        break;
                    case "System.Windows.Forms.DataGridView":
                        SetGridView((DataGridView)theControl);
                        break;

                    case "System.Windows.Forms.TextBox":
                        SetTextBox(theControl);
                        break;

                    case "System.Windows.Forms.TabControl":
                        SetTab((TabControl)theControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.TableLayoutPanel":
                        var pageControl = (TableLayoutPanel)theControl;
                        SetTableLayout(pageControl,title,tip,exceptions);
                        break;
                }
            }
        }

        /// <summary>
        /// Styles a GroupBox or DevExpress GroupControl. It sets a fixed font and the form color,
        /// replaces the caption when a title is given, and dispatches the children, including
        /// PictureBox, which no other container lists.
        /// </summary>
        void SetGroupBox(Control theGroup,string title, ToolTip tip,ArrayList exceptions=null){
                // Both the family and the size come from the template, so a group box's designer
                // font size is replaced by 10.
                theGroup.Font = new Font(groupBoxFont.FontFamily, groupBoxFont.Size);

                //Fix for transparent backcolor from mono repo
                theGroup.BackColor = formBGColor;

                // When a title is given it is used both as this caption and, passed on below, as
                // the text of every child label, button and check box.
                if (title != "")
                {
                    theGroup.Text = title.Replace(":", "");
                }

                foreach (Control theControl in theGroup.Controls)
                {

                    // exceptions is an Arraylist object containing controls to keep their original function untouched.
                    if (exceptions != null && exceptions.Contains(theControl.Name))
                        continue;

                    switch (theControl.GetType().ToString())
                    {
                        case "System.Windows.Forms.SplitContainer":
                            SetSplitContainer((SplitContainer)theControl,title,tip,exceptions);
                            break;
                        case "System.Windows.Forms.Label":
                            SetLabel(theControl,title);
                            break;

                        case "System.Windows.Forms.LinkLabel":
                            SetLinkLabel(theControl,title);
                            break;

                        case "System.Windows.Forms.Button":
                            SetButton((Button)theControl, title);
                            break;

                        case "System.Windows.Forms.GroupBox":
                            var groupBox = (GroupBox)theControl;
                            SetGroupBox(groupBox, title,tip,exceptions);
                            break;
                        // A GroupControl nested in a group box is recognised here. In panels,
                        // split containers and table layouts it would fall through unstyled.
                        case "DevExpress.XtraEditors.GroupControl":
                            var gBox = (GroupControl)theControl;
                            SetGroupBox(gBox, title, tip, exceptions);
                            break;
                        case "System.Windows.Forms.Panel":
                            var panelControl = (Panel)theControl;
                            SetPanel(panelControl, title, tip, exceptions);
                            break;
                        case "System.Windows.Forms.TreeView":
                            SetTreeView(theControl);
                            break;

                        case "System.Windows.Forms.ListBox":
                            SetListBox(theControl);

                            break;
                        case "System.Windows.Forms.NumericUpDown":
                            SetNumeric(theControl);

                            break;
                        case "System.Windows.Forms.ComboBox":
                            SetDdl(theControl);

                            break;

                        case "System.Windows.Forms.CheckBox":
                            SetCheckbox(theControl,title);
                            break;
                        case "System.Windows.Forms.RadioButton":
                            SetRadioButton(theControl,title);
                            break;
                        case "System.Windows.Forms.DataGridView":
                            SetGridView((DataGridView)theControl);
                            break;

                        case "System.Windows.Forms.TextBox":
                            SetTextBox(theControl);
                            break;

                        case "System.Windows.Forms.TabControl":
                            SetTab((TabControl)theControl,title,tip,exceptions);
                            break;
                        case "System.Windows.Forms.TableLayoutPanel":
                            var pageControl = (TableLayoutPanel)theControl;
                            SetTableLayout(pageControl,title,tip,exceptions);
                            break;
                        // PictureBox children are sent to SetPicture, which has an empty body, so
                        // pictures keep their designer appearance.
                        case "System.Windows.Forms.PictureBox":
                           SetPicture();
                           break;
                    }

                }
                return;
        }

        static void SetPicture()
        {
        }

        /// <summary>
        /// Styles a TableLayoutPanel with the groupBoxFont family at its own size and formBGColor,
        /// then dispatches each cell control.
        /// </summary>
        void SetTableLayout(TableLayoutPanel theTable, string title, ToolTip tip,ArrayList exceptions=null){
            theTable.Font = new Font(groupBoxFont.FontFamily, theTable.Font.Size);

            //Fix for transparent backcolor from mono repo
            theTable.BackColor = formBGColor;

            // Unlike group boxes and buttons, the table's Text takes the title as is, colons
            // included.
            if(title != ""){
                theTable.Text = title;
            }

            foreach (Control theControl in theTable.Controls)
            {

                // exceptions is an Arraylist object containing controls to keep their original function untouched.
                if (exceptions != null && exceptions.Contains(theControl.Name))
                    continue;

                switch (theControl.GetType().ToString())
                {
                    case "System.Windows.Forms.SplitContainer":
                        SetSplitContainer((SplitContainer)theControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.Label":
                        SetLabel(theControl,title);
                        break;

                    case "System.Windows.Forms.LinkLabel":
                        SetLinkLabel(theControl,title);
                        break;

                    case "System.Windows.Forms.Button":
                        SetButton((Button)theControl,title);
                        break;

                    case "System.Windows.Forms.GroupBox":
                        var groupBox = (GroupBox)theControl;
                        SetGroupBox(groupBox,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.Panel":
                        var panelControl = (Panel)theControl;
                        SetPanel(panelControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.TreeView":
                        SetTreeView(theControl);
                        break;

                    case "System.Windows.Forms.ListBox":
                        SetListBox(theControl);

                        break;
                    case "System.Windows.Forms.NumericUpDown":
                        SetNumeric(theControl);

                        break;
                    case "System.Windows.Forms.ComboBox":
                        SetDdl(theControl);

                        break;

                    case "System.Windows.Forms.CheckBox":
                        SetCheckbox(theControl,title);
                        break;
                    case "System.Windows.Forms.RadioButton":
                        SetRadioButton(theControl,title);
                        break;
                    case "System.Windows.Forms.DataGridView":
                        SetGridView((DataGridView)theControl);
                        break;

                    case "System.Windows.Forms.TextBox":
                        SetTextBox(theControl);
                        break;

                    case "System.Windows.Forms.TabControl":
                        SetTab((TabControl)theControl,title,tip,exceptions);
                        break;
                    case "System.Windows.Forms.TableLayoutPanel":
                        var pageControl = (TableLayoutPanel)theControl;
                        SetTableLayout(pageControl,title,tip,exceptions);
                        break;
                }
            }
        }

        /// <summary>
        /// Button styling without a tooltip, used by every container walk and by the Form and
        /// UserControl overloads. The look is the same as the tip-aware overload.
        /// </summary>
        void SetButton(ButtonBase btn,string title){
            if(title != ""){
                // Colons are stripped here as in the tip-aware version: "Next:" becomes "Next". An
                // empty title keeps the current text.
                btn.Text = title.Replace(":", "");
            }
            btn.Font = new Font(buttonFont.FontFamily, buttonFont.Size, buttonFont.Style);

            // Styling
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderColor = buttonBorderColor;
            btn.FlatAppearance.MouseOverBackColor = buttonMouseOverBackColor;
            btn.FlatAppearance.MouseDownBackColor = buttonMouseDownBackColor;
            btn.BackColor = buttonBGColor;
            btn.ForeColor = buttonForeColor;
            if (btn.Image != null)
                btn.Padding = new Padding(3,0,0,0);
        }

        /// <summary>
        /// Label styling without a tooltip. The text is replaced only for a non-empty title,
        /// without colon stripping or year expansion, so the label's own colon survives.
        /// </summary>
        void SetLabel(Control lbl, string title){
            if(title != ""){
                lbl.Text = title;
            }

            //Styling
            lbl.BackColor = Color.Transparent;
            lbl.Font = new Font(labelFont.FontFamily, labelFont.Size);
        }

        /// <summary>
        /// Link labels share the label font family but are drawn larger than plain labels.
        /// </summary>
        void SetLinkLabel(Control lbl, string title)
        {
            if (title != "")
            {
                lbl.Text = title;
            }

            //Styling
            lbl.BackColor = Color.Transparent;
            // The size is labelFont.Size + 2, so with the constructor's 10pt labels a link label
            // is drawn at 12pt.
            lbl.Font = new Font(labelFont.FontFamily, labelFont.Size + 2);
        }

        /// <summary>
        /// The radio button gets the radioButtonFont family at a fixed 10pt, not the template size,
        /// so changing fontSize does not reach radio buttons. Its background is set to Transparent.
        /// </summary>
        void SetRadioButton(Control radioButton, string title){
            if(title != ""){
                radioButton.Text = title.Replace(":", "");
            }
            //Styling
            radioButton.Font = new Font(radioButtonFont.FontFamily, 10);
            radioButton.BackColor = Color.Transparent;

        }

        /// <summary>
        /// Check box styling without a tooltip. It sets the colon-free title, the template font and
        /// a Transparent background, and a button-style check box then overrides that background
        /// with buttonBGColor.
        /// </summary>
        void SetCheckbox(Control checkBox, string title){
            if(title != ""){
                checkBox.Text = title.Replace(":", "");
            }
            checkBox.Font = new Font(checkBoxFont.FontFamily, checkBoxFont.Size);
            checkBox.BackColor = Color.Transparent;
            //Styling
            CheckBox cb = (CheckBox)checkBox;
            // The Transparent background set just above is replaced by buttonBGColor only for
            // Appearance.Button check boxes.
            if (cb.Appearance == Appearance.Button)
            {
                cb.FlatStyle = FlatStyle.Flat;
                cb.FlatAppearance.BorderColor = buttonBorderColor;
                cb.FlatAppearance.MouseOverBackColor = buttonMouseOverBackColor;
                cb.FlatAppearance.MouseDownBackColor = buttonMouseDownBackColor;
                cb.BackColor = buttonBGColor;
                cb.ForeColor = buttonForeColor;
                if (cb.Image != null)
                    cb.Padding = new Padding(3, 0, 0, 0);
            }
        }

        /// <summary>
        /// Combo boxes keep their own font size and take only the comboBoxFont family. Text, colors
        /// and items are left alone.
        /// </summary>
        void SetDdl(Control comboBox){
            //Styling
            comboBox.Font = new Font(comboBoxFont.FontFamily, comboBox.Font.Size);
        }

        /// <summary>
        /// Keeps the control's own size and swaps only the family, like SetDdl and SetTextBox.
        /// </summary>
        void SetNumeric(Control numericUpDown){
            numericUpDown.Font = new Font(numericUpDownFont.FontFamily, numericUpDown.Font.Size);
        }

        /// <summary>
        /// Unlike SetDdl, the template size is applied too, so list boxes are forced to 10pt.
        /// </summary>
        void SetListBox(Control listBox){
            //Styling
            listBox.Font = new Font(listBoxFont.FontFamily, listBoxFont.Size);
        }

        /// <summary>
        /// Tree views, like list boxes, take both family and size from their template, so node text
        /// is shown at 10pt.
        /// </summary>
        void SetTreeView(Control treeView){
            //Styling
            treeView.Font = new Font(treeViewFont.FontFamily, treeViewFont.Size);
        }
        /// <summary>
        /// The text box keeps its size and takes only the family, so its designer font size
        /// survives restyling.
        /// </summary>
        void SetTextBox(Control textBox){
            //Styling
            textBox.Font = new Font(textBoxFont.FontFamily, textBox.Font.Size);
        }

        /// <summary>
        /// Sets the grid font from the template, then sets the grid's BackgroundColor, the area
        /// outside the cells, to the BackColor of its topmost ancestor.
        /// </summary>
        void SetGridView(DataGridView dataGridView){
            //Styling
            dataGridView.Font = new Font(gridViewFont.FontFamily, gridViewFont.Size);

            //Fix for transparent backcolor from mono repo
            Color parentBackground = dataGridView.BackgroundColor;
            // When the grid has no parent, the loop does not run and BackgroundColor is reassigned
            // its own current value.
            Control parent = dataGridView.Parent;
            // The loop ends at the control whose Parent is null, so a grid inside a Transparent
            // panel inside a form painted 238,238,238 gets 238,238,238.
            while(parent != null){
                parentBackground = parent.BackColor;
                parent = parent.Parent;
            }
            // Only BackgroundColor is changed. Cell, header and row colors are left as the grid
            // defines them.
            dataGridView.BackgroundColor = parentBackground;
        }

        /// <summary>
        /// WinForms tab control variant. It takes the tabControlFont family at the control's own
        /// size and a Transparent background, then styles every page through SetPage.
        /// </summary>
        void SetTab(TabControl tabControl, string title, ToolTip tip,ArrayList exceptions = null)
        {
            // The control's size is kept, so a tab strip at 9pt stays 9pt in the new family.
            tabControl.Font = new Font(tabControlFont.FontFamily, tabControl.Font.Size);
            tabControl.BackColor = Color.Transparent;

            // The iteration goes over TabPages, so pages not yet shown are styled as well.
            foreach (TabPage page in tabControl.TabPages)
            {
                SetPage(page, title, tip, exceptions);
            }
        }

        #region Common functions

        /// <summary>
        /// Treats both null and DBNull.Value as missing and returns the fallback in either case.
        /// GetValueIfNull(null, "") and GetValueIfNull(DBNull.Value, "") both give "", while
        /// "Close" is returned as is.
        /// </summary>
        public static object GetValueIfNull(object fval, object fValIfNull)
        {
            if (fval == null)
            {
                return fValIfNull;
            }

            // DBNull.Value is a singleton, so the reference comparison catches every database
            // null.
            if (fval == DBNull.Value)
            {
                return fValIfNull;
            }

            // Any other value, including an empty string or zero, counts as present and is
            // returned unchanged.
            return fval;
        }
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Makes Dispose idempotent: after the first call the flag stays true, and later calls do
        /// nothing.
        /// </summary>
        private bool _disposedValue = false; // To detect redundant calls

        /// <summary>
        /// Standard dispose pattern. Managed fonts are released only when disposing is true, and
        /// the flag is set either way so the fonts are never released twice.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call skips everything below, so each template font is disposed at
            // most once.
            if (!_disposedValue)
            {
                // All thirteen template fonts are disposed here. SetLanguage reads them, so
                // styling calls must come before Dispose.
                if (disposing)
                {
                    buttonFont.Dispose();
                    checkBoxFont.Dispose();
                    comboBoxFont.Dispose();
                    gridViewFont.Dispose();
                    labelFont.Dispose();
                    listBoxFont.Dispose();
                    numericUpDownFont.Dispose();
                    panelFont.Dispose();
                    radioButtonFont.Dispose();
                    tabControlFont.Dispose();
                    textBoxFont.Dispose();
                    treeViewFont.Dispose();
                    groupBoxFont.Dispose();
                }

                // Set outside the disposing branch so that even a call with disposing false marks
                // the object as finished.
                _disposedValue = true;
            }
        }

        /// <summary>
        /// Public entry point. It runs the managed cleanup path and then removes the object from
        /// finalization.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            // Called after cleanup, so if Dispose(true) throws, the object stays registered for
            // finalization.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
