using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace calnoVio.ioDraw.Components
{
    /// <summary>
    /// A shape on a DesignerCanvas; its Content is the shape's drawing. Its DisplayName, and below
    /// it the EditNote while ShowNote is set, are drawn at NameTagRelPosition.
    /// </summary>
    public class DesignerItem : ContentControl
    {
        private string displayName;
        private string editNote;
        private bool showNote;
        private Point nameTagRelPosition;

        public DesignerItem(Guid id)
        {
            ID = id;
        }

        public Guid ID { get; private set; }
        public Guid ParentID { get; set; }
        public bool IsGroup { get; set; }
        public string Category { get; set; }
        public string DisplayName { get { return displayName; } set { displayName = value; InvalidateVisual(); } }
        public string EditNote { get { return editNote; } set { editNote = value; InvalidateVisual(); } }
        public bool ShowNote { get { return showNote; } set { showNote = value; InvalidateVisual(); } }

        /// <summary>Top left of the name tag, from the item's top left corner.</summary>
        public Point NameTagRelPosition { get { return nameTagRelPosition; } set { nameTagRelPosition = value; InvalidateVisual(); } }

        internal List<Connector> Connectors { get; } = new List<Connector>();

        protected override void OnRender(DrawingContext dc)
        {
            string text = ShowNote && !string.IsNullOrEmpty(EditNote) ? DisplayName + "\n" + EditNote : DisplayName;
            if (!string.IsNullOrEmpty(text))
                dc.DrawText(Text(this, text), NameTagRelPosition);
        }

        /// <summary>The text in the control's font, in black like the lines.</summary>
        internal static FormattedText Text(Control owner, string text)
        {
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(owner.FontFamily, owner.FontStyle, owner.FontWeight, owner.FontStretch),
                owner.FontSize, Brushes.Black, VisualTreeHelper.GetDpi(owner).PixelsPerDip);
        }
    }
}
