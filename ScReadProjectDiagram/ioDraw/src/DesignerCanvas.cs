using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace calnoVio.ioDraw.Components
{
    /// <summary>
    /// Canvas of a diagram: DesignerItems placed by Canvas.Left/Top and the Connections drawn
    /// between their connectors.
    /// </summary>
    public class DesignerCanvas : Canvas
    {
        public DesignerCanvas()
        {
            SelectionService = new SelectionService();
        }

        /// <summary>A canvas for one system of the project file; the diagram needs nothing more from the file.</summary>
        public DesignerCanvas(string file) : this()
        {
        }

        public SelectionService SelectionService { get; private set; }

        /// <summary>
        /// The connector named <paramref name="name"/> of the item or connection with the given id, or
        /// null when there is none.
        /// </summary>
        public Connector GetConnector(Guid id, string name)
        {
            DesignerItem item = Children.OfType<DesignerItem>().FirstOrDefault(i => i.ID == id);
            if (item != null)
                return item.Connectors.FirstOrDefault(c => c.Name == name);

            Connection connection = Children.OfType<Connection>().FirstOrDefault(c => c.ID == id);
            ConnectorExt ext = connection?.ConnectorExtList.FirstOrDefault(e => e.Connector.Name == name);
            if (ext == null) return null;
            ext.Connector.ParentConnection = connection;
            return ext.Connector;
        }

        /// <summary>Gives the item its connectors, one in the middle of each side, named after the side.</summary>
        public static void SetConnectorDecoratorTemplate(DesignerItem item)
        {
            if (item.Connectors.Count > 0) return;
            foreach (ConnectorOrientation side in new[] { ConnectorOrientation.Left, ConnectorOrientation.Top, ConnectorOrientation.Right, ConnectorOrientation.Bottom })
                item.Connectors.Add(new Connector { Name = side.ToString(), Orientation = side, ParentDesignerItem = item });
        }
    }

    /// <summary>The items and connections selected on a canvas.</summary>
    public class SelectionService
    {
        private readonly List<object> currentSelection = new List<object>();

        public void ClearSelection()
        {
            currentSelection.Clear();
        }

        public void AddToSelection(object item)
        {
            if (!currentSelection.Contains(item))
                currentSelection.Add(item);
        }
    }
}
