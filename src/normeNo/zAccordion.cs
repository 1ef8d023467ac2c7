/*
 * Extends the accordion so its content containers share the client height and can be resized by
 * dragging between them. Initialize collects the containers from Controls and wires events; every
 * container except the last acts as a splitter that trades height with the one below it.
 * container1_Top must be measured (GetContainer1Top or InitContainersHeight) before any fitting
 * happens, since the per-element row height is derived from it. After resizes, expand changes and
 * reorders, the code pins a container that falls below the client area to the bottom and collapses
 * it, and stretches the lowest expanded container down to the bottom.
 */
using DevExpress.XtraBars.Navigation;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

// Источник: https://www.devexpress.com/Support/Center/Question/Details/T113440/hide-last-accordion-content-container

namespace normeNo
{
    public class zAccordion : AccordionControl
    {
        #region Fields
        /// <summary>
        /// Width cap for MaximumSize, so that only the height is really limited.
        /// </summary>
        private const int container_Width_Max = 10000;
        private IEnumerable<AccordionContentContainer> containers;
        /// <summary>
        /// Height and mouse Y captured on press; the drag offset is measured from them while
        /// inResizing stays true until release.
        /// </summary>
        private int hMouseDown, yMouseDown;
        private bool inResizing;
        /// <summary>
        /// Stays -1 until measured, and FitToClientRectangle does nothing while it is negative.
        /// </summary>
        private int container1_Top = -1;

        private IContainer components = null;
        #endregion

        #region Properties
        private int client_Height => ClientRectangle.Height;

        private int header_Height => Header.Height;

        /// <summary>
        /// Gap between the header and the first container's top, used as the height each element's
        /// row takes.
        /// </summary>
        private int element_Height => container1_Top - header_Height;

        private int containers_Count => containers.Count();

        /// <summary>
        /// Height left for content after the header and every element row, e.g. client 600, header
        /// 40, first top 70 gives rows of 30, and with 3 containers 600-40-90 = 470.
        /// </summary>
        private int container_Height_Max => client_Height - header_Height - element_Height*containers_Count;

        private Size container_Size_Max => new Size(container_Width_Max, container_Height_Max);
        #endregion
        public zAccordion()
        {
            InitializeComponent();
        }

        #region Methods
        public void Initialize()
        {
            containers = GetContainers();

            foreach(AccordionContentContainer container in containers)
            {
                var padding = container.Padding;
                padding.Bottom += 3;
                container.Padding = padding;
                // Moving a container changes the order, so this handler re-reads the list and
                // rebinds splitters.
                container.LocationChanged += Container_LocationChanged;
            }

            SetSplitters();

            ClientSizeChanged += Accordion_ClientSizeChanged;
            EndElementDragging += Accordion_EndElementDragging;
            ExpandStateChanged += Accordion_ExpandStateChanged;
        }

        public void InitContainersHeight()
        {
            GetContainer1Top();
            // Needs at least one container; with 470 and 3 containers each gets 156 by integer
            // division.
            int height = container_Height_Max / containers_Count;

            BeginUpdate();
            foreach(AccordionContentContainer container in containers)
                container.Height = height;
            var lastContainer = containers.Last();
            // The last container takes whatever remains so it reaches exactly to the bottom.
            lastContainer.Height = client_Height - lastContainer.Top;
            EndUpdate();
            Refresh();
        }

        public void GetContainer1Top() => container1_Top = containers.FirstOrDefault().Top;
        #endregion

        #region Events Container
        private void Container_MouseDown(object sender, MouseEventArgs e)
        {
            var container = sender as AccordionContentContainer;

            hMouseDown = container.Height;
            yMouseDown = e.Location.Y;
            inResizing = true;
        }

        private void Container_MouseMove(object sender, MouseEventArgs e)
        {
            var container = sender as AccordionContentContainer;

            // The resize cursor shows on any move over a splitter container, even without a press.
            Cursor.Current = Cursors.SizeNS;

            if(inResizing)
            {
                int index = containers.ToList().IndexOf(container);
                // A next container exists because the last one never gets these handlers.
                var nextCntr = containers.ElementAtOrDefault(index + 1);
                // The pair's combined height stays constant, so the containers below do not move.
                int hSum = container.Height + nextCntr.Height;

                // Height follows the mouse offset from the press point, e.g. 200 at press and 15
                // px down gives 215, kept between 0 and hSum so neither height goes negative.
                int nHeight = Math.Max(0, Math.Min(hSum, hMouseDown + (e.Location.Y - yMouseDown)));
                int nHeightNext = hSum - nHeight;

                // The one that shrinks is set first, so that the containers below never pass the
                // bottom in between and the last one is not cut.
                if(nHeight > container.Height)
                    nextCntr.Height = nHeightNext;
                container.Height = nHeight;
                nextCntr.Height = nHeightNext;

                // If the drag pushed the last container off the bottom, it is pinned there and
                // collapsed; otherwise any overhang is trimmed.
                var lastCntr = containers.LastOrDefault();
                if(lastCntr.Top > client_Height)
                {
                    lastCntr.Top = client_Height;
                    lastCntr.OwnerElement.Expanded = false;
                }
                if(lastCntr.Bottom > client_Height)
                    lastCntr.Height = client_Height - lastCntr.Top;
                Refresh();
            }
        }

