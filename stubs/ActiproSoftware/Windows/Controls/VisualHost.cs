// Part of the Actipro stand-in: shows an element as a visual child only, so the element keeps the
// logical parent that owns it (a popup button's menu, a wizard's page).
using System.Windows;
using System.Windows.Media;

namespace ActiproSoftware.Windows.Controls
{
    internal sealed class VisualHost : FrameworkElement
    {
        private UIElement child;

        public UIElement Child
        {
            get
            {
                return child;
            }
            set
            {
                if (child == value)
                {
                    return;
                }
                if (child != null)
                {
                    RemoveVisualChild(child);
                }
                child = value;
                if (child != null)
                {
                    AddVisualChild(child);
                }
                InvalidateMeasure();
            }
        }

        protected override int VisualChildrenCount
        {
            get { return child == null ? 0 : 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return child;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            if (child == null)
            {
                return new Size();
            }
            child.Measure(availableSize);
            return child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (child != null)
            {
                child.Arrange(new Rect(finalSize));
            }
            return finalSize;
        }
    }
}
