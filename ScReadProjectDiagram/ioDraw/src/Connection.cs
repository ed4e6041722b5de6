/*
 * Draws a straight line between two ends, each taken from either a Connector's Position or a
 * ConnectPoint's Point, with optional arrowheads and a label. The constructors chain so that every
 * connection has a Source connector; when only points are given, a new Connector is made at the
 * source point. OnRender uses a ConnectPoint in place of a Connector at either end, and setting
 * DisplayName forces a redraw.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace calnoVio.ioDraw.Components
{
    /// <summary>
    /// A line between two connectors, a connector and a point, or two points, with its DisplayName
    /// beside the middle of the line.
    /// </summary>
    public class Connection : Control
    {
        private string displayName;

        /// <summary>
        /// The other constructors chain to this one, passing null for any connector that a point
        /// replaces.
        /// </summary>
        public Connection(Guid id, Connector source, Connector sink)
        {
            ID = id;
            Source = source;
            Sink = sink;
        }

        /// <summary>
        /// Sink stays null here, so OnRender draws to SinkPoint instead.
        /// </summary>
        public Connection(Guid id, Connector source, ConnectPoint sinkPoint) : this(id, source, (Connector)null)
        {
            SinkPoint = sinkPoint;
        }

        /// <summary>The source becomes a free connector at the source point.</summary>
        public Connection(Guid id, ConnectPoint sourcePoint, ConnectPoint sinkPoint)
            : this(id, new Connector { Position = sourcePoint.Point }, sinkPoint)
        {
            // Set after the chained constructors have run, so the new Source connector and
            // SourcePoint hold the same position; OnRender reads SourcePoint.
            SourcePoint = sourcePoint;
        }

        public Guid ID { get; private set; }
        public Connector Source { get; set; }
        public Connector Sink { get; set; }
        public ConnectPoint SourcePoint { get; set; }
        public ConnectPoint SinkPoint { get; set; }
        public ArrowSymbol SourceArrowSymbol { get; set; }
        public ArrowSymbol SinkArrowSymbol { get; set; }
        public string PIDName { get; set; }
        public string StreamName { get; set; }
        /// <summary>
        /// Setting it invalidates the control so the label is redrawn. The arrow and dash
        /// properties do not redraw the control when they change.
        /// </summary>
        public string DisplayName { get { return displayName; } set { displayName = value; InvalidateVisual(); } }
        public bool HasStream { get; set; }
        public DoubleCollection StrokeDashArray { get; set; }
        public List<ConnectorExt> ConnectorExtList { get; } = new List<ConnectorExt>();

        protected override void OnRender(DrawingContext dc)
        {
            // At each end a ConnectPoint takes priority over a Connector.
            Point start = SourcePoint != null ? SourcePoint.Point : Source.Position;
            Point end = SinkPoint != null ? SinkPoint.Point : Sink.Position;
            Pen pen = new Pen(Brushes.Black, 1);
            // A null StrokeDashArray leaves the line solid.
            if (StrokeDashArray != null)
                pen.DashStyle = new DashStyle(StrokeDashArray, 0);
            dc.DrawLine(pen, start, end);
            // The source arrowhead points back at the start, so DrawArrow receives the two ends in
            // reverse order.
            if (SourceArrowSymbol == ArrowSymbol.Arrow) DrawArrow(dc, pen, end, start);
            if (SinkArrowSymbol == ArrowSymbol.Arrow) DrawArrow(dc, pen, start, end);
            // The label starts at the midpoint moved 4 units right and down, so a line from (0,0)
            // to (100,40) puts it at (54,24).
            if (!string.IsNullOrEmpty(DisplayName))
                dc.DrawText(DesignerItem.Text(this, DisplayName), start + (end - start) / 2 + new Vector(4, 4));
        }

        /// <summary>
        /// Draws two 8-unit strokes from tip back toward from, one turned 25 degrees to each side.
        /// A zero-length line gets no head, because its direction cannot be normalised.
        /// </summary>
        private static void DrawArrow(DrawingContext dc, Pen pen, Point from, Point tip)
        {
            Vector back = from - tip;
            if (back.Length == 0) return;
            back.Normalize();
            back *= 8;
            foreach (double angle in new[] { 25.0, -25.0 })
            {
                Matrix turn = Matrix.Identity;
                turn.Rotate(angle);
                dc.DrawLine(pen, tip, tip + turn.Transform(back));
            }
        }
    }
}