        private void Container_MouseUp(object sender, MouseEventArgs e)
        {
            inResizing = false;
        }

        private void Container_LocationChanged(object sender, EventArgs e)
        {
            containers = GetContainers();
            SetSplitters();

            var lastCntr = containers.LastOrDefault();
            if(lastCntr.Top > client_Height)
            {
                lastCntr.Top = client_Height;
                lastCntr.OwnerElement.Expanded = false;
            }

            if(lastCntr.Bottom > client_Height)
                lastCntr.Height = client_Height - lastCntr.Top;

            Refresh();
        }
        #endregion

        #region Events Accordion
        private void Accordion_ClientSizeChanged(object sender, EventArgs e)
        {
            foreach(AccordionContentContainer container in containers)
                container.MaximumSize = container_Size_Max;

            // Определение положения Container, открытый из контенетов последний, если все закрыты, то от последнего EmptySpaceItemTop
            int count = 0;
            foreach(AccordionContentContainer container in containers.Reverse())
                if(container.OwnerElement.Expanded)
                {
                    // Leaves one row for each collapsed container below, e.g. client 600, top 300,
                    // two collapsed rows of 30 gives 600-300-60 = 240.
                    container.Height = client_Height - container.Top - element_Height*count;
                    break;
                }
                else
                    count++;
            FitToClientRectangle();
        }

        private void Accordion_EndElementDragging(object sender, EndAccordionElementDraggingEventArgs e)
        {
        }

        private void Accordion_ExpandStateChanged(object sender, ExpandStateChangedEventArgs e)
        {
            FitToClientRectangle();
        }
        #endregion

        #region Methods Util
        /// <summary>
        /// Walks up from the bottom, skipping the first container.
        /// </summary>
        private void FitToClientRectangle()
        {
            if(container1_Top < 0)
                return;

            containers.FirstOrDefault().Top = container1_Top;   // Принудительная установка верхней границы

            for(int i = containers_Count - 1; i > 0; i--)
            {
                var container = containers.ElementAt(i);

                if(container.OwnerElement.Expanded)
                {
                    // Reserves one row for each container below index i, e.g. 4 containers, rows
                    // of 30, client 600, i = 2 gives 570.
                    int hLimit = client_Height - (element_Height)*(containers_Count - i - 1);

                    if(container.Top > hLimit)
                    {
                        container.Top = hLimit;
                        // A container pushed past its limit is collapsed and the walk continues
                        // upward.
                        container.OwnerElement.Expanded = false;
                    }
                    else
                    {
                        // Only the lowest expanded container is stretched; the ones above it keep
                        // their heights.
                        container.Height = hLimit - container.Top;
                        break;
                    }
                }
            }

            // Нижняя граница 1 контейнера
            var container1 = containers.ElementAt(0);
            if(container1.OwnerElement.Expanded)
            {
                // The first container must leave room for the rows of all the others beneath it.
                int hLimit = client_Height - (element_Height)*(containers_Count - 1);
                if(container1.Bottom > hLimit)
                    container1.Height = hLimit - container1.Top;
            }

            Refresh();
        }

        /// <summary>
        /// Order follows the Controls collection, which is the order used for the splitters and for
        /// "last".
        /// </summary>
        private IEnumerable<AccordionContentContainer> GetContainers()
        {
            var ctnr = new List<AccordionContentContainer>();

            foreach(var item in Controls)
                if(item is AccordionContentContainer container)
                    ctnr.Add(container);

            return ctnr;
        }

        /// Познавательный пример из-за обнаружилась проблема - при переносе контейнера из верхней позиции на нижнюю (или наоборот),
        /// контейнер, который ранее стоял под ним, не сможет корректно работать - потеряет одну из границ соседнего контейнера.
        private void SetSplitters()
        {
            // Each container is unhooked first so that repeated calls do not stack handlers; then
            // all but the last are hooked, since the last has no neighbour below to share height
            // with.
            foreach(AccordionContentContainer container in containers)
            {
                ActivateSplitter(container, false);

                if(!container.Equals(containers.Last()))
                    ActivateSplitter(container);
            }
        }

        private void ActivateSplitter(AccordionContentContainer container, bool active = true)
        {
            if(active)
            {
                container.MouseDown += Container_MouseDown;
                container.MouseMove += Container_MouseMove;
                container.MouseUp += Container_MouseUp;
            }
            else
            {
                // Removing a handler that was never attached leaves the event unchanged.
                container.MouseDown -= Container_MouseDown;
                container.MouseMove -= Container_MouseMove;
                container.MouseUp -= Container_MouseUp;
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
