using System.Windows;
using System.Windows.Controls;

namespace calnoVio.ioDraw.Components
{
    public enum ConnectorOrientation { None, Left, Top, Right, Bottom }

    public enum ArrowSymbol { None, Arrow }

    /// <summary>
    /// An end point for connections: on a side of a DesignerItem, on a Connection (through a
    /// ConnectorExt), or free at a point.
    /// </summary>
    public class Connector : FrameworkElement
    {
        private Point position;

        public DesignerItem ParentDesignerItem { get; set; }
        public Connection ParentConnection { get; set; }
        public ConnectorOrientation Orientation { get; set; }

        /// <summary>On an item, the middle of the side named by Orientation; else the point it was given.</summary>
        public Point Position
        {
            get
            {
                DesignerItem item = ParentDesignerItem;
                if (item == null) return position;
                double left = Canvas.GetLeft(item), top = Canvas.GetTop(item);
                switch (Orientation)
                {
                    case ConnectorOrientation.Left: return new Point(left, top + item.Height / 2);
                    case ConnectorOrientation.Top: return new Point(left + item.Width / 2, top);
                    case ConnectorOrientation.Right: return new Point(left + item.Width, top + item.Height / 2);
                    case ConnectorOrientation.Bottom: return new Point(left + item.Width / 2, top + item.Height);
                    default: return new Point(left + item.Width / 2, top + item.Height / 2);
                }
            }
            set { position = value; }
        }

        public ConnectorInfo GetInfo()
        {
            ConnectorInfo info = new ConnectorInfo { Orientation = Orientation, Position = Position };
            if (ParentDesignerItem != null)
            {
                info.DesignerItemLeft = Canvas.GetLeft(ParentDesignerItem);
                info.DesignerItemTop = Canvas.GetTop(ParentDesignerItem);
                info.DesignerItemSize = new Size(ParentDesignerItem.Width, ParentDesignerItem.Height);
            }
            return info;
        }
    }

    /// <summary>Where a connector sits and the bounds of the item it belongs to.</summary>
    public class ConnectorInfo
    {
        public ConnectorOrientation Orientation { get; set; }
        public double DesignerItemLeft { get; set; }
        public double DesignerItemTop { get; set; }
        public Size DesignerItemSize { get; set; }
        public Point Position { get; set; }
    }

    /// <summary>A fixed end of a connection.</summary>
    public class ConnectPoint
    {
        public ConnectPoint(Point point)
        {
            Point = point;
        }

        public Point Point { get; set; }
        public ConnectorInfo ConnectorInfo { get; set; }
    }

    /// <summary>A connector placed on a connection, at Ratio of its length, for lines that branch off it.</summary>
    public class ConnectorExt
    {
        public ConnectorExt(double ratio, ConnectorOrientation orientation, Point position)
        {
            Ratio = ratio;
            Orientation = orientation;
            Position = position;
            Connector = new Connector { Orientation = orientation, Position = position };
        }

        public double Ratio { get; set; }
        public ConnectorOrientation Orientation { get; set; }
        public Point Position { get; set; }
        public Connector Connector { get; private set; }
    }
}
