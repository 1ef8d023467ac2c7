/*
 * Stand-in for the outside accordion control library, which no registry here serves. It holds only
 * what src/normeNo and the example use. Below the header strip, each element has one header row of
 * a fixed height, and right under an expanded element's row lies its content container, at the
 * container's own height across the full width; a collapsed element's container is hidden and keeps
 * its Top just under its row. Rows and containers follow the order of the containers in Controls.
 * A click on a row expands or collapses the element; pressing a row and releasing it over another
 * moves the element to that place.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Navigation
{
    public class ExpandStateChangedEventArgs : EventArgs
    {
    }

    public class EndAccordionElementDraggingEventArgs : EventArgs
    {
    }

    public class AccordionControlHeader
    {
        public int Height { get; set; } = 30;
    }

    public class AccordionContentContainer : Panel
    {
        internal AccordionContentContainer(AccordionControlElementBase ownerElement)
        {
            OwnerElement = ownerElement;
        }

        public AccordionControlElementBase OwnerElement { get; }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The areas below move at once, even between BeginUpdate and EndUpdate.
            (Parent as AccordionControl)?.LayoutElements();
        }
    }

    public class AccordionControlElementBase
    {
        private bool expanded;
        internal Rectangle RowBounds;

        public AccordionControlElementBase()
        {
            Container = new AccordionContentContainer(this);
        }

        public string Text { get; set; }

        public AccordionContentContainer Container { get; }

        public virtual AccordionControl AccordionControl { get { return Container.Parent as AccordionControl; } }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value)
                    return;
                expanded = value;
                (Container.Parent as AccordionControl)?.OnExpandStateChanged();
            }
        }
    }

    public class AccordionControlElementCollection : Collection<AccordionControlElementBase>
    {
        private readonly AccordionControl owner;

        internal AccordionControlElementCollection(AccordionControl owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, AccordionControlElementBase item)
        {
            base.InsertItem(index, item);
            owner.Controls.Add(item.Container);
        }
    }

    public class AccordionControl : Control
    {
        private const int ElementHeight = 32;
        private bool inLayout, layoutAgain;
        private AccordionControlElementBase pressedElement;

        public AccordionControl()
        {
            Elements = new AccordionControlElementCollection(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public AccordionControlHeader Header { get; } = new AccordionControlHeader();

        public AccordionControlElementCollection Elements { get; }

        public event EventHandler<ExpandStateChangedEventArgs> ExpandStateChanged;

        public event EventHandler<EndAccordionElementDraggingEventArgs> EndElementDragging;

        /// <summary>
        /// Suspends the control's layout pass until EndUpdate; a container's new size still moves
        /// the areas below it at once.
        /// </summary>
        public void BeginUpdate()
        {
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout();
            LayoutElements();
        }

        internal void OnExpandStateChanged()
        {
            LayoutElements();
            ExpandStateChanged?.Invoke(this, new ExpandStateChangedEventArgs());
        }

        /// <summary>
        /// Places the rows and areas from the top down. A size change made by a handler while they
        /// are being placed runs the pass again once the current one ends.
        /// </summary>
        internal void LayoutElements()
        {
            if (inLayout)
            {
                layoutAgain = true;
                return;
            }
            inLayout = true;
            try
            {
                do
                {
                    layoutAgain = false;
                    int y = Header.Height;
                    foreach (Control control in Controls)
                    {
                        if (!(control is AccordionContentContainer container))
                            continue;
                        AccordionControlElementBase element = container.OwnerElement;
                        element.RowBounds = new Rectangle(0, y, ClientSize.Width, ElementHeight);
                        y += ElementHeight;
                        container.SetBounds(0, y, ClientSize.Width, container.Height);
                        container.Visible = element.Expanded;
                        if (element.Expanded)
                            y += container.Height;
                    }
                } while (layoutAgain);
            }
            finally
            {
                inLayout = false;
            }
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            LayoutElements();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillRectangle(SystemBrushes.ControlDark, 0, 0, ClientSize.Width, Header.Height);
            foreach (AccordionControlElementBase element in Elements)
            {
                e.Graphics.FillRectangle(SystemBrushes.ControlLight, element.RowBounds);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, element.RowBounds);
                TextRenderer.DrawText(e.Graphics, (element.Expanded ? "- " : "+ ") + element.Text, Font, element.RowBounds, ForeColor, TextFormatFlags.VerticalCenter);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            pressedElement = ElementAt(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            AccordionControlElementBase element = ElementAt(e.Location);
            if (pressedElement != null && element == pressedElement)
            {
                element.Expanded = !element.Expanded;
            }
            else if (pressedElement != null && element != null)
            {
                Controls.SetChildIndex(pressedElement.Container, Controls.GetChildIndex(element.Container));
                EndElementDragging?.Invoke(this, new EndAccordionElementDraggingEventArgs());
            }
            pressedElement = null;
        }

        private AccordionControlElementBase ElementAt(Point location)
        {
            foreach (AccordionControlElementBase element in Elements)
            {
                if (element.RowBounds.Contains(location))
                    return element;
            }
            return null;
        }
    }
}
