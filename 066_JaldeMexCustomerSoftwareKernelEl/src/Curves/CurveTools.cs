namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;
    using System.Windows;

    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

    using Point = JaldeMex.CustomerSoftware.Kernel.Mathematics.Point;

    /// <summary>
    /// Helpers that turn curve point lists into WPF geometry in log10 space and intersect that
    /// geometry with current or time lines.
    /// </summary>
    public static class CurveTools
    {
        /// <summary>
        /// Constant of the maximal X for normal logarithmic representation for protections, whose not presents in Loggraph.
        /// </summary>
        private const Double ValidLogCurvePointMaxX = 100000.0;

        /// <summary>
        /// Constant of the maximal Y for normal logarithmic representation for protections, whose not presents in Loggraph.
        /// </summary>
        private const Double ValidLogCurvePointMaxY = 10000.0;

        /// <summary>
        /// Gets the max line intersection with curve.
        /// </summary>
        /// <param name="curve">The curve.</param>
        /// <param name="linePosition">The line position.</param>
        /// <param name="vertical">if set to <c>true</c> [vertical].</param>
        /// <param name="addBoxSegments">if set to <c>true</c> [add box segments].</param>
        /// <returns></returns>
        public static double GetMaxLineIntersectionWithCurve(ICurve curve, double linePosition, bool vertical, bool addBoxSegments)
        {
            // Stays NaN when the line does not touch the band.
            double maxLineIntersectionWithCurve = Double.NaN;
            PathGeometry curveGeometry = new PathGeometry();
            // The band is built at unit scale with the high-point tracing, so limits are in real
            // units and the geometry is in log units.
            GeometryLimits curveGeometryLimits = LoadGeometry(curveGeometry, curve, 1, 1, 1, true, addBoxSegments);
            PathGeometry lineGeometry = new PathGeometry();
            PathFigure curveFigure = new PathFigure();
            System.Windows.Point minPointOfLine;
            System.Windows.Point minDecalatePointOfLine;
            System.Windows.Point maxPointOfLine;
            System.Windows.Point maxDecalatePointOfLine;

            //Calculation line
            if (vertical)
            {
                // A vertical line sits at a given current and spans the band's finite time range,
                // mapped to log space.
                minPointOfLine = ValidLogCurvePoint(new Point(linePosition, curveGeometryLimits.NoInfinityMinY));
                // The line is widened by 1e-6 in log units into a thin closed sliver. A zero-area
                // figure would have no fill to intersect.
                minDecalatePointOfLine = new System.Windows.Point(minPointOfLine.X + 0.000001, minPointOfLine.Y);
                maxPointOfLine = ValidLogCurvePoint(new Point(linePosition, curveGeometryLimits.NoInfinityMaxY));
                maxDecalatePointOfLine = new System.Windows.Point(maxPointOfLine.X + 0.000001, maxPointOfLine.Y);
            }
            else
            {
                // A horizontal line sits at a given time and spans the band's finite current
                // range. Its sliver is offset downward instead.
                minPointOfLine = ValidLogCurvePoint(new Point(curveGeometryLimits.NoInfinityMinX, linePosition));
                minDecalatePointOfLine = new System.Windows.Point(minPointOfLine.X, minPointOfLine.Y - 0.000001);
                maxPointOfLine = ValidLogCurvePoint(new Point(curveGeometryLimits.NoInfinityMaxX, linePosition));
                maxDecalatePointOfLine = new System.Windows.Point(maxPointOfLine.X, maxPointOfLine.Y - 0.000001);
            }

            curveFigure.StartPoint = minPointOfLine;
            curveFigure.IsClosed = true;
            lineGeometry.Figures.Add(curveFigure);

            LineSegment lineSegment = new LineSegment();
            lineSegment.Point = maxPointOfLine;
            curveFigure.Segments.Add(lineSegment);

            lineSegment = new LineSegment();
            lineSegment.Point = maxDecalatePointOfLine;
            curveFigure.Segments.Add(lineSegment);

            lineSegment = new LineSegment();
            lineSegment.Point = minDecalatePointOfLine;
            curveFigure.Segments.Add(lineSegment);

            IntersectionDetail intersectionDetail = curveGeometry.FillContainsWithDetail(lineGeometry);
            if (intersectionDetail != IntersectionDetail.Empty)
            {
                // Empty is handled in the else branch; all other overlap kinds go on to compute
                // the intersection.
                if (intersectionDetail == IntersectionDetail.FullyInside || intersectionDetail == IntersectionDetail.Intersects || intersectionDetail == IntersectionDetail.FullyContains)
                {
                    Geometry geometryIntersection = Geometry.Combine(curveGeometry, lineGeometry, GeometryCombineMode.Intersect, null);

                    // The shapes overlap but their intersection has no bounds; this is reported as
                    // Double.MaxValue rather than NaN.
                    if (geometryIntersection.Bounds == Rect.Empty)
                    {
                        maxLineIntersectionWithCurve = Double.MaxValue;
                    }
                    else
                    {
                        // Bounds are in log10 space, so 10^ converts back. Top is the smallest log
                        // time on a vertical line; Right is the largest log current on a
                        // horizontal line.
                        maxLineIntersectionWithCurve = vertical ? Math.Pow(10, geometryIntersection.Bounds.Top) : Math.Pow(10, geometryIntersection.Bounds.Right);
                    }
                }
            }
            else
            {
                maxLineIntersectionWithCurve = Double.NaN;
            }
            return maxLineIntersectionWithCurve;
        }






        /// <summary>
        /// Valids the LOG curve point.
        /// </summary>
        /// <param name="originalPoint">The original point.</param>
        /// <returns></returns>
        public static System.Windows.Point ValidLogCurvePoint(JaldeMex.CustomerSoftware.Kernel.Mathematics.Point originalPoint)
        {
            // Clamps X into [1e-5, 1e5] and Y into [1e-5, 1e4] before Log10, so zero or infinite
            // values stay drawable. Example: X = 0 maps to -5, and Y = infinity maps to 4.
            return new System.Windows.Point(Math.Log10(Math.Min(ValidLogCurvePointMaxX, Math.Max(originalPoint.X, 0.00001))), Math.Log10(Math.Min(ValidLogCurvePointMaxY, Math.Max(originalPoint.Y, 0.00001))));
        }

        /// <summary>
        /// Loads the geometry.
        /// </summary>
        /// <param name="pathGeometryCurve">The path geometry curve.</param>
        /// <param name="protectionCurve">The protection curve.</param>
        /// <param name="lvToMvScaleFactor">The lv to mv scale factor.</param>
        /// <param name="xShift">The x shift.</param>
        /// <param name="yShift">The y shift.</param>
        /// <param name="hightPoint">The hight point.</param>
        /// <param name="addBoxSegments">if set to <c>true</c> [add box segments].</param>
        /// <returns></returns>
        public static GeometryLimits LoadGeometry(PathGeometry pathGeometryCurve, ICurve protectionCurve, double lvToMvScaleFactor, double xShift, double yShift, bool hightPoint = false, bool addBoxSegments = false)
        {
            // With a null curve or an empty high list, these infinite limits are returned and no
            // figure is added.
            GeometryLimits geometryLimits = GeometryLimits.Infinity;
            double minLog = 0.00001;
            if (protectionCurve != null && protectionCurve.HighPointCollection != null && protectionCurve.HighPointCollection.Count > 0)
            {
                List<Point> firstPointList = protectionCurve.HighPointCollectionScaled(lvToMvScaleFactor * xShift, yShift);
                // Indexing the low list at [0] below requires it to have at least one point
                // whenever the high list does.
                List<Point> secondPointList = protectionCurve.LowPointCollectionScaled(lvToMvScaleFactor * xShift, yShift);

                #region Firt and Second point list inversion verification
                // Ensures the first list is the one with the greater time at its first point.
                if (protectionCurve.HighPointCollection[0].Y < protectionCurve.LowPointCollection[0].Y)
                {
                    List<Point> reversalPointList = firstPointList;
                    firstPointList = secondPointList;
                    secondPointList = reversalPointList;
                }
                #endregion Firt and Second point list inversion verification

                // Limits taken from the list endpoints only. They feed the box corner built below.
                GeometryLimits partialGeometryLimits = getboundFromList(firstPointList, secondPointList);

                PathFigure pathFigure = new PathFigure();
                #region PanS and Magnetic LogPoints
                if (hightPoint)
                {
                    //trace the high-current part of the curve to infinite
                    if (pathFigure.Segments.Count < 1)
                    {
                        pathFigure.StartPoint = CurveTools.ValidLogCurvePoint(firstPointList[0]);
                        pathFigure.IsClosed = true;
                        pathGeometryCurve.Figures.Add(pathFigure);
                    }

                    foreach (Point point in firstPointList)
                    {
                        LineSegment lineSegment = new LineSegment();
                        //Ignore the infinite value
                        if (point.Y < Double.PositiveInfinity && point.Y > geometryLimits.NoInfinityMaxY)
                        {
                            geometryLimits.NoInfinityMaxY = point.Y;
                        }
                        if (point.X < Double.PositiveInfinity && point.X > geometryLimits.NoInfinityMaxX)
                        {
                            geometryLimits.NoInfinityMaxX = point.X;
                        }

                        if (point.Y >= 0.0 && point.Y < geometryLimits.NoInfinityMinY)
                        {
                            geometryLimits.NoInfinityMinY = point.Y;
                        }
                        if (point.X >= 0.0 && point.X < geometryLimits.NoInfinityMinX)
                        {
                            geometryLimits.NoInfinityMinX = point.X;
                        }
                        lineSegment.Point = CurveTools.ValidLogCurvePoint(point);
                        pathFigure.Segments.Add(lineSegment);
                    }
                }
                else
                {
                    //trace the high-current part of the curve to the lower-left most corner
                    if (pathFigure.Segments.Count < 1)
                    {
                        pathFigure.StartPoint = CurveTools.ValidLogCurvePoint(firstPointList[0]);
                        pathFigure.IsClosed = true;
                        pathGeometryCurve.Figures.Add(pathFigure);
                    }


                    Point firstPoint = firstPointList[0];
                    Point lastPoint = firstPointList[firstPointList.Count - 1];

                    // Corner point at the last current and the first time, used for the optional
                    // box.
                    Point middlePoint = new Point(lastPoint.X, firstPoint.Y);

                    //'trip' the points
                    trimLogPoint(minLog, firstPoint);
                    trimLogPoint(minLog, middlePoint);
                    trimLogPoint(minLog, lastPoint);

                    //create a box from end of higher-current to begin of lower-current
                    //the add box segments is default false      
                    if (addBoxSegments)
                    {
                        LineSegment lineSegment = new LineSegment();
                        lineSegment.Point = CurveTools.ValidLogCurvePoint(firstPoint);
                        pathFigure.Segments.Add(lineSegment);
                        lineSegment = new LineSegment();
                        lineSegment.Point = CurveTools.ValidLogCurvePoint(middlePoint);
                        pathFigure.Segments.Add(lineSegment);
                        lineSegment = new LineSegment();
                        lineSegment.Point = CurveTools.ValidLogCurvePoint(lastPoint);
                        pathFigure.Segments.Add(lineSegment);
                    }
                }

                // The second list is traced backwards, so the closed figure runs out along one
                // bound and back along the other, enclosing the band.
                if (!hightPoint)
                {
                    if (pathFigure.Segments.Count < 1)
                    {
                        pathFigure.StartPoint = CurveTools.ValidLogCurvePoint(secondPointList[secondPointList.Count - 1]);
                        pathFigure.IsClosed = true;
                        pathGeometryCurve.Figures.Add(pathFigure);
                    }
                    for (int index = secondPointList.Count - 1; index >= 0; index--)
                    {
                        LineSegment lineSegment = new LineSegment();

                        if (secondPointList[index].Y < Double.PositiveInfinity && secondPointList[index].Y > geometryLimits.NoInfinityMaxY)
                        {
                            geometryLimits.NoInfinityMaxY = secondPointList[index].Y;
                        }
                        if (secondPointList[index].X < Double.PositiveInfinity && secondPointList[index].X > geometryLimits.NoInfinityMaxX)
                        {
                            geometryLimits.NoInfinityMaxX = secondPointList[index].X;
                        }

                        if (secondPointList[index].Y >= 0.0 && secondPointList[index].Y < geometryLimits.NoInfinityMinY)
                        {
                            geometryLimits.NoInfinityMinY = secondPointList[index].Y;
                        }
                        if (secondPointList[index].X >= 0.0 && secondPointList[index].X < geometryLimits.NoInfinityMinX)
                        {
                            geometryLimits.NoInfinityMinX = secondPointList[index].X;
                        }

                        lineSegment.Point = CurveTools.ValidLogCurvePoint(secondPointList[index]);
                        pathFigure.Segments.Add(lineSegment);
                    }
                }
                else
                {
                    if (pathFigure.Segments.Count < 1)
                    {
                        pathFigure.StartPoint = CurveTools.ValidLogCurvePoint(secondPointList[secondPointList.Count - 1]);
                        pathFigure.IsClosed = true;
                        pathGeometryCurve.Figures.Add(pathFigure);
                    }
                    Point firstPoint = secondPointList[secondPointList.Count - 1];
                    Point lastPoint = secondPointList[0];
                    // Lifts the end corner to at least the highest endpoint time, so the box
                    // covers the whole band height.
                    lastPoint.Y = Math.Max(lastPoint.Y, partialGeometryLimits.NoInfinityMaxY);
                    // X = minLog maps to log -5 through ValidLogCurvePoint, so the box extends the
                    // band to the left edge.
                    Point middlePoint = new Point(minLog, firstPoint.Y);
                    Point middleLastPoint = new Point(minLog, lastPoint.Y);

                    //'trip' the points
                    trimLogPoint(minLog, firstPoint);
                    trimLogPoint(minLog, middlePoint);
                    trimLogPoint(minLog, middleLastPoint);
                    trimLogPoint(minLog, lastPoint);

                    //create a box from end of higher-current to begin of lower-current
                    //the add box segments is default false      
                    if (addBoxSegments)
                    {
                        LineSegment lineSegment = new LineSegment();
                        lineSegment.Point = CurveTools.ValidLogCurvePoint(firstPoint);
                        pathFigure.Segments.Add(lineSegment);
                        lineSegment = new LineSegment();
                        lineSegment.Point = CurveTools.ValidLogCurvePoint(middlePoint);
                        pathFigure.Segments.Add(lineSegment);
                        lineSegment = new LineSegment();
                        lineSegment.Point = CurveTools.ValidLogCurvePoint(middleLastPoint);
                        pathFigure.Segments.Add(lineSegment);
                        lineSegment = new LineSegment();
                        lineSegment.Point = CurveTools.ValidLogCurvePoint(lastPoint);
                        pathFigure.Segments.Add(lineSegment);
                    }
                }
                #endregion
            }
            return geometryLimits;

        }

        /// <summary>
        /// Getboundfroms the list.
        /// </summary>
        /// <param name="firstPointList">The first point list.</param>
        /// <param name="secondPointList">The second point list.</param>
        /// <returns></returns>
        private static GeometryLimits getboundFromList(List<Point> firstPointList, List<Point> secondPointList)
        {

            // Lists with one point or fewer give default limits.
            GeometryLimits geometryLimits = new GeometryLimits();
            // The size of list must be greater then 1
            if (firstPointList.Count > 1 && secondPointList.Count > 1)
            {
                geometryLimits.NoInfinityMaxX = Math.Max(firstPointList[0].X, secondPointList[0].X);
                geometryLimits.NoInfinityMaxX = Math.Max(geometryLimits.NoInfinityMaxX, firstPointList[firstPointList.Count - 1].X);
                geometryLimits.NoInfinityMaxX = Math.Max(geometryLimits.NoInfinityMaxX, secondPointList[secondPointList.Count - 1].X);
                geometryLimits.NoInfinityMinX = Math.Min(firstPointList[0].X, secondPointList[0].X);
                geometryLimits.NoInfinityMinX = Math.Min(geometryLimits.NoInfinityMinX, firstPointList[firstPointList.Count - 1].X);
                geometryLimits.NoInfinityMinX = Math.Min(geometryLimits.NoInfinityMinX, secondPointList[secondPointList.Count - 1].X);
                geometryLimits.NoInfinityMaxY = Math.Max(firstPointList[0].Y, secondPointList[0].Y);
                geometryLimits.NoInfinityMaxY = Math.Max(geometryLimits.NoInfinityMaxY, firstPointList[firstPointList.Count - 1].Y);
                geometryLimits.NoInfinityMaxY = Math.Max(geometryLimits.NoInfinityMaxY, secondPointList[secondPointList.Count - 1].Y);
                geometryLimits.NoInfinityMinY = Math.Min(firstPointList[0].Y, secondPointList[0].Y);
                geometryLimits.NoInfinityMinY = Math.Min(geometryLimits.NoInfinityMinY, firstPointList[firstPointList.Count - 1].Y);
                geometryLimits.NoInfinityMinY = Math.Min(geometryLimits.NoInfinityMinY, secondPointList[secondPointList.Count - 1].Y);
            }
            return geometryLimits;
        }
        /// <summary>
        /// Trims the log point.
        /// </summary>
        /// <param name="minLog">The min log.</param>
        /// <param name="point1">The point1.</param>
        private static void trimLogPoint(double minLog, Point point1)
        {
            if (point1.X < minLog)
            {
                point1.X = minLog;
            }
            if (point1.Y < minLog)
            {
                point1.Y = minLog;
            }
        }

        /// <summary>
        /// Extracts the square log limits.
        /// </summary>
        /// <param name="upStreamGeometryLimits">The up stream geometry limits.</param>
        /// <param name="downStreamGeometryLimits">The down stream geometry limits.</param>
        /// <returns></returns>
        public static GeometryLimits ExtractSquareLogLimits(GeometryLimits upStreamGeometryLimits, GeometryLimits downStreamGeometryLimits)
        {
            // The order is widen over both curves, convert to log, trim, then square. The trim and
            // square steps work on log values.
            return GeometryLimits.SquareLimits(GeometryLimits.TrimLimits(GeometryLimits.ConvertToLogLimits(GeometryLimits.Widden(upStreamGeometryLimits, downStreamGeometryLimits))));
        }


    }
}
