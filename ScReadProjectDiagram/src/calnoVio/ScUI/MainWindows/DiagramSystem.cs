/*
 * Holds one diagram of the project: its identity, name, description and child ids, plus the XML
 * element (Root) its shapes and connections are read from. The diagram is shown in a WPF tab whose
 * content is a DesignerCanvas. LoadContent rebuilds that canvas from Root in a fixed order: it
 * clears children and selection, adds each shape element as a DesignerItem, then adds each
 * connection, which may attach to connectors of those items. Both loaders shift stored coordinates
 * by Root's optional OffsetX/OffsetY attributes. ToXml writes back only the header attributes and
 * child ids, not the contents of Root, and renaming updates the tab header.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;
using calnoVio.ioDraw.Components;
using calnoVio.Mvvm;

namespace calnoVio.ScUI.MainWindows
{
/// <summary>
/// ObservableObject supplies OnPropertyChanged, and only Name raises it here, so changes to the
/// other properties are not announced.
/// </summary>
public class DiagramSystem : ObservableObject, ISystem
    {
        /// <summary>
        /// Backing field for Name, written only through the setter so the tab header and the
        /// notification stay in step.
        /// </summary>
        private string name;

        public Guid ID { get; set; }
        /// <summary>
        /// Its Content must be a DesignerCanvas; MyCanvas, LoadContent and LoadConnections all
        /// reach the canvas through it.
        /// </summary>
        public TabItem TabItem { get; set; }

        /// <summary>
        /// Each id is written as a child element by ToXml; the constructor creates the list so that
        /// loop also works with no children.
        /// </summary>
        public List<Guid> ChildrenIds { get; set; }
        /// <summary>
        /// Expected to contain shapes/shape and conns/conn elements; when it is null, both loaders
        /// return without adding anything.
        /// </summary>
        public XElement Root { get; set; }

        public string Name
        {
            get => name;
            set {
                // An unchanged value returns early, so no notification is raised and the header is
                // left alone.
                if (value == name) return;
                name = value;
                // Only a rename updates the header; assigning TabItem later does not copy the
                // current Name into it.
                if (TabItem != null)
                    TabItem.Header = name;
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Description { get; set; }
        /// <summary>
        /// Written by ToXml as the "cls" attribute.
        /// </summary>
        public double ClassID { get; set; }

        /// <summary>
        /// TabItem 的 Content 是 DesignerCanvas
        /// </summary>
        public DesignerCanvas MyCanvas => TabItem?.Content as DesignerCanvas;

        public DiagramSystem()
        {
            ChildrenIds = new List<Guid>();
        }

        /// <summary>
        /// 添加到TabItem中
        /// </summary>
        /// <param name="toBeSelected"></param>
        public void LoadContent(bool toBeSelected = false)
        {
            //mycanvas
            var myCanvas = this.MyCanvas;
            // Needs TabItem.Content to be a DesignerCanvas, else this throws; the selection is
            // cleared as well so no removed element stays selected. Items are loaded before
            // connections because connections look up connectors on items already on the canvas.
            myCanvas.Children.Clear();
            myCanvas.SelectionService.ClearSelection();

            //添加designeritem
            LoadDesignerItems(MyCanvas, toBeSelected);

            //添加连接线
            LoadConnections(toBeSelected);

            // ※ 解决控件加载完成后，不能自动重绘的问题
            MyCanvas.InvalidateVisual();
        }

        public void Add2CanvasSimpleTest(DesignerCanvas canvas)
        {
            // Draws a red 3-pixel diagonal from (1,1) to (50,50) straight onto the given canvas,
            // independent of Root.
            Line line1 = new Line();
            line1.Stroke = Brushes.Red;
            line1.X1 = 1;
            line1.X2 = 50;
            line1.Y1 = 1;
            line1.Y2 = 50;
            line1.StrokeThickness = 3;
            canvas.Children.Add(line1);
        }

        /// <summary>
        /// 将XML元素添加到画布中
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="toBeSelected"></param>
        public void LoadDesignerItems(DesignerCanvas canvas, bool toBeSelected = false)
        {
            // Unlike LoadConnections, this takes the canvas as a parameter. A missing offset
            // attribute counts as 0, and values are parsed with the invariant culture, so "12.5"
            // reads the same on any system locale.
            if (Root == null) return;
            //整体偏移量
            double offsetX = Root.Attribute("OffsetX") == null ? 0 : double.Parse(Root.Attribute("OffsetX").Value, CultureInfo.InvariantCulture);
            double offsetY = Root.Attribute("OffsetY") == null ? 0 : double.Parse(Root.Attribute("OffsetY").Value, CultureInfo.InvariantCulture);

            //遍历图元节点
            var shapesRoot = Root.Elements("shapes").Elements("shape");
            foreach (var shapeRoot in shapesRoot)
            {
                // The offsets are passed to the helper so each item is placed with the
                // whole-diagram shift applied.
                DesignerItem item = DesignerItemHelper.DeserializeDesignerItem(shapeRoot, offsetX, offsetY);
                canvas.Children.Add(item);

                //设置为选择状态
                if (toBeSelected) canvas.SelectionService.AddToSelection(item);
                // The connector decorator template is applied only after the item is already a
                // child of the canvas.
                DesignerCanvas.SetConnectorDecoratorTemplate(item);
            }
        }

        public XElement ToXml()
        {
            // XAttribute rejects a null value, so Name must be set before calling this; a null
            // Description is written as an empty attribute instead.
            XElement sysRoot = new XElement("systemItem",
                new XAttribute("id", ID),
                new XAttribute("cls", ClassID),
                new XAttribute("sysName", Name),
                new XAttribute("sysDesc", Description ?? ""));

            foreach (var item in ChildrenIds)
            {
                XElement child = new XElement("child", new XAttribute("id", item));
                sysRoot.Add(child);
            }

            return sysRoot;
        }

        /// <summary>
        /// 从XML加载连接线，connection的点有可能是固定的，有可能是connector
        /// </summary>
        /// <param name="toBeSelected"></param>
        public void LoadConnections(bool toBeSelected = false)
        {
            // Reads the canvas from TabItem.Content, which must be a DesignerCanvas; the offsets
            // are parsed the same way as in LoadDesignerItems.
            if (Root == null) return;

            //canvas
            var canvas = TabItem.Content as DesignerCanvas;

            //整体偏移量
            double offsetX = Root.Attribute("OffsetX") == null ? 0 : double.Parse(Root.Attribute("OffsetX").Value, CultureInfo.InvariantCulture);
            double offsetY = Root.Attribute("OffsetY") == null ? 0 : double.Parse(Root.Attribute("OffsetY").Value, CultureInfo.InvariantCulture);

            // String ids of connections already added; it decides both when the loop ends and
            // whether an Overview dependency is met.
            List<string> retLis = new List<string>();
            // A lazy query, enumerated again each time the while test calls Count().
            var conns = Root.Elements("conns").Elements("conn");
            // Repeats whole passes until every conn id is in retLis or a pass loads none. In
            // "Overview" a conn is deferred to a later pass while its srcConn or sinkConn names a
            // connection not yet loaded, so connections hanging off other connections are always
            // built after them.
            while (retLis.Count != conns.Count())
            {
                int loadedBefore = retLis.Count;
                foreach (var conn in conns)
                {
                    // Every conn must carry id and each attribute read below; a missing one makes
                    // .Value throw a NullReferenceException.
                    string connID = conn.Attribute("id").Value;
                    if (retLis.Contains(connID))
                        continue;
                    // The dependency check applies only to a system named exactly "Overview";
                    // anywhere else each conn loads in the first pass, in document order.
                    if (Name == "Overview")
                    {
                        string srcConn = conn.Attribute("srcConn").Value;
                        if (!string.IsNullOrEmpty(srcConn) && !retLis.Contains(srcConn))
                        {
                            continue;
                        }
                        string sinkConn = conn.Attribute("sinkConn").Value;
                        if (!string.IsNullOrEmpty(sinkConn) && !retLis.Contains(sinkConn))
                        {
                            continue;
                        }
                    }
                    // connID must parse as a Guid, or the constructor throws.
                    Guid id = new Guid(connID);

                    Connection connection = null;

                    //source
                    Connector source = null;
                    ConnectPoint sourceConnectPoint;

                    //connector
                    if (!string.IsNullOrEmpty(conn.Attribute("srcConn").Value))
                    {
                        var sourceConnector = conn.Attribute("srcConn").Value;
                        var sourceConnectorGuid = new Guid(sourceConnector);
                        var element = conn.Attribute("srcName").Value;
                        source = canvas.GetConnector(sourceConnectorGuid, element);
                    }
                    //designeritem
                    else if (conn.Attribute("srcItem").Value.Length == 36 && conn.Attribute("srcItem").Value.Contains("-"))
                    {
                        var sourceConnector = conn.Attribute("srcItem").Value;
                        var sourceConnectorGuid = new Guid(sourceConnector);
                        var element = conn.Attribute("srcName").Value;
                        source = canvas.GetConnector(sourceConnectorGuid, element);
                    }

                    // srcPoint is stored as "x,y" and always read, even when a connector was
                    // found. For example, "10,20" with OffsetX 5 and OffsetY -2 gives the point
                    // (15,18).
                    double sourcex = Convert.ToDouble(conn.Attribute("srcPoint").Value.Split(',')[0], CultureInfo.InvariantCulture);
                    double sourcey = Convert.ToDouble(conn.Attribute("srcPoint").Value.Split(',')[1], CultureInfo.InvariantCulture);
                    sourceConnectPoint = new ConnectPoint(new Point(sourcex + offsetX, sourcey + offsetY));
                    // ConnectorInfo is built only when srcInfoOrien is non-empty. Its left, top
                    // and size are taken as stored without the offsets, while Position gets the
                    // offset point.
                    if (!string.IsNullOrEmpty(conn.Attribute("srcInfoOrien").Value))
                    {
                        sourceConnectPoint.ConnectorInfo = new ConnectorInfo();
                        sourceConnectPoint.ConnectorInfo.Orientation = (ConnectorOrientation)Enum.Parse(typeof(ConnectorOrientation), conn.Attribute("srcInfoOrien").Value);
                        sourceConnectPoint.ConnectorInfo.DesignerItemLeft = Convert.ToDouble(conn.Attribute("srcInfoLeft").Value, CultureInfo.InvariantCulture);
                        sourceConnectPoint.ConnectorInfo.DesignerItemTop = Convert.ToDouble(conn.Attribute("srcInfoTop").Value, CultureInfo.InvariantCulture);
                        sourceConnectPoint.ConnectorInfo.DesignerItemSize = new Size(
                            Convert.ToDouble(conn.Attribute("srcInfoSize").Value.Split(',')[0], CultureInfo.InvariantCulture),
                            Convert.ToDouble(conn.Attribute("srcInfoSize").Value.Split(',')[1], CultureInfo.InvariantCulture));
                        sourceConnectPoint.ConnectorInfo.Position = sourceConnectPoint.Point;
                    }

                    //sink
                    Connector sink = null;
                    ConnectPoint sinkConnectPoint;

                    //connector
                    if (!string.IsNullOrEmpty(conn.Attribute("sinkConn").Value))
                    {
                        var sourceConnector = conn.Attribute("sinkConn").Value;
                        var sourceConnectorGuid = new Guid(sourceConnector);
                        var element = conn.Attribute("sinkName").Value;
                        sink = canvas.GetConnector(sourceConnectorGuid, element);
                    }
                    //designeritem
                    else if (conn.Attribute("sinkItem").Value.Length == 36 && conn.Attribute("sinkItem").Value.Contains("-"))
                    {
                        var sourceConnector = conn.Attribute("sinkItem").Value;
                        var sourceConnectorGuid = new Guid(sourceConnector);
                        var element = conn.Attribute("sinkName").Value;
                        sink = canvas.GetConnector(sourceConnectorGuid, element);
                    }

                    double sinkX = Convert.ToDouble(conn.Attribute("sinkPoint").Value.Split(',')[0], CultureInfo.InvariantCulture);
                    double sinkY = Convert.ToDouble(conn.Attribute("sinkPoint").Value.Split(',')[1], CultureInfo.InvariantCulture);
                    sinkConnectPoint = new ConnectPoint(new Point(sinkX + offsetX, sinkY + offsetY));
                    if (!string.IsNullOrEmpty(conn.Attribute("sinkInfoOrien").Value))
                    {
                        sinkConnectPoint.ConnectorInfo = new ConnectorInfo();
                        sinkConnectPoint.ConnectorInfo.Orientation = (ConnectorOrientation)Enum.Parse(typeof(ConnectorOrientation), conn.Attribute("sinkInfoOrien").Value);
                        sinkConnectPoint.ConnectorInfo.DesignerItemLeft = Convert.ToDouble(conn.Attribute("sinkInfoLeft").Value, CultureInfo.InvariantCulture);
                        sinkConnectPoint.ConnectorInfo.DesignerItemTop = Convert.ToDouble(conn.Attribute("sinkInfoTop").Value, CultureInfo.InvariantCulture);
                        sinkConnectPoint.ConnectorInfo.DesignerItemSize = new Size(
                            Convert.ToDouble(conn.Attribute("sinkInfoSize").Value.Split(',')[0], CultureInfo.InvariantCulture),
                            Convert.ToDouble(conn.Attribute("sinkInfoSize").Value.Split(',')[1], CultureInfo.InvariantCulture));
                        sinkConnectPoint.ConnectorInfo.Position = sinkConnectPoint.Point;
                    }

                    //根据连接点情况构建Connectionr
                    if (source != null && sink != null)
                    {
                        connection = new Connection(id, source, sink);
                        connection.SourcePoint = sourceConnectPoint;
                        connection.SinkPoint = sinkConnectPoint;
                        connection.SourceArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), conn.Attribute("srcArrow").Value);
                        connection.SinkArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), conn.Attribute("sinkArrow").Value);
                    }
                    else if (source != null && sink == null)
                    {
                        connection = new Connection(id, source, sinkConnectPoint);
                        connection.SourcePoint = sourceConnectPoint;
                        connection.SourceArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), conn.Attribute("srcArrow").Value);
                        connection.SinkArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), conn.Attribute("sinkArrow").Value);
                    }
                    else if (source == null && sink != null)
                    {
                        // With only the sink resolved, it is passed as the connection's first
                        // connector, so the sink point becomes SourcePoint. The arrows are swapped
                        // to keep srcArrow on the free end built from srcPoint, which is now the
                        // connection's sink.
                        connection = new Connection(id, sink, sourceConnectPoint);
                        connection.SourcePoint = sinkConnectPoint;
                        connection.SinkArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), conn.Attribute("srcArrow").Value);
                        connection.SourceArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), conn.Attribute("sinkArrow").Value);
                    }
                    else
                    {
                        // Neither end resolved, so the line runs between two fixed points.
                        connection = new Connection(id, sourceConnectPoint, sinkConnectPoint);
                        connection.SourceArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), conn.Attribute("srcArrow").Value);
                        connection.SinkArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), conn.Attribute("sinkArrow").Value);
                    }

                    //注记需要DashStyle
                    var sinkItem = connection.Sink;
                    var sourceItem = connection.Source;
                    if (sinkItem != null) if (sinkItem.ParentDesignerItem != null) if (sinkItem.ParentDesignerItem.Category.Equals("Note")) connection.StrokeDashArray = new DoubleCollection() { 1, 3 };
                    if (sourceItem != null) if (sourceItem.ParentDesignerItem != null) if (sourceItem.ParentDesignerItem.Category.Equals("Note")) connection.StrokeDashArray = new DoubleCollection() { 1, 3 };

                    // z is parsed with the current culture and sets the stacking order among the
                    // canvas children.
                    Panel.SetZIndex(connection, int.Parse(conn.Attribute("z").Value));

                    //初始化connection的属性
                    connection.PIDName = conn.Attribute("pidName").Value;
                    connection.StreamName = conn.Attribute("streamName").Value;
                    connection.DisplayName = conn.Attribute("display").Value;
                    // hasStream must read as "True" or "False" (case-insensitive), or Convert
                    // throws.
                    connection.HasStream = Convert.ToBoolean(conn.Attribute("hasStream").Value);

                    // Each connExt becomes a ConnectorExt on this connection, with its position
                    // used as stored, without the offsets. Its connector is named from conName,
                    // which is what a dependent conn's srcName or sinkName passes to GetConnector
                    // with this connection's id.
                    var conExts = conn.Elements("connExts").Elements("connExt");
                    foreach (var conExt in conExts)
                    {
                        double ratio = Convert.ToDouble(conExt.Attribute("ratio").Value, CultureInfo.InvariantCulture);
                        double x = Convert.ToDouble(conExt.Attribute("position").Value.Split(',')[0], CultureInfo.InvariantCulture);
                        double y = Convert.ToDouble(conExt.Attribute("position").Value.Split(',')[1], CultureInfo.InvariantCulture);
                        Point position = new Point(x, y);
                        ConnectorOrientation orientation = (ConnectorOrientation)Enum.Parse(typeof(ConnectorOrientation), conExt.Attribute("orientation").Value);
                        string elementName = conExt.Attribute("conName").Value;
                        ConnectorExt ext = new ConnectorExt(ratio, orientation, position);
                        ext.Connector.Name = elementName;
                        connection.ConnectorExtList.Add(ext);
                    }

                    //添加线
                    canvas.Children.Add(connection);

                    //添加选择状态
                    if (toBeSelected) canvas.SelectionService.AddToSelection(connection);
                    // Recording the id is what lets a deferred Overview conn that refers to this
                    // connection load in a later pass.
                    retLis.Add(connection.ID.ToString());
                }
                // A pass that loads nothing means the remaining conns can never be resolved.
                if (retLis.Count == loadedBefore) break;
            }
        }
    }
}
