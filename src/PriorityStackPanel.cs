using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelrenor.PersonalISOGEN.ISOGENControlPanel.XamlUtilities
{
    /// <summary>
    /// Stack panel which resizes child elements depending on prioritization.
    /// </summary>
    public class PriorityStackPanel : StackPanel
    {
        /// <summary>
        /// A DependencyProperty as the backing store for SizingPriority.This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty SizingPriorityProperty
            = DependencyProperty.RegisterAttached("SizingPriority", typeof(int), typeof(PriorityStackPanel),
                new PropertyMetadata(0));

        /// <summary>
        /// Set the dependency property of SizingPriority.
        /// </summary>
        /// <param name="element">Target element.</param>
        /// <param name="value">Priority.</param>
        public static void SetSizingPriority(DependencyObject element, int value)
        {
            element.SetValue(SizingPriorityProperty, value);
        }

        /// <summary>
        /// Gets the dependency property of SizingPriority.
        /// </summary>
        /// <param name="element">Target element.</param>
        /// <returns>The sizing priority of the specified element.</returns>
        public static int GetSizingPriority(DependencyObject element)
        {
            return (int)element.GetValue(SizingPriorityProperty);
        }

        /// <summary>
        /// When overridden in a derived class, positions child element and
        /// determines a size for a derived object.
        /// </summary>
        /// <param name="constraint">The outer area available for the derived class.</param>
        /// <returns>The area required for child elements to fit.</returns>
        protected override Size MeasureOverride(Size constraint)
        {
            // Children are grouped by their attached priority; children that share a priority keep
            // their order in Children.
            SortedDictionary<int, List<UIElement>> prioritisedChildren
                = GetPrioritisedChildren();

            return GetMinimumConstraint(constraint, prioritisedChildren);
        }

        private SortedDictionary<int, List<UIElement>> GetPrioritisedChildren()
        {
            SortedDictionary<int, List<UIElement>> prioritisedChildren =
                new SortedDictionary<int, List<UIElement>>();

            foreach (UIElement child in this.Children)
            {
                int priority = GetSizingPriority(child);
                if (!prioritisedChildren.ContainsKey(priority))
                {
                    prioritisedChildren.Add(priority, new List<UIElement>());
                }
                prioritisedChildren[priority].Add(child);
            }

            return prioritisedChildren;
        }

        private Size GetMinimumConstraint(Size constraint, SortedDictionary<int, List<UIElement>> prioritisedChildren)
        {
            // The highest priority is measured first, each child against what is left after the
            // ones before it, so lower-priority children get only the remaining space.
            var usedSize = new Size();
            foreach (List<UIElement> children in prioritisedChildren.Values.Reverse())
            {
                foreach (UIElement child in children)
                {
                    // With a vertical orientation and a height of 200, a first child wanting 150
                    // leaves 50 for the next, and a child wanting 80 then clamps it to 0.
                    child.Measure(constraint);
                    if (Orientation == Orientation.Vertical)
                    {
                        double remainingHeight = constraint.Height - child.DesiredSize.Height;
                        constraint.Height = remainingHeight < 0 ? 0 : remainingHeight;
                        usedSize.Width = Math.Max(usedSize.Width, child.DesiredSize.Width);
                        usedSize.Height += child.DesiredSize.Height;
                    }
                    else
                    {
                        double remainingWidth = constraint.Width - child.DesiredSize.Width;
                        constraint.Width = remainingWidth < 0 ? 0 : remainingWidth;
                        usedSize.Width += child.DesiredSize.Width;
                        usedSize.Height = Math.Max(usedSize.Height, child.DesiredSize.Height);
                    }

                    // Once either dimension reaches zero, the remaining children are not measured
                    // again in this pass and keep their previous DesiredSize.
                    if (constraint.Height == 0 || constraint.Width == 0)
                    {
                        break;
                    }
                }

                if (constraint.Height == 0 || constraint.Width == 0)
                {
                    break;
                }
            }

            // The space the measured children use is returned: their sizes added along the
            // orientation and the largest across it, so an infinite constraint gives a finite size.
            return usedSize;
        }
    }
}
