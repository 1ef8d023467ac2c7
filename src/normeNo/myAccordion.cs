/*
 * Sizes the content areas of a DevExpress AccordionControl so that the control header, one header
 * row per element and the expanded contents fit inside the client area. Initialize takes a
 * snapshot of the child content containers and subscribes to size and expand-state events.
 * InitContainersHeight records the first container's top, which yields the element row height, and
 * splits the free height evenly. From then on, resizing or expanding reruns FitToClientRectangle,
 * which works from the bottom up and shrinks or collapses containers until every header row stays
 * visible. A nested element class adds padding and tracks mouse-drag state on its container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;

namespace normeNo
{
    // https://supportcenter.devexpress.com/ticket/details/q836231/accordioncontrol-showmodes
    // https://supportcenter.devexpress.com/ticket/details/q836231/accordioncontrol-showmodes/4
    // https://supportcenter.devexpress.com/ticket/details/q636680/how-to-constrain-the-vertical-height-of-dragged-element-down-to-certain-point/4
    // https://supportcenter.devexpress.com/ticket/details/t984118/accordioncontrol-showmode-definition
    public class myAccordion : AccordionControl
    {

        /// <summary>
        /// Element that works through its content container: it adds 3 pixels of bottom padding and
        /// repaints the owning accordion when the container moves or is dragged.
        /// </summary>
        class zElement: AccordionControlElementBase
        {
            readonly AccordionContentContainer container;

            zElement()
            {
                container = (Container as AccordionContentContainer);
                // Padding is a struct, so it is copied, changed and assigned back; setting
                // container.Padding.Bottom directly would not compile.
                Padding padding = container.Padding;
                padding.Bottom += 3;
                container.Padding = padding;
                container.LocationChanged += Container_LocationChanged;
            }

            public Splitter Splitter { get; set; }

            public override AccordionControl AccordionControl
            {
                // Resolves the owner through the container's parent, giving null when there is no
                // container or the parent is not an accordion.
                get { return container?.Parent as AccordionControl; }
            }

            int hMouseDown;
            int yMouseDown;
            bool inResizing;
            /// <summary>
            /// Records the container height and pointer Y at press time and marks a resize drag as
            /// started.
            /// </summary>
            private void Container_MouseDown(object sender, MouseEventArgs e)
            {
                AccordionContentContainer container = (sender as AccordionContentContainer);
                hMouseDown = container.Height;
                yMouseDown = e.Location.Y;
                inResizing = true;
            }
            private void Container_MouseMove(object sender, MouseEventArgs e)
            {
                // The vertical-resize cursor is shown on every move, but the accordion repaints
                // only while a drag is in progress.
                Cursor.Current = Cursors.SizeNS;
                if (inResizing)
                {
                    AccordionControl.Refresh();
                }
            }
            private void Container_MouseUp(object sender, MouseEventArgs e)
            {
                inResizing = false;
            }
            private void Container_LocationChanged(object sender, EventArgs e)
            {
                AccordionControl.Refresh();
            }
            private void SetSplitters()
            {
                ActivateSplitter(false);
            }

            /// <summary>
            /// Passing true attaches the three mouse handlers and false detaches them; attaching
            /// twice would run each handler twice per event.
            /// </summary>
            private void ActivateSplitter(bool active = true)
            {
                if (active)
                {
                    container.MouseDown += Container_MouseDown;
                    container.MouseMove += Container_MouseMove;
                    container.MouseUp += Container_MouseUp;
                }
                else
                {
                    container.MouseDown -= Container_MouseDown;
                    container.MouseMove -= Container_MouseMove;
                    container.MouseUp -= Container_MouseUp;
                }
            }

        }

        private int client_Height { get => this.ClientRectangle.Height; }
        private int header_Height { get => this.Header.Height; }
        /// <summary>
        /// A value of -1 means not yet measured, and FitToClientRectangle does nothing while it is
        /// negative.
        /// </summary>
        private int container1_Top = -1;
        /// <summary>
        /// Height of one element header row, for example a first container top of 60 with a 30
        /// pixel header gives 30.
        /// </summary>
        private int element_Height { get => container1_Top - header_Height; }
        /// <summary>
        /// A very large width, so that MaximumSize in effect limits only the height.
        /// </summary>
        const int container_Width_Max = 10000;
        private int containers_Count { get => containers.Count(); }
        /// <summary>
        /// Height left for contents, for example client 600, header 30, row 30 and 3 containers
        /// gives 600 - 30 - 90 = 480.
        /// </summary>
        private int container_Height_Max { get => client_Height - header_Height - element_Height * containers_Count; }
        private Size container_Size_Max { get => new Size(container_Width_Max, container_Height_Max); }
        /// <summary>
        /// A List snapshot filled once by Initialize, so containers added later are not tracked,
        /// and it is null until Initialize runs.
        /// </summary>
        IEnumerable<AccordionContentContainer> containers;
        private IContainer components;

        public myAccordion()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before InitContainersHeight and before any of the subscribed events fire,
        /// because they all read containers.
        /// </summary>
        public void Initialize()
        {
            containers = GetContainers();
            this.ClientSizeChanged += Accordion_ClientSizeChanged;
            this.EndElementDragging += Accordion_EndElementDragging;
            this.ExpandStateChanged += Accordion_ExpandStateChanged;
        }

        public void InitContainersHeight()
        {
            GetContainer1Top();
            // With 480 pixels free and 3 containers, each gets 160; integer division may leave a
            // remainder.
            int containerHeight = container_Height_Max / containers_Count;
            // BeginUpdate and EndUpdate batch the height changes into a single layout pass.
            BeginUpdate();
            foreach (AccordionContentContainer container in containers)
            {
                container.Height = containerHeight;
            }
            AccordionContentContainer lastContainer = containers.Last();
            // The last container is stretched to the client bottom, which absorbs any rounding
            // remainder.
            lastContainer.Height = client_Height - lastContainer.Top;
            EndUpdate();
            this.Refresh();
        }

        public void GetContainer1Top()
        {
            container1_Top = containers.FirstOrDefault().Top;
        }

        private void Accordion_ClientSizeChanged(object sender, EventArgs e)
        {
            foreach (AccordionContentContainer container in containers)
            {
                // Caps each container so that it cannot grow past the space that the header rows
                // leave free.
                container.MaximumSize = container_Size_Max;
            }
            // Walks from the last container upward, where ln counts the collapsed containers
            // below; the lowest expanded one is sized to leave room for their headers, for example
            // 600 - 200 - 30 * 1 = 370.
            using (var enumContainer = containers.Reverse().GetEnumerator())
            {
                int ln = 0;
                while (enumContainer.MoveNext())
                {
                    if (enumContainer.Current.OwnerElement.Expanded)
                    {
                        AccordionContentContainer container1 = enumContainer.Current;
                        container1.Height = client_Height - container1.Top - element_Height * ln;
                        break;
                    }
                    ln++;
                }
            }
            FitToClientRectangle();
        }

        private void Accordion_EndElementDragging(object sender, EndAccordionElementDraggingEventArgs e)
        {
        }

        private void Accordion_ExpandStateChanged(object sender, ExpandStateChangedEventArgs e)
        {
            FitToClientRectangle();
        }

        private void FitToClientRectangle()
        {
            if (container1_Top < 0)
            {
                return;
            }
            // Pins the first container at its measured top before clamping the others.
            containers.FirstOrDefault().Top = container1_Top;
            // Goes from the last container up to the second one, since index 0 is handled after
            // the loop.
            for (int ln = containers_Count - 1; ln > 0; ln--)
            {
                AccordionContentContainer container = containers.ElementAt(ln);
                if (container.OwnerElement.Expanded)
                {
                    // The Y at which the headers of the containers after this one must start, for
                    // example count 3, ln 1, client 600 and row 30 give 570.
                    int top = client_Height - element_Height * (containers_Count - ln - 1);
                    if (container.Top > top)
                    {
                        // A container that starts below its limit is moved up to it and collapsed.
                        container.Top = top;
                        container.OwnerElement.Expanded = false;
                    }
                    else
                    {
                        // Otherwise the lowest expanded area grows or shrinks so that it ends
                        // exactly at its limit, and the areas above it keep their heights.
                        container.Height = top - container.Top;
                        break;
                    }
                }
            }
            AccordionContentContainer container1 = containers.ElementAt(0);
            if (container1.OwnerElement.Expanded)
            {
                // The first container only shrinks, and only if its bottom would cover the header
                // rows of the others, for example 600 - 30 * 2 = 540.
                int top = client_Height - element_Height * (containers_Count - 1);
                if (container1.Bottom > top)
                {
                    container1.Height = top - container1.Top;
                }
            }
            this.Refresh();
        }

        /// <summary>
        /// Gathers the direct child content containers in Controls order, and the fitting code
        /// treats index 0 as the topmost.
        /// </summary>
        private IEnumerable<AccordionContentContainer> GetContainers()
        {
            List<AccordionContentContainer> containers = new List<AccordionContentContainer>();
            foreach (object item in this.Controls)
            {
                if (item is AccordionContentContainer container)
                {
                    containers.Add(container);
                }
            }
            return containers;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and is disposed only on an explicit
            // dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }

}
