using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace calnoVio.ioDraw.Components
{
    /// <summary>A shape on a DesignerCanvas; its Content is the shape's drawing.</summary>
    public class DesignerItem : ContentControl
    {
        public DesignerItem(Guid id)
        {
            ID = id;
        }

        public Guid ID { get; private set; }
        public Guid ParentID { get; set; }
        public bool IsGroup { get; set; }
        public string Category { get; set; }
        public string DisplayName { get; set; }
        public string EditNote { get; set; }
        public bool ShowNote { get; set; }
        public Point NameTagRelPosition { get; set; }

        internal List<Connector> Connectors { get; } = new List<Connector>();
    }
}
