/*
 * Provides Windows Forms design-time support for PageControl. It offers verbs to edit, add, remove
 * and select pages, hides tab, text and scroll properties, and accepts only Page controls as
 * children. Changes to the pages run inside DesignerTransactionProvider.Do and are bracketed by
 * RaiseComponentChanging and RaiseComponentChanged so the designer records them. Three flags
 * (selectingComponents, selectingPage and editing) keep the selection service and PageControl
 * events from setting each other off. Selecting a control inside a page shows that page, and
 * switching pages selects the new page. Both are suppressed while the designer is making its own
 * change or the collection editor is open.
 */
#region using directives

using System;
using System.Collections;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;

#endregion

namespace SolvoZa.Design
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class PageControlDesigner : ParentControlDesigner
    {
            /// <summary>
            /// True while the designer itself changes the selection or the visible page, so
            /// SelectionChanged and SelectedPageChanging return early instead of recursing.
            /// </summary>
            bool selectingComponents;
            bool selectingPage;
            /// <summary>
            /// True while the Pages collection editor is open; PageRemoved and SelectedPageChanging
            /// ignore events during that time.
            /// </summary>
            bool editing;
            DesignerVerbCollection verbs;
            DesignerVerb removeVerb;
            DesignerVerb addVerb;
            DesignerVerb editVerb;
            DesignerVerb selectVerb;
            ISelectionService selectionService;
            IDesignerHost designerHost;
            /// <summary>
            /// The page last set by SetSelectedPage; it is reported as the old value in the next
            /// SelectedPage change notification.
            /// </summary>
            Page page;

            public override DesignerVerbCollection Verbs {
                get {
                    // The verbs are created once, but CheckVerbStatus runs on every access, so
                    // their enabled state follows the current page count.
                    if (verbs == null)
                    {
                        editVerb = new DesignerVerb("Edit pages...", OnEditPages);
                        addVerb = new DesignerVerb("Add page", OnAddPage);
                        removeVerb = new DesignerVerb("Remove page", OnRemovePage);
                        selectVerb = new DesignerVerb("Select page...", OnSelectPage);

                        verbs = new DesignerVerbCollection(
                            new DesignerVerb[]{
                                editVerb,
                                addVerb,
                                removeVerb,
                                selectVerb
                            }
                        );
                    }

                    CheckVerbStatus();
                    return verbs;
                }
            }

            public PageControl PageControl {
                get;
                private set;
            }

            // get the pen for the page border
            protected Pen BorderPen {
                get {
                    // Uses a lighter shade on dark backgrounds (brightness below 0.5) and a darker
                    // shade on light ones, so the dashed border stays visible. Each get creates a
                    // new Pen that the caller must dispose.
                    Pen pen = new Pen(Control.BackColor.GetBrightness() < 0.5 ? ControlPaint.Light(Control.BackColor) : ControlPaint.Dark(Control.BackColor));
                    pen.DashStyle = DashStyle.Dash;
                    return pen;
                }
            }

            #region Overrides
            public override void Initialize(IComponent component)
            {
                // PageControl is assigned before base.Initialize. Both services are required. The
                // handlers attached here are detached again in Dispose.
                PageControl = (PageControl)component;
                base.Initialize(component);

                selectionService = GetService(typeof(ISelectionService)) as ISelectionService;
                designerHost = GetService(typeof(IDesignerHost)) as IDesignerHost;

                if (selectionService == null)
                    throw new InvalidOperationException("Couldn't get ISelectionService");

                if (designerHost == null)
                    throw new InvalidOperationException("Couldn't get IDesignerHost service");

                PageControl.PageRemoved += PageControl_PageRemoved;
                PageControl.SelectedPageChanging += PageControl_SelectedPageChanging;

                selectionService.SelectionChanged += selectionService_SelectionChanged;
            }

            public override void InitializeNewComponent(IDictionary defaultValues)
            {
                base.InitializeNewComponent(defaultValues);

                // Runs only when the control is newly created on the design surface, and adds two
                // starting pages as one undoable transaction.
                DesignerTransactionProvider.Do("InitializePages", designerHost,
                    InitializePages, null
                );
            }

            public override bool CanParent(Control control) {
                // Only a Page that is not already a child can be parented.
                return (control is Page) && !this.Control.Contains(control);
            }

            protected override void PostFilterProperties(IDictionary properties) {
                base.PostFilterProperties(properties);
                // These inherited properties are removed from the property grid for the control.
                properties.Remove("TabIndex");
                properties.Remove("TabStop");
                properties.Remove("Text");
                properties.Remove("AutoScroll");
                properties.Remove("AutoScrollMargin");
                properties.Remove("AutoScrollMinSize");
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing) {
                    PageControl.PageRemoved -= PageControl_PageRemoved;
                    PageControl.SelectedPageChanging -= PageControl_SelectedPageChanging;

                    selectionService.SelectionChanged -= selectionService_SelectionChanged;
                }

                base.Dispose(disposing);
            }

            protected override void OnDragEnter(DragEventArgs e) {
                // Base is not called, so nothing can be dragged onto the control directly.
                e.Effect = DragDropEffects.None;
            }

            protected override void OnPaintAdornments(PaintEventArgs pe) {
                DrawBorder(pe.Graphics);
                base.OnPaintAdornments(pe);
            }
            #endregion

            protected void DrawBorder(Graphics graphics)
            {
                if (PageControl == null)
                    return;

                if (!PageControl.Visible)
                    return;
    
                Rectangle rectangle = PageControl.ClientRectangle;
                // DrawRectangle covers width + 1 by height + 1 pixels, so shrinking by one keeps
                // the right and bottom edges inside the client area.
                rectangle.Width--;
                rectangle.Height--;

                using (Pen pen = BorderPen)
                    graphics.DrawRectangle(pen, rectangle);
            }

            /// <summary>
            /// Walks up the Parent chain and returns the nearest Page ancestor, excluding the
            /// control itself. It returns null for a null control or when no ancestor is a Page.
            /// </summary>
            private static Page GetParentPage(Control control) {
                if (control == null)
                    return null;

                while (control.Parent != null)
                {
                    Page parentPage;

                    parentPage = control.Parent as Page;

                    if (parentPage != null)
                        return parentPage;

                    control = control.Parent;
                }

                return null;
            }

            #region Event Handlers
            void CheckVerbStatus() {
                if (PageControl == null)
                {
                    removeVerb.Enabled = false;
                    addVerb.Enabled = false;
                    editVerb.Enabled = false;
                    selectVerb.Enabled = false;
                }
                else
                {
                    addVerb.Enabled = true;
                    // Remove needs at least one page, and select is only useful with two or more.
                    removeVerb.Enabled = (PageControl.Pages.Count > 0) ? true : false;
                    editVerb.Enabled = true;
                    selectVerb.Enabled = (PageControl.Pages.Count > 1) ? true : false;
                }
            }
    
            void OnAddPage(object sender, EventArgs e)
            {
                DesignerTransactionProvider.Do("AddPage", designerHost,
                    AddPage, null
                );
            }

            void OnRemovePage(object sender, EventArgs e)
            {
                // With no selected page there is nothing to remove, so no transaction is opened.
                if (PageControl.SelectedPage == null)
                    return;

                DesignerTransactionProvider.Do("RemovePage", designerHost,
                    RemovePage, null
                );
            }

            void OnEditPages(object sender, EventArgs e)
            {
                DesignerTransactionProvider.Do("EditPages", designerHost,
                    EditPages, null
                );
            }

            void OnSelectPage(object sender, EventArgs e)
            {
                // The dialog's choice is applied directly, outside a designer transaction.
                PageSelector pageSelector = new PageSelector(this);
    
                if (pageSelector.ShowDialog() == DialogResult.OK)
                    PageControl.SelectedPage = pageSelector.SelectedPage;
            }
    
            object InitializePages(IDesignerHost host, object param)
            {
                // get the TypeDescriptor for the Controls property
                MemberDescriptor members = TypeDescriptor.GetProperties(PageControl)["Controls"];

                // store the current control value
                object value = PageControl.Controls.Clone();

                // notify the designer we are about to change the Controls property
                RaiseComponentChanging(members);
        
                // Creates two pages through the host so they are sited and named, then sets each
                // Text to its generated Name.
                for (int i = 0; i < 2; i++) {
                    PageControl.Pages.Add((Page)designerHost.CreateComponent(typeof(Page)));
                    PageControl.Pages[i].Text = PageControl.Pages[i].Name;
                }

                // notify the designer that we have changed the Controls property
                RaiseComponentChanged(members, value, PageControl.Controls);

                return null;
            }

            object AddPage(IDesignerHost host, object param)
            {
                // The page is created through the host before the snapshot, then added through
                // Pages so it becomes a child control.
                Page page = (Page)host.CreateComponent(typeof(Page));
                MemberDescriptor members = TypeDescriptor.GetProperties(PageControl)["Controls"];
                
                // store the current control value
                object value = PageControl.Controls.Clone();
                
                // notify the designer we're about to change the Controls property
                RaiseComponentChanging(members);
                
                PageControl.Pages.Add(page);
                
                // notify the designer that we have changed the Controls property
                RaiseComponentChanged(members, value, PageControl.Controls);

                return null;
            }
    
            object RemovePage(IDesignerHost host, object param)
            {
                // get the TypeDescriptor for the SelectedPage property
                MemberDescriptor members = TypeDescriptor.GetProperties(PageControl)["SelectedPage"];
        
                // notify the designer that we're about to change the SelectedPage property
                RaiseComponentChanging(members);

                try {
                    host.DestroyComponent(PageControl.SelectedPage);
                }
                catch {
                    // ignore errors as the page might not actually
                    // be in the Controls collection. This happens
                    // when we try to remove a page that is in the
                    // tab control.
                }

                // notify the designer that we've changed the SelectedPage property
                RaiseComponentChanged(members, null, null);

                return null;
            }

            object EditPages(IDesignerHost host, object param)
            {
                // Set for the whole collection editor session so page removals and page switches
                // made by the editor are not acted on.
                editing = true;
                
                // get the TypeDescriptor for the Controls property
                MemberDescriptor members = TypeDescriptor.GetProperties(PageControl)["Controls"];
                
                // store the current control value
                object value = PageControl.Controls.Clone();
                
                // notify the designer that we're about to change the Controls property
                RaiseComponentChanging(members);
    
                EditorServiceContext.EditValue(this, PageControl, "Pages");

                // notify the designer that we have changed the Controls property
                RaiseComponentChanged(members, value, PageControl.Controls);

                editing = false;

                return null;
            }
    
            /// <summary>
            /// param must be a Page. selectingPage keeps SelectedPageChanging from also changing
            /// the selection service's selection.
            /// </summary>
            object SetSelectedPage(IDesignerHost host, object param)
            {
                // get the TypeDescriptor for the SelectedPage property
                MemberDescriptor members = TypeDescriptor.GetProperties(PageControl)["SelectedPage"];
                
                selectingPage = true;

                // notify the designer that we're about to change the SelectedPage property
                RaiseComponentChanging(members);
        
                PageControl.SelectedPage = (Page)param;

                // notify the designer that we've changed the SelectedPage property
                RaiseComponentChanged(members, page, PageControl.SelectedPage);
                
                selectingPage = false;

                page = PageControl.SelectedPage;

                return null;
            }

            void PageControl_PageRemoved(object sender, PageEventArgs e)
            {
                if (editing == true) return;

                // After a removal outside the editor, the first remaining page is shown; with no
                // pages left, nothing is selected.
                if (PageControl.Pages.Count > 0)
                    PageControl.SelectedPage = PageControl.Pages[0];
            }

            void PageControl_SelectedPageChanging(object sender, PageCancelEventArgs e)
            {
                if (editing == true) return;
                if (selectingPage == true) return;

                // The newly chosen page becomes the designer selection only when both the current
                // page and the new page are non-null. selectingComponents stops SelectionChanged
                // from switching pages back.
                if (!selectingComponents)
                    if (PageControl.SelectedPage != null && e.Page != null)
                    {
                        selectingComponents = true;
                        selectionService.SetSelectedComponents(new Control[]{e.Page});
                        selectingComponents = false;
                    }
            }

            void selectionService_SelectionChanged(object sender, EventArgs e)
            {
                if (selectingComponents) return;
                
                // don't set the selected page if nothing is selected
                // this fixes a bug when cutting a page.
                if (selectionService.SelectionCount == 0) return;

                // Set before anything changes, so the SelectedPageChanging and SelectionChanged
                // events raised below return early.
                selectingComponents = true;

                ICollection components = selectionService.GetSelectedComponents();
                ArrayList list = new ArrayList();

                Page page = null;

                // find the parent page of each of the selected controls
                foreach (object o in components)
                {
                    // The first selected component that is a Page, or that lies inside one,
                    // decides which page is shown; later components are not checked.
                    page = o as Page;

                    if (page == null)
                        page = GetParentPage(o as Control);

                    if (page != null)
                    {
                        PageControl.SelectedPage = page;
                        break;
                    }
                }

                // if all components are selected, maintain their selection,
                // but remove the PageControl from the list of components
                if (components.Count == designerHost.Container.Components.Count - 1)
                {
                    foreach (object o in components)
                        if (!(o is Page))
                        {
                            if (GetParentPage(o as Control) == null)
                                list.Add(o);
                        }

                    // bugfix: removes the PageControl from the list of selected components
                    selectionService.SetSelectedComponents(list);
                }

                selectingComponents = false;
            }
            #endregion

	}
}
