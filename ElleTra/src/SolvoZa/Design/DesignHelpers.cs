using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SolvoZa.Design
{
    /// <summary>
    /// Выполняет действие дизайнера в одной транзакции
    /// </summary>
    public static class DesignerTransactionProvider
    {
        /// <summary>
        /// Commits only if invoker returns. If it throws, the transaction is disposed uncommitted,
        /// which cancels it.
        /// </summary>
        public static object Do(string description, IDesignerHost host, TransactionInvoker invoker, object param)
        {
            using (DesignerTransaction transaction = host.CreateTransaction(description))
            {
                object result = invoker(host, param);
                transaction.Commit();
                return result;
            }
        }
    }

    public static class ControlCollectionExtensions
    {
        public static object Clone(this Control.ControlCollection controls)
        {
            // ControlCollection implements Clone explicitly. Callers use the copy as the "old
            // value" snapshot for RaiseComponentChanged.
            return ((ICloneable)controls).Clone();
        }
    }

    /// <summary>
    /// Открывает редактор свойства компонента (как окно свойств дизайнера)
    /// </summary>
    public class EditorServiceContext : ITypeDescriptorContext, IWindowsFormsEditorService
    {
        readonly ComponentDesigner _designer;
        readonly PropertyDescriptor _property;

        EditorServiceContext(ComponentDesigner designer, object instance, PropertyDescriptor property)
        {
            _designer = designer;
            Instance = instance;
            _property = property;
        }

        /// <summary>
        /// Returns null when the property has no UITypeEditor. propName must name an existing
        /// property, or property is null.
        /// </summary>
        public static object EditValue(ComponentDesigner designer, object objectToChange, string propName)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(objectToChange)[propName];
            var editor = (UITypeEditor)property.GetEditor(typeof(UITypeEditor));
            if (editor == null)
                return null;
            var context = new EditorServiceContext(designer, objectToChange, property);
            object value = property.GetValue(objectToChange);
            object newValue = editor.EditValue(context, context, value);
            // This is a reference comparison. An editor that modifies the same instance in place
            // does not trigger SetValue.
            if (!property.IsReadOnly && newValue != value)
                property.SetValue(objectToChange, newValue);
            return newValue;
        }

        /// <summary>
        /// Null when the component is not sited.
        /// </summary>
        public IContainer Container => _designer.Component.Site?.Container;

        public object Instance { get; private set; }

        public PropertyDescriptor PropertyDescriptor => _property;

        public object GetService(Type serviceType)
        {
            // The context itself provides both services. Everything else comes from the
            // component's site.
            if (serviceType == typeof(IWindowsFormsEditorService) || serviceType == typeof(ITypeDescriptorContext))
                return this;
            return _designer.Component.Site?.GetService(serviceType);
        }

        /// <summary>
        /// Always allows the change and notifies no change service.
        /// </summary>
        public bool OnComponentChanging() => true;

        public void OnComponentChanged()
        {
        }

        public void CloseDropDown()
        {
        }

        /// <summary>
        /// Shows the editor control in a modal window instead of a drop-down. The control is
        /// removed before the form is disposed, so it is not disposed with the form.
        /// </summary>
        public void DropDownControl(Control control)
        {
            using (var form = new Form { FormBorderStyle = FormBorderStyle.SizableToolWindow, StartPosition = FormStartPosition.CenterParent })
            {
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.ShowDialog();
                form.Controls.Remove(control);
            }
        }

        public DialogResult ShowDialog(Form dialog) => dialog.ShowDialog();
    }

    /// <summary>
    /// Окно выбора страницы PageControl в дизайнере
    /// </summary>
    public class PageSelector : Form
    {
        readonly ListBox _pages = new ListBox { Dock = DockStyle.Fill };

        public PageSelector(PageControlDesigner designer)
        {
            Text = "Select page";
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(_pages);
            Controls.Add(ok);
            AcceptButton = ok;
            _pages.Items.AddRange(designer.PageControl.Pages.Cast<object>().ToArray());
            _pages.DisplayMember = "Name";
            _pages.SelectedItem = designer.PageControl.SelectedPage;
            // A double-click closes the window with OK, just like the button.
            _pages.DoubleClick += (sender, e) => { DialogResult = DialogResult.OK; };
        }

        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        public Page SelectedPage => _pages.SelectedItem as Page;
    }
}
