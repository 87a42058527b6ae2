/*
 * Draws a border with rounded corners and a triangular arrow on one side, and lays out a single
 * child inside it. GetBorderSize gives the room that the border thickness plus the arrow take on
 * each axis. MeasureOverride adds that room to the child's desired size, and ArrangeOverride takes
 * it away again, shifting the child past the arrow when the arrow is on the top or left. OnRender
 * draws one closed outline whose body is the render area minus the arrow strip, so a change to one
 * of these three parts has to be matched in the other two.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    public class ArrowedBorderDecorator : Decorator
    {
        [Category("Appearance")]
        public CornerRadius CornerRadius { get { return (CornerRadius)GetValue(CornerRadiusProperty); } set { SetValue(CornerRadiusProperty, value); } }
        [Category("Brushes")]
        public Brush BorderBrush { get { return (Brush)GetValue(BorderBrushProperty); } set { SetValue(BorderBrushProperty, value); } }
        [Category("Appearance")]
        public Thickness BorderThickness { get { return (Thickness)GetValue(BorderThicknessProperty); } set { SetValue(BorderThicknessProperty, value); } }
        [Category("Brushes")]
        public Brush Background { get { return (Brush)GetValue(BackgroundProperty); } set { SetValue(BackgroundProperty, value); } }
        [Category("Appearance")]
        public Size ArrowSize { get { return (Size)GetValue(ArrowSizeProperty); } set { SetValue(ArrowSizeProperty, value); } }
        [Category("Appearance")]
        public ArrowPosition ArrowPosition { get { return (ArrowPosition)GetValue(ArrowPositionProperty); } set { SetValue(ArrowPositionProperty, value); } }

        /// <summary>
        /// AddOwner reuses Border's property identifiers, so setters, styles and bindings written
        /// against those Border properties also reach this element. These four are flagged to
        /// affect rendering, so a change redraws the outline.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = Border.CornerRadiusProperty.AddOwner(typeof(ArrowedBorderDecorator), new FrameworkPropertyMetadata(new CornerRadius(0), FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty BorderBrushProperty = Border.BorderBrushProperty.AddOwner(typeof(ArrowedBorderDecorator), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty BorderThicknessProperty = Border.BorderThicknessProperty.AddOwner(typeof(ArrowedBorderDecorator), new FrameworkPropertyMetadata(new Thickness(1), FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty BackgroundProperty = Border.BackgroundProperty.AddOwner(typeof(ArrowedBorderDecorator), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// The arrow's size and side change how much room the child gets, so both also invalidate
        /// measure and arrange. ArrowSize.Width is the arrow's depth when it points left or right
        /// and half its base when it points up or down; ArrowSize.Height plays the other role.
        /// </summary>
        public static readonly DependencyProperty ArrowSizeProperty = DependencyProperty.Register("ArrowSize", typeof(Size), typeof(ArrowedBorderDecorator), new FrameworkPropertyMetadata(new Size(10, 10), FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty ArrowPositionProperty = DependencyProperty.RegisterAttached("ArrowPosition", typeof(ArrowPosition), typeof(ArrowedBorderDecorator), new FrameworkPropertyMetadata(ArrowPosition.Left, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Example: BorderThickness 1 on every side, ArrowSize 10x10, arrow on the left, constraint
        /// 100x50. borderSize is 12x2, so the child is measured in 88x48, and a child that wants
        /// 40x20 makes this element want 52x22.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            Size borderSize = GetBorderSize();

            if (Child != null)
            {
                // Math.Max stops the child constraint from going negative when the offered space
                // is smaller than the border plus the arrow.
                var childConstraint = new Size(
                    Math.Max(0, constraint.Width - borderSize.Width),
                    Math.Max(0, constraint.Height - borderSize.Height));

                Child.Measure(childConstraint);

                return new Size(
                    Child.DesiredSize.Width + borderSize.Width,
                    Child.DesiredSize.Height + borderSize.Height);
            }
            else
            {
                // Without a child the element still asks for the border and arrow room.
                return borderSize;
            }
        }
        /// <summary>
        /// The child rect starts inside the top and left border thickness and is shrunk by the
        /// whole border and arrow size. Only a top or left arrow lies before the child, so only
        /// those two cases move it. With the MeasureOverride figures and arrangeSize 100x50, the
        /// child gets (1,1,88,48), which becomes (11,1,88,48) for the left arrow.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            if (Child != null)
            {
                Size borderSize = GetBorderSize();

                var arrangeRect = new Rect(arrangeSize);
                var childRect = new Rect(
                    arrangeRect.Left + BorderThickness.Left,
                    arrangeRect.Top + BorderThickness.Top,
                    Math.Max(0, (arrangeRect.Width - borderSize.Width)),
                    Math.Max(0, (arrangeRect.Height - borderSize.Height)));

                switch (ArrowPosition)
                {
                    case ArrowPosition.Top: childRect.Offset(0, ArrowSize.Height); break;
                    case ArrowPosition.Left: childRect.Offset(ArrowSize.Width, 0); break;
                }

                Child.Arrange(childRect);
            }

            return arrangeSize;
        }

        /// <summary>
        /// Adds opposite border thicknesses and puts the arrow depth on the axis it points along.
        /// Top and Bottom add to the height; every other value, Left and Right included, adds to
        /// the width. Math.Max keeps each side non-negative when thickness or arrow size is
        /// negative.
        /// </summary>
        private Size GetBorderSize()
        {
            var borderSize = new Size(
                BorderThickness.Left + BorderThickness.Right,
                BorderThickness.Top + BorderThickness.Bottom);

            switch (ArrowPosition)
            {
                case ArrowPosition.Top:
                case ArrowPosition.Bottom:
                    return new Size(Math.Max(0, borderSize.Width),
                        Math.Max(0, borderSize.Height + ArrowSize.Height));

                default:
                    return new Size(
                        Math.Max(0, borderSize.Width + ArrowSize.Width),
                        Math.Max(0, borderSize.Height));
            }
        }

        /// <summary>
        /// Draws the outline clockwise from the middle of the left edge: up the left side, then the
        /// top-left corner, top edge, top-right corner, right side, bottom-right corner, bottom
        /// edge and bottom-left corner, and back up the left side. Each side inserts its three
        /// arrow points when the arrow is on that side.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            var renderRect = new Rect(RenderSize);
            var borderRect = new Rect(renderRect.TopLeft, renderRect.BottomRight);

            // borderRect is the body: the render area with a strip as deep as the arrow removed on
            // the arrow's side. For Top and Left the body also moves down or right past that
            // strip. Any value other than Top, Bottom and Right is drawn as Left, matching
            // GetBorderSize's default branch.
            switch (ArrowPosition)
            {
                case ArrowPosition.Top:
                    borderRect.Y += ArrowSize.Height;
                    borderRect.Height -= ArrowSize.Height;
                    break;
                case ArrowPosition.Bottom:
                    borderRect.Height -= ArrowSize.Height;
                    break;
                case ArrowPosition.Right:
                    borderRect.Width -= ArrowSize.Width;
                    break;
                default:
                    borderRect.X += ArrowSize.Width;
                    borderRect.Width -= ArrowSize.Width;
                    break;
            }

            // The stroke width comes only from BorderThickness.Top, so the outline has one uniform
            // width whatever the other sides say.
            var pen = new Pen(BorderBrush, BorderThickness.Top);
            var brush = Background;

            var geometry = new StreamGeometry();

            using (var context = geometry.Open())
            {
                var penIsNull = pen == null;
                // With a left arrow this start point is the arrow's tip. Otherwise borderRect.Left
                // equals renderRect.Left, so the point lies on the body's left edge. The figure is
                // filled only when Background is set.
                context.BeginFigure(new Point(renderRect.Left, renderRect.Height / 2), brush != null, true);

                if (ArrowPosition == ArrowPosition.Left)
                    context.LineTo(new Point(borderRect.Left, (renderRect.Height / 2) - ArrowSize.Height), !penIsNull, true);
                context.LineTo(new Point(borderRect.Left, borderRect.Top + CornerRadius.TopLeft), !penIsNull, true);
                // Each arc has equal radii, so it is a circular quarter turn from the end of one
                // side to the start of the next. A corner radius of 0 makes the arc's two ends
                // coincide, which leaves a square corner.
                context.ArcTo(new Point(borderRect.Left + CornerRadius.TopLeft, borderRect.Top), new Size(CornerRadius.TopLeft, CornerRadius.TopLeft), 90, false, SweepDirection.Clockwise, !penIsNull, true);

                if (ArrowPosition == ArrowPosition.Top)
                {
                    // The top arrow's base spans ArrowSize.Width on each side of the horizontal
                    // centre. Its tip sits on the top of the render area, ArrowSize.Height above
                    // the body.
                    context.LineTo(new Point((renderRect.Width / 2) - ArrowSize.Width, borderRect.Top), !penIsNull, true);
                    context.LineTo(new Point(renderRect.Width / 2, renderRect.Top), !penIsNull, true);
                    context.LineTo(new Point((renderRect.Width / 2) + ArrowSize.Width, borderRect.Top), !penIsNull, true);
                }

                context.LineTo(new Point(borderRect.Right - CornerRadius.TopRight, borderRect.Top), !penIsNull, true);
                context.ArcTo(new Point(borderRect.Right, borderRect.Top + CornerRadius.TopRight), new Size(CornerRadius.TopRight, CornerRadius.TopRight), 90, false, SweepDirection.Clockwise, !penIsNull, true);

                if (ArrowPosition == ArrowPosition.Right)
                {
                    context.LineTo(new Point(borderRect.Right, (renderRect.Height / 2) - ArrowSize.Height), !penIsNull, true);
                    context.LineTo(new Point(renderRect.Right, renderRect.Height / 2), !penIsNull, true);
                    context.LineTo(new Point(borderRect.Right, (renderRect.Height / 2) + ArrowSize.Height), !penIsNull, true);
                }

                context.LineTo(new Point(borderRect.Right, borderRect.Bottom - CornerRadius.BottomRight), !penIsNull, true);
                context.ArcTo(new Point(borderRect.Right - CornerRadius.BottomRight, borderRect.Bottom), new Size(CornerRadius.BottomRight, CornerRadius.BottomRight), 90, false, SweepDirection.Clockwise, !penIsNull, true);

                if (ArrowPosition == ArrowPosition.Bottom)
                {
                    context.LineTo(new Point((renderRect.Width / 2) + ArrowSize.Width, borderRect.Bottom), !penIsNull, true);
                    context.LineTo(new Point(renderRect.Width / 2, renderRect.Bottom), !penIsNull, true);
                    context.LineTo(new Point((renderRect.Width / 2) - ArrowSize.Width, borderRect.Bottom), !penIsNull, true);
                }

                context.LineTo(new Point(borderRect.Left + CornerRadius.BottomLeft, borderRect.Bottom), true, true);
                context.ArcTo(new Point(borderRect.Left, borderRect.Bottom - CornerRadius.BottomLeft), new Size(CornerRadius.BottomLeft, CornerRadius.BottomLeft), 90, false, SweepDirection.Clockwise, !penIsNull, true);

                if (ArrowPosition == ArrowPosition.Left)
                    context.LineTo(new Point(borderRect.Left, (renderRect.Height / 2) + ArrowSize.Height), !penIsNull, true);

                context.LineTo(new Point(renderRect.Left, renderRect.Height / 2), !penIsNull, true);
                context.Close();
            }

            // Fill and stroke share one geometry, so the background covers exactly the area that
            // the outline encloses.
            dc.DrawGeometry(brush, pen, geometry);
        }
    }
}
