/*
 * Saves diagram connections to XML and rebuilds them from it, linking each end to a shape or
 * connection already on a DesignerCanvas. SerializeConnections writes one "conn" element per
 * connection, with parent IDs, points, connector geometry, arrow symbols and z-order, and nests a
 * "connExts" child built by SerializeConnectorExts. DeserializeConnection reads one such element
 * back and shifts the stored end points by an offset. Because ends are resolved through
 * canvas.GetConnector, the items and connections they attach to must already be on the canvas
 * before a connection is read. Numbers go through the invariant culture in both directions, so a
 * file saved under one locale reads back under another.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using calnoVio.ioDraw.Components;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;
using System.Globalization;

namespace calnoVio.ScUI.MainWindows
{
    public static class ConnectionHelper
    {
        
        /// <summary>
        /// Every attribute read here through Attribute(...).Value must be present, or a
        /// NullReferenceException is thrown. Malformed GUIDs, numbers or enum names throw format or
        /// argument exceptions instead of being skipped. An end whose parent cannot be resolved is
        /// not an error: it becomes a free ConnectPoint, and the branch at the bottom builds the
        /// connection to match.
        /// </summary>
        public static Connection DeserializeConnection(XElement connectionXML, DesignerCanvas canvas, double offsetX, double offsetY)
        {
            Connection _connection = null;
            Guid _connectionID = new Guid(connectionXML.Attribute("id").Value);

            //source connector
            string _srcParentItemString;
            Connector _srcConnector = null;
            ConnectPoint _sourcePoint = null;
            // An empty attribute is the value the serializer writes when there is no parent of
            // that kind. srcConn (an end attached to another connection) is checked before
            // srcItem, so if both are filled the connection parent wins.
            if (!string.IsNullOrEmpty(connectionXML.Attribute("srcConn").Value))
            {
                _srcParentItemString = connectionXML.Attribute("srcConn").Value;
                Guid _srcParentItemID = new Guid(_srcParentItemString);
                string _srcParentName = connectionXML.Attribute("srcName").Value;
                _srcConnector = canvas.GetConnector(_srcParentItemID, _srcParentName);
            }
            else if(connectionXML.Attribute("srcItem").Value.Length == 36 && connectionXML.Attribute("srcItem").Value.Contains("-"))
            {
                // This branch runs only when srcItem has the 36-character hyphenated form that
                // Guid.ToString() produces. An empty value fails the test and leaves the source
                // unattached.
                _srcParentItemString = connectionXML.Attribute("srcItem").Value;
                Guid _srcParentItemID = new Guid(_srcParentItemString);
                string _srcParentName = connectionXML.Attribute("srcName").Value;
                _srcConnector = canvas.GetConnector(_srcParentItemID, _srcParentName);
            }
            // srcPoint holds "x,y" as written by Point.ToString with the invariant culture. For
            // example, "120.5,40" gives x = 120.5 and y = 40, and the offsets are then added to
            // each coordinate.
            double _srcPointX = Convert.ToDouble(connectionXML.Attribute("srcPoint").Value.Split(',')[0], CultureInfo.InvariantCulture);
            double _srcPointY = Convert.ToDouble(connectionXML.Attribute("srcPoint").Value.Split(',')[1], CultureInfo.InvariantCulture);
            //source point
            _sourcePoint = new ConnectPoint(new System.Windows.Point(_srcPointX + offsetX, _srcPointY + offsetY));
            if (!string.IsNullOrEmpty(connectionXML.Attribute("srcInfoOrien").Value))
            {
                // Connector geometry is restored only when an orientation was saved.
                // DesignerItemLeft and DesignerItemTop are used exactly as stored, without the
                // offset. Position, by contrast, is set to the point that already includes the
                // offset.
                _sourcePoint.ConnectorInfo = new ConnectorInfo();
                _sourcePoint.ConnectorInfo.Orientation = (ConnectorOrientation)Enum.Parse(typeof(ConnectorOrientation), connectionXML.Attribute("srcInfoOrien").Value);
                _sourcePoint.ConnectorInfo.DesignerItemLeft = Convert.ToDouble(connectionXML.Attribute("srcInfoLeft").Value, CultureInfo.InvariantCulture);
                _sourcePoint.ConnectorInfo.DesignerItemTop = Convert.ToDouble(connectionXML.Attribute("srcInfoTop").Value, CultureInfo.InvariantCulture);
                _sourcePoint.ConnectorInfo.DesignerItemSize = new Size(Convert.ToDouble(connectionXML.Attribute("srcInfoSize").Value.Split(',')[0], CultureInfo.InvariantCulture),
                                                                              Convert.ToDouble(connectionXML.Attribute("srcInfoSize").Value.Split(',')[1], CultureInfo.InvariantCulture));
                
                _sourcePoint.ConnectorInfo.Position = _sourcePoint.Point;
            }

            //sink connector
            string _sinkParentItemString;
            Connector _sinkConnector = null;
            ConnectPoint _sinkPoint = null;
            // Mirrors the source lookup: sinkConn takes precedence over sinkItem, and an empty or
            // non-GUID-shaped value leaves the sink free.
            if (!string.IsNullOrEmpty(connectionXML.Attribute("sinkConn").Value))
            {               
                _sinkParentItemString = connectionXML.Attribute("sinkConn").Value;
                Guid _sinkParentItemID = new Guid(_sinkParentItemString);
                string _sinkParentName = connectionXML.Attribute("sinkName").Value;
                _sinkConnector = canvas.GetConnector(_sinkParentItemID, _sinkParentName);
            }
            else if(connectionXML.Attribute("sinkItem").Value.Length ==36 && connectionXML.Attribute("sinkItem").Value.Contains("-"))
            {
                _sinkParentItemString = connectionXML.Attribute("sinkItem").Value;
                Guid _sinkParentItemID = new Guid(_sinkParentItemString);
                string _sinkParentName = connectionXML.Attribute("sinkName").Value;
                _sinkConnector = canvas.GetConnector(_sinkParentItemID, _sinkParentName);
            }
            double _sinkPointX = Convert.ToDouble(connectionXML.Attribute("sinkPoint").Value.Split(',')[0], CultureInfo.InvariantCulture);
            double _sinkPointY = Convert.ToDouble(connectionXML.Attribute("sinkPoint").Value.Split(',')[1], CultureInfo.InvariantCulture);
            //sink point
            _sinkPoint =  new ConnectPoint(new System.Windows.Point(_sinkPointX + offsetX, _sinkPointY + offsetY));
            // The serializer writes an empty sinkInfoOrien when the connection had no Sink. In
            // that case the sink point gets no ConnectorInfo.
            if (!string.IsNullOrEmpty(connectionXML.Attribute("sinkInfoOrien").Value))
            {
                _sinkPoint.ConnectorInfo = new ConnectorInfo();
                _sinkPoint.ConnectorInfo.Orientation = (ConnectorOrientation)Enum.Parse(typeof(ConnectorOrientation), connectionXML.Attribute("sinkInfoOrien").Value);
                _sinkPoint.ConnectorInfo.DesignerItemLeft = Convert.ToDouble(connectionXML.Attribute("sinkInfoLeft").Value, CultureInfo.InvariantCulture);
                _sinkPoint.ConnectorInfo.DesignerItemTop = Convert.ToDouble(connectionXML.Attribute("sinkInfoTop").Value, CultureInfo.InvariantCulture);
                _sinkPoint.ConnectorInfo.DesignerItemSize = new Size(Convert.ToDouble(connectionXML.Attribute("sinkInfoSize").Value.Split(',')[0], CultureInfo.InvariantCulture),
                                                                              Convert.ToDouble(connectionXML.Attribute("sinkInfoSize").Value.Split(',')[1], CultureInfo.InvariantCulture));
                _sinkPoint.ConnectorInfo.Position = _sinkPoint.Point;
            }

            // Four cases, chosen by which ends resolved to a connector. Each case uses the
            // matching Connection constructor.
            if (_srcConnector != null && _sinkConnector != null)
            {
                _connection = new Connection(_connectionID, _srcConnector, _sinkConnector);
                _connection.SourcePoint = _sourcePoint;
                _connection.SinkPoint = _sinkPoint;
                _connection.SourceArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), connectionXML.Attribute("srcArrow").Value);
                _connection.SinkArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), connectionXML.Attribute("sinkArrow").Value);

            }
            else if (_srcConnector != null && _sinkConnector == null)
            {
                // Source attached and sink free: the stored sink point becomes the loose end. Only
                // SourcePoint is assigned afterwards.
                _connection = new Connection(_connectionID, _srcConnector, _sinkPoint);
                _connection.SourcePoint = _sourcePoint;
                _connection.SourceArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), connectionXML.Attribute("srcArrow").Value);
                _connection.SinkArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), connectionXML.Attribute("sinkArrow").Value);

            }
            else if (_srcConnector == null && _sinkConnector != null)
            {
                // Only the sink resolved, so it is passed in the source slot and the stored source
                // point becomes the free end. The stored sink point is then set as SourcePoint,
                // and srcArrow and sinkArrow are swapped so each arrow stays on the same physical
                // end. For example, if srcArrow is "X" and sinkArrow is "Y", the attached end gets
                // "Y".
                _connection = new Connection(_connectionID, _sinkConnector, _sourcePoint);
                _connection.SourcePoint = _sinkPoint;
                _connection.SinkArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), connectionXML.Attribute("srcArrow").Value);
                _connection.SourceArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), connectionXML.Attribute("sinkArrow").Value);

            }
            else
            {
                // Neither end resolved: the result is a free-standing line between the two offset
                // points.
                _connection = new Connection(_connectionID, _sourcePoint, _sinkPoint);
                _connection.SourceArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), connectionXML.Attribute("srcArrow").Value);
                _connection.SinkArrowSymbol = (ArrowSymbol)Enum.Parse(typeof(ArrowSymbol), connectionXML.Attribute("sinkArrow").Value);
            }

            // Z-order, names and the stream flag are restored after construction, whichever branch
            // was taken. Convert.ToBoolean accepts the "True"/"False" text that bool.ToString
            // writes.
            Panel.SetZIndex(_connection, int.Parse(connectionXML.Attribute("z").Value));
            _connection.PIDName = connectionXML.Attribute("pidName").Value;
            _connection.StreamName = connectionXML.Attribute("streamName").Value;
            _connection.DisplayName = connectionXML.Attribute("display").Value;
            _connection.HasStream = Convert.ToBoolean(connectionXML.Attribute("hasStream").Value);

            //connector extensions
            IEnumerable<XElement> connectionExtensionsXml = connectionXML.Elements("connExts").Elements("connExt");
            // Each connExt element becomes a ConnectorExt on this connection. A missing connExts
            // element simply yields no iterations.
            foreach (var connectorExtXml in connectionExtensionsXml)
            {
                double ratio = Convert.ToDouble(connectorExtXml.Attribute("ratio").Value, CultureInfo.InvariantCulture);
                // Unlike the end points, the extension position is used as stored, without offsetX
                // or offsetY.
                double centerX = Convert.ToDouble(connectorExtXml.Attribute("position").Value.Split(',')[0], CultureInfo.InvariantCulture);
                double centerY = Convert.ToDouble(connectorExtXml.Attribute("position").Value.Split(',')[1], CultureInfo.InvariantCulture);
                Point position = new Point(centerX, centerY);
                ConnectorOrientation orientation = (ConnectorOrientation)Enum.Parse(typeof(ConnectorOrientation), connectorExtXml.Attribute("orientation").Value);
                string connectorExtName = connectorExtXml.Attribute("conName").Value;
                ConnectorExt connectorExt = new ConnectorExt(ratio, orientation, position);
                // The connector name is restored because other connections attached to this one
                // store it as srcName/sinkName, alongside this connection's ID in
                // srcConn/sinkConn.
                connectorExt.Connector.Name = connectorExtName;
                _connection.ConnectorExtList.Add(connectorExt);
            }

            return _connection;


        }

        /// <summary>
        /// Writes one connExt per extension. Position uses the invariant culture so the reader's
        /// comma split works. Ratio goes through XAttribute's own culture-independent number
        /// formatting. Orientation is written as its enum name, which Enum.Parse reads back.
        /// </summary>
        private static XElement SerializeConnectorExts(IEnumerable<ConnectorExt> connectorExts)
        {

            XElement connectorExtXml = new XElement("connExts");
            foreach (ConnectorExt c in connectorExts)
            {
                XElement ce = new XElement("connExt",
                    new XAttribute("ratio",c.Ratio),
                    new XAttribute("position",c.Position.ToString(CultureInfo.InvariantCulture)),
                    new XAttribute("orientation",c.Orientation),
                    new XAttribute("conName",((FrameworkElement)c.Connector).Name));
                connectorExtXml.Add(ce);
            }
            return connectorExtXml;
            
        }
        /// <summary>
        /// Source is dereferenced directly and so must be non-null, while Sink may be null. Null
        /// names and a missing sink are written as empty strings so the reader's empty-value checks
        /// pick them up. Arrows are written as enum names and z as an integer, matching the parsing
        /// in DeserializeConnection.
        /// </summary>
        public static XElement SerializeConnections(IEnumerable<Connection> connections)
        {

            XElement connectionsXml = new XElement("conns");
            foreach (Connection c in connections)
            {
                XElement connectionXml = new XElement("conn",
                                                        new XAttribute("id", c.ID.ToString()),
                                                        new XAttribute("display", ((c.DisplayName == null) ? "" : c.DisplayName)),
                                                        new XAttribute("pidName", ((c.PIDName == null) ? "" : c.PIDName)),
                                                        new XAttribute("streamName", ((c.StreamName == null) ? "" : c.StreamName)),
                                                        new XAttribute("hasStream", ((c.HasStream).ToString())),
                                                        new XAttribute("srcItem", ((c.Source.ParentDesignerItem == null) ? "" : c.Source.ParentDesignerItem.ID.ToString())),
                                                        new XAttribute("srcConn", ((c.Source.ParentConnection == null) ? "" : c.Source.ParentConnection.ID.ToString())),
                                                        new XAttribute("srcPoint", c.SourcePoint.Point.ToString(CultureInfo.InvariantCulture)),
                                                        new XAttribute("srcInfoOrien", c.Source.GetInfo().Orientation.ToString()),
                                                        new XAttribute("srcInfoLeft", c.Source.GetInfo().DesignerItemLeft.ToString(CultureInfo.InvariantCulture)),
                                                        new XAttribute("srcInfoTop", c.Source.GetInfo().DesignerItemTop.ToString(CultureInfo.InvariantCulture)),
                                                        new XAttribute("srcInfoSize", c.Source.GetInfo().DesignerItemSize.ToString(CultureInfo.InvariantCulture)),
                                                        new XAttribute("sinkItem", ((c.Sink != null) && (c.Sink.ParentDesignerItem != null) ? c.Sink.ParentDesignerItem.ID.ToString() : "")),
                                                        new XAttribute("sinkConn", ((c.Sink != null) && (c.Sink.ParentConnection != null) ? c.Sink.ParentConnection.ID.ToString() : "")),
                                                        new XAttribute("sinkPoint", c.SinkPoint.Point.ToString(CultureInfo.InvariantCulture)),
                                                        new XAttribute("sinkInfoOrien", c.Sink == null ? "" : c.Sink.GetInfo().Orientation.ToString()),
                                                        new XAttribute("sinkInfoLeft", c.Sink == null ? "" : c.Sink.GetInfo().DesignerItemLeft.ToString(CultureInfo.InvariantCulture)),
                                                        new XAttribute("sinkInfoTop", c.Sink == null ? "" : c.Sink.GetInfo().DesignerItemTop.ToString(CultureInfo.InvariantCulture)),
                                                        new XAttribute("sinkInfoSize", c.Sink == null ? "" : c.Sink.GetInfo().DesignerItemSize.ToString(CultureInfo.InvariantCulture)),
                                                        new XAttribute("srcName", ((FrameworkElement)c.Source).Name),
                                                        new XAttribute("sinkName", c.Sink == null ? "" : ((FrameworkElement)c.Sink).Name),
                                                        new XAttribute("srcArrow", c.SourceArrowSymbol),
                                                        new XAttribute("sinkArrow", c.SinkArrowSymbol),
                                                        new XAttribute("z", Panel.GetZIndex(c)));
                // A connExts child is always added, even when the list is empty, so every saved
                // connection has the same shape.
                connectionXml.Add(SerializeConnectorExts(c.ConnectorExtList));
                connectionsXml.Add(connectionXml);
            }
            return connectionsXml;
        }
    }
}
