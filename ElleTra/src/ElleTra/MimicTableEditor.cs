/*
 * Edits a table model through one TableViewModel held as the single item of bindingSource, from
 * which child binding sources take its row, screen, per-screen row and align-variant lists.
 * FollowParent rebinds each child to its parent's current list, so picking a screen swaps the
 * screen-rows grid, and the current row and screen are pushed back into the model as its
 * selection. Buttons call the model's add, remove and clear methods, then move the grid to the
 * last item. Enabled states and align combos are bound one-way from the model and reread whenever
 * it reports an item change; combo choices reach the model only through SelectedIndexChanged
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IED.MimicDiagram;

namespace ElleTra
{
    public class MimicTableEditor : UserControl
    {
        /// <summary>
        /// Same object as the only item in bindingSource; null only before the constructor assigns
        /// the first model.
        /// </summary>
        TableViewModel _viewModel;
        /// <summary>
        /// True while the ViewModel setter swaps models, so combo index changes caused by rebinding
        /// are not written back as user choices.
        /// </summary>
        bool _replacing;

        /// <summary>
        /// Owns the binding sources created in InitializeComponent and disposes them in Dispose.
        /// </summary>
        IContainer components;
        private SolvoZa.EsDataGridView rowsView;
        private TableLayoutPanel tableLayoutPanel1;
        private DiscreteEditor discreteState1Editor;
        private DiscreteEditor discreteState2Editor;
        private Label rowState1Label;
        private Label rowState2Label;
        private SolvoZa.EsDataGridView screensView;
        private Button addRowButton;
        private Button removeRowButton;
        private Button addScreenButton;
        private Button removeScreenButton;
        private SolvoZa.EsDataGridView screenRowsView;
        private Button clearRowsButton;
        private Button clearScreensButton;
        private BindingSource bindingSource;
        private Label rowsLabel;
        private Label label3;
        private BindingSource rowsBindingSource;
        private BindingSource screensBindingSource;
        private BindingSource screenRowsBindingSource;
        private TableLayoutPanel alignPanel;
        private Label rowTitleAlignLabel;
        private ComboBox rowTitleAlignComboBox;
        private Label rowStateAlignLabel;
        private ComboBox rowStateAlignComboBox;
        private BindingSource rowTitleAlignVariantsBindingSource;
        private BindingSource rowStateAlignVariantsBindingSource;
        private DataGridViewTextBoxColumn rowTitleColumn;
        private DataGridViewTextBoxColumn rowState1NameColumn;
        private DataGridViewTextBoxColumn rowState2NameColumn;
        private DataGridViewTextBoxColumn screenHeaderColumn;
        private DataGridViewCheckBoxColumn screenRowSelectedColumn;
        private DataGridViewTextBoxColumn screenTitleColumn;

        public MimicTableEditor()
        {
            InitializeComponent();
            // Mono does not follow a BindingSource bound to a member of another BindingSource,
            // nor pass the view model's property changes on to its bindings: do both here
            // (Mono also resets the DataMember that InitializeComponent sets before the DataSource)
            FollowParent(rowsBindingSource, "Rows");
            // Screens is followed before its own child screenRowsBindingSource, matching
            // parent-to-child order.
            FollowParent(screensBindingSource, "Screens");
            FollowParent(screenRowsBindingSource, "Rows");
            FollowParent(rowTitleAlignVariantsBindingSource, "RowTitleAlignVariants");
            FollowParent(rowStateAlignVariantsBindingSource, "RowStateAlignVariants");
            // A property change on the single model item arrives as ItemChanged; ReadValue pulls
            // every binding on the model again, which refreshes the one-way Enabled flags and
            // align SelectedValue bindings.
            bindingSource.ListChanged += (s, e) =>
            {
                if (e.ListChangedType == ListChangedType.ItemChanged)
                    foreach (Binding binding in bindingSource.CurrencyManager.Bindings)
                        binding.ReadValue();
            };

            rowState1Label.DataBindings.Add("Text", rowsBindingSource, "State1Name");
            rowState2Label.DataBindings.Add("Text", rowsBindingSource, "State2Name");
            // The Format handler wraps the bound state name with its number, 1 or 2, through the
            // localized format string.
            rowState1Label.DataBindings[0].Format += (s, e) => RowStateLabelFormat(1, e);
            rowState2Label.DataBindings[0].Format += (s, e) => RowStateLabelFormat(2, e);

            addRowButton.Click += AddRow;
            removeRowButton.Click += RemoveRow;
            clearRowsButton.Click += ClearRows;

            addScreenButton.Click += AddScreen;
            removeScreenButton.Click += RemoveScreen;
            clearScreensButton.Click += ClearScreens;

            // Assigned before the CurrentChanged and ListChanged handlers below are attached, so
            // binding the first model does not push a selection into it.
            ViewModel = new TableViewModel(Initializer.CreateTable());
            rowsBindingSource.CurrentChanged += OnCurrentRowChanged;
            screensBindingSource.CurrentChanged += OnCurrentScreenChanged;
            // ListChanged also pushes the current item, so list edits update the model's selection
            // as well as position moves.
            rowsBindingSource.ListChanged += (s, e) => Safely(() => OnCurrentRowChanged(s, e));
            screensBindingSource.ListChanged += (s, e) => Safely(() => OnCurrentScreenChanged(s, e));
            // An empty handler stops the grid from showing its default error dialog; a rejected
            // cell value is dropped without notice.
            rowsView.DataError += (s, e) => { };
            screensView.DataError += (s, e) => { };
            screenRowsView.DataError += (s, e) => { };
            screenRowsView.CurrentCellDirtyStateChanged +=
                OnScreenRowsViewCellDirtyStateChanged;

            // Ограничиваем ввод в текстовые поля
            rowTitleColumn.MaxInputLength =
                Math.Min(Cell.MaxTextLength, rowTitleColumn.MaxInputLength);
            // Math.Min keeps each designer limit (24 for the title, 8 per state name) unless
            // Cell.MaxTextLength is smaller.
            rowState1NameColumn.MaxInputLength =
                Math.Min(Cell.MaxTextLength, rowState1NameColumn.MaxInputLength);
            rowState2NameColumn.MaxInputLength = 
                Math.Min(Cell.MaxTextLength, rowState2NameColumn.MaxInputLength);
            // Unlike the row columns, this replaces the designer's 32 outright with the Screen
            // limit.
            screenHeaderColumn.MaxInputLength = IED.MimicDiagram.Screen.MaxHeaderLength;

            // Алингуем
            rowTitleAlignComboBox.SelectedIndexChanged += (s, e) => { if (!_replacing) UpdateRowTitleAlign(); };
            // Both combo bindings use DataSourceUpdateMode.Never, so these handlers are the only
            // path from a combo choice to the model.
            rowStateAlignComboBox.SelectedIndexChanged += (s, e) => { if (!_replacing) UpdateRowStateAlign(); };
        }

        /// <summary>
        /// Must run once per source while its DataSource is still the designer-set parent
        /// BindingSource; after the first update it holds a plain list and the cast would fail.
        /// When the parent has no current item, the member's type is created empty, so it needs a
        /// public parameterless constructor.
        /// </summary>
        private static void FollowParent(BindingSource source, string member)
        {
            var parent = (BindingSource)source.DataSource;
            EventHandler update = (s, e) => Safely(() =>
            {
                // with no parent item, an empty list of the member's items: Mono's grid binds its columns only once
                object current = parent.Current;
                PropertyDescriptor property = parent.GetItemProperties(null)[member];
                object list = current == null ? Activator.CreateInstance(property.PropertyType) : property.GetValue(current);
                // Rebinds only when the list object differs, so repeated parent events for the
                // same item leave the child alone.
                if (list != source.DataSource)
                {
                    source.DataMember = "";
                    source.DataSource = list;
                }
            });
            // a first item or a new list raises no CurrentChanged under Mono
            parent.CurrentChanged += update;
            parent.ListChanged += (s, e) => update(s, e);
            // Binds at once: bindingSource is still empty here, so each child starts on an empty
            // list until the first model is added.
            update(null, EventArgs.Empty);
        }

        // Mono's BindingSource.Current throws while its list is being replaced: skip that moment
        private static void Safely(Action action)
        {
            // Only IndexOutOfRangeException is swallowed; any other exception still propagates to
            // the caller.
            try
            {
                action();
            }
            catch (IndexOutOfRangeException)
            {
            }
        }

        private void RowStateLabelFormat(int number, ConvertEventArgs e)
        {
            e.Value = string.Format(
                Properties.Localization.DiscreteStateLabelFormat,
                number, e.Value);
        }

        private void AddRow(object sender, EventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.AddRow();
                // Moving the grid to the last row selects the new row in the model through
                // CurrentChanged.
                SelectLastRow();
            }
        }

        private void RemoveRow(object sender, EventArgs e)
        {
            _viewModel?.RemoveSelectedRow();
            // Runs even with no model; SelectLastRow does nothing when the grid is empty.
            SelectLastRow();
        }

        private void ClearRows(object sender, EventArgs e)
        {
            _viewModel?.ClearRows();
        }

        private void SelectLastRow()
        {
            if (rowsView.RowCount > 0)
            {
                // Column 0 of the last row: with 3 rows the current cell becomes (0, 2).
                rowsView.CurrentCell = rowsView[0, rowsView.RowCount - 1];
            }
        }

        private void OnCurrentRowChanged(object sender, EventArgs e)
        {
            if (_viewModel != null)
            {
                // The cast yields null when there are no rows, which clears the model's selected
                // row.
                _viewModel.SelectedRow = rowsBindingSource.Current as RowViewModel;
            }
        }

        private void AddScreen(object sender, EventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.AddScreen();
                SelectLastScreen();
            }
        }

        private void RemoveScreen(object sender, EventArgs e)
        {
            _viewModel?.RemoveSelectedScreen();
            SelectLastScreen();
        }

        private void ClearScreens(object sender, EventArgs e)
        {
            _viewModel?.ClearScreens();
        }

        private void SelectLastScreen()
        {
            if (screensView.RowCount > 0)
            {
                screensView.CurrentCell = screensView[0, screensView.RowCount - 1];
            }
        }

        private void OnCurrentScreenChanged(object sender, EventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.SelectedScreen = screensBindingSource.Current as ScreenViewModel;
            }
        }

        private void OnScreenRowsViewCellDirtyStateChanged(
            object sender, EventArgs e)
        {
            var currentCheckBoxCell = screenRowsView.CurrentCell as DataGridViewCheckBoxCell;
            var screen = screensBindingSource.Current as ScreenViewModel;
            // Value still holds the committed state during the dirty event, so true means the box
            // is being unticked; that edit is left to commit normally. A tick is committed at once
            // only if the screen can take more rows, otherwise it is reverted.
            if ((bool)currentCheckBoxCell?.Value || screen == null)
            {
                return;
            }
            if (screen.CanAddRows())
            {
                screenRowsView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
            else
            {
                screenRowsView.CancelEdit();
            }
        }

        private void UpdateRowTitleAlign()
        {
            if (rowTitleAlignComboBox.SelectedValue != null)
            {
                // SelectedValue is the Key of the chosen variant, cast to Align; it is null when
                // nothing is selected, and the model is then left unchanged.
                ViewModel.RowTitleAlign = (Align)(rowTitleAlignComboBox.SelectedValue);
            }
        }

        private void UpdateRowStateAlign()
        {
            if (rowStateAlignComboBox.SelectedValue != null)
            {
                ViewModel.RowStateAlign = (Align)(rowStateAlignComboBox.SelectedValue);
            }
        }

        public TableViewModel ViewModel {
            get {
                return _viewModel;
            }

            // value must not be null, since its align properties are read below.
            set {
                // Mono resets the align combos to their first item when their lists change: show the model's instead
                _replacing = true;
                _viewModel = value;
                var current = bindingSource.Current;
                // Adding the new model before removing the old one keeps bindingSource non-empty,
                // so the current item goes from the old model to the new one without an empty step
                // for the child lists.
                bindingSource.Add(value);
                if (current != null)
                {
                    bindingSource.Remove(current);
                }
                rowTitleAlignComboBox.SelectedValue = value.RowTitleAlign;
                rowStateAlignComboBox.SelectedValue = value.RowStateAlign;
                _replacing = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and bindings: the discrete editor under the state 1 label is
        /// discreteState2Editor bound to State1Discretes, and the one under the state 2 label is
        /// discreteState1Editor bound to State2Discretes. Every Enabled and align binding is
        /// one-way (Never), the grids use explicit columns, and the child binding sources name
        /// their DataMember before the DataSource.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MimicTableEditor));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.screensView = new SolvoZa.EsDataGridView();
            this.screenHeaderColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.screensBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.discreteState1Editor = new DiscreteEditor();
            this.rowsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.discreteState2Editor = new DiscreteEditor();
            this.rowState1Label = new System.Windows.Forms.Label();
            this.rowState2Label = new System.Windows.Forms.Label();
            this.addRowButton = new System.Windows.Forms.Button();
            this.removeRowButton = new System.Windows.Forms.Button();
            this.screenRowsView = new SolvoZa.EsDataGridView();
            this.screenRowSelectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.screenTitleColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.screenRowsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.clearRowsButton = new System.Windows.Forms.Button();
            this.rowsView = new SolvoZa.EsDataGridView();
            this.rowTitleColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rowState1NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rowState2NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rowsLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.addScreenButton = new System.Windows.Forms.Button();
            this.removeScreenButton = new System.Windows.Forms.Button();
            this.clearScreensButton = new System.Windows.Forms.Button();
            this.alignPanel = new System.Windows.Forms.TableLayoutPanel();
            this.rowTitleAlignLabel = new System.Windows.Forms.Label();
            this.rowTitleAlignComboBox = new System.Windows.Forms.ComboBox();
            this.rowTitleAlignVariantsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.rowStateAlignLabel = new System.Windows.Forms.Label();
            this.rowStateAlignComboBox = new System.Windows.Forms.ComboBox();
            this.rowStateAlignVariantsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.screensView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.screensBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rowsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.screenRowsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.screenRowsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rowsView)).BeginInit();
            this.alignPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rowTitleAlignVariantsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rowStateAlignVariantsBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.screensView, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.discreteState1Editor, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.discreteState2Editor, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.rowState1Label, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.rowState2Label, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.addRowButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.removeRowButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.screenRowsView, 4, 8);
            this.tableLayoutPanel1.Controls.Add(this.clearRowsButton, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.rowsView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.rowsLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.addScreenButton, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.removeScreenButton, 2, 9);
            this.tableLayoutPanel1.Controls.Add(this.clearScreensButton, 3, 9);
            this.tableLayoutPanel1.Controls.Add(this.alignPanel, 0, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // screensView
            // 
            resources.ApplyResources(this.screensView, "screensView");
            this.screensView.AutoGenerateColumns = false;
            this.screensView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.screensView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.screenHeaderColumn});
            this.tableLayoutPanel1.SetColumnSpan(this.screensView, 4);
            this.screensView.DataSource = this.screensBindingSource;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.NullValue = "—";
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.screensView.DefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle2.NullValue = "—";
            this.screensView.InactiveCellStyle = dataGridViewCellStyle2;
            this.screensView.MultiSelect = false;
            this.screensView.Name = "screensView";
            this.screensView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // screenHeaderColumn
            // 
            this.screenHeaderColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.screenHeaderColumn.DataPropertyName = "Header";
            resources.ApplyResources(this.screenHeaderColumn, "screenHeaderColumn");
            this.screenHeaderColumn.MaxInputLength = 32;
            this.screenHeaderColumn.Name = "screenHeaderColumn";
            // 
            // screensBindingSource
            // 
            this.screensBindingSource.DataMember = "Screens";
            this.screensBindingSource.DataSource = this.bindingSource;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(IED.MimicDiagram.TableViewModel);
            // 
            // discreteState1Editor
            // 
            resources.ApplyResources(this.discreteState1Editor, "discreteState1Editor");
            this.discreteState1Editor.DataBindings.Add(new System.Windows.Forms.Binding("Discretes", this.rowsBindingSource, "State2Discretes", true));
            this.discreteState1Editor.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource, "CanRemoveRow", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.discreteState1Editor.MaximumStateCount = 8;
            this.discreteState1Editor.Name = "discreteState1Editor";
            // 
            // rowsBindingSource
            // 
            this.rowsBindingSource.DataMember = "Rows";
            this.rowsBindingSource.DataSource = this.bindingSource;
            // 
            // discreteState2Editor
            // 
            resources.ApplyResources(this.discreteState2Editor, "discreteState2Editor");
            this.discreteState2Editor.DataBindings.Add(new System.Windows.Forms.Binding("Discretes", this.rowsBindingSource, "State1Discretes", true));
            this.discreteState2Editor.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource, "CanRemoveRow", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.discreteState2Editor.MaximumStateCount = 8;
            this.discreteState2Editor.Name = "discreteState2Editor";
            // 
            // rowState1Label
            // 
            resources.ApplyResources(this.rowState1Label, "rowState1Label");
            this.rowState1Label.Name = "rowState1Label";
            // 
            // rowState2Label
            // 
            resources.ApplyResources(this.rowState2Label, "rowState2Label");
            this.rowState2Label.Name = "rowState2Label";
            // 
            // addRowButton
            // 
            resources.ApplyResources(this.addRowButton, "addRowButton");
            this.addRowButton.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource, "CanAddRows", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.addRowButton.Name = "addRowButton";
            this.addRowButton.UseVisualStyleBackColor = true;
            // 
            // removeRowButton
            // 
            resources.ApplyResources(this.removeRowButton, "removeRowButton");
            this.removeRowButton.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource, "CanRemoveRow", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.removeRowButton.Name = "removeRowButton";
            this.removeRowButton.UseVisualStyleBackColor = true;
            // 
            // screenRowsView
            // 
            resources.ApplyResources(this.screenRowsView, "screenRowsView");
            this.screenRowsView.AutoGenerateColumns = false;
            this.screenRowsView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.screenRowsView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.screenRowSelectedColumn,
            this.screenTitleColumn});
            this.screenRowsView.DataSource = this.screenRowsBindingSource;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.NullValue = "—";
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.screenRowsView.DefaultCellStyle = dataGridViewCellStyle4;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle5.NullValue = "—";
            this.screenRowsView.InactiveCellStyle = dataGridViewCellStyle5;
            this.screenRowsView.MultiSelect = false;
            this.screenRowsView.Name = "screenRowsView";
            this.screenRowsView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // screenRowSelectedColumn
            // 
            this.screenRowSelectedColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.screenRowSelectedColumn.DataPropertyName = "Selected";
            resources.ApplyResources(this.screenRowSelectedColumn, "screenRowSelectedColumn");
            this.screenRowSelectedColumn.Name = "screenRowSelectedColumn";
            // 
            // screenTitleColumn
            // 
            this.screenTitleColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.screenTitleColumn.DataPropertyName = "Title";
            resources.ApplyResources(this.screenTitleColumn, "screenTitleColumn");
            this.screenTitleColumn.Name = "screenTitleColumn";
            this.screenTitleColumn.ReadOnly = true;
            // 
            // screenRowsBindingSource
            // 
            this.screenRowsBindingSource.DataMember = "Rows";
            this.screenRowsBindingSource.DataSource = this.screensBindingSource;
            // 
            // clearRowsButton
            // 
            resources.ApplyResources(this.clearRowsButton, "clearRowsButton");
            this.clearRowsButton.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource, "CanClearRows", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.clearRowsButton.Name = "clearRowsButton";
            this.clearRowsButton.UseVisualStyleBackColor = true;
            // 
            // rowsView
            // 
            resources.ApplyResources(this.rowsView, "rowsView");
            this.rowsView.AutoGenerateColumns = false;
            this.rowsView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.rowsView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.rowTitleColumn,
            this.rowState1NameColumn,
            this.rowState2NameColumn});
            this.tableLayoutPanel1.SetColumnSpan(this.rowsView, 4);
            this.rowsView.DataSource = this.rowsBindingSource;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.NullValue = "—";
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.rowsView.DefaultCellStyle = dataGridViewCellStyle6;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle3.NullValue = "—";
            this.rowsView.InactiveCellStyle = dataGridViewCellStyle3;
            this.rowsView.MultiSelect = false;
            this.rowsView.Name = "rowsView";
            this.tableLayoutPanel1.SetRowSpan(this.rowsView, 4);
            this.rowsView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            // 
            // rowTitleColumn
            // 
            this.rowTitleColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.rowTitleColumn.DataPropertyName = "Title";
            resources.ApplyResources(this.rowTitleColumn, "rowTitleColumn");
            this.rowTitleColumn.MaxInputLength = 24;
            this.rowTitleColumn.Name = "rowTitleColumn";
            // 
            // rowState1NameColumn
            // 
            this.rowState1NameColumn.DataPropertyName = "State1Name";
            resources.ApplyResources(this.rowState1NameColumn, "rowState1NameColumn");
            this.rowState1NameColumn.MaxInputLength = 8;
            this.rowState1NameColumn.Name = "rowState1NameColumn";
            // 
            // rowState2NameColumn
            // 
            this.rowState2NameColumn.DataPropertyName = "State2Name";
            resources.ApplyResources(this.rowState2NameColumn, "rowState2NameColumn");
            this.rowState2NameColumn.MaxInputLength = 8;
            this.rowState2NameColumn.Name = "rowState2NameColumn";
            // 
            // rowsLabel
            // 
            resources.ApplyResources(this.rowsLabel, "rowsLabel");
            this.rowsLabel.Name = "rowsLabel";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // addScreenButton
            // 
            resources.ApplyResources(this.addScreenButton, "addScreenButton");
            this.addScreenButton.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource, "CanAddScreens", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.addScreenButton.Name = "addScreenButton";
            this.addScreenButton.UseVisualStyleBackColor = true;
            // 
            // removeScreenButton
            // 
            resources.ApplyResources(this.removeScreenButton, "removeScreenButton");
            this.removeScreenButton.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource, "CanRemoveScreen", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.removeScreenButton.Name = "removeScreenButton";
            this.removeScreenButton.UseVisualStyleBackColor = true;
            // 
            // clearScreensButton
            // 
            resources.ApplyResources(this.clearScreensButton, "clearScreensButton");
            this.clearScreensButton.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource, "CanClearScreens", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.clearScreensButton.Name = "clearScreensButton";
            this.clearScreensButton.UseVisualStyleBackColor = true;
            // 
            // alignPanel
            // 
            resources.ApplyResources(this.alignPanel, "alignPanel");
            this.tableLayoutPanel1.SetColumnSpan(this.alignPanel, 5);
            this.alignPanel.Controls.Add(this.rowTitleAlignLabel, 0, 0);
            this.alignPanel.Controls.Add(this.rowTitleAlignComboBox, 1, 0);
            this.alignPanel.Controls.Add(this.rowStateAlignLabel, 2, 0);
            this.alignPanel.Controls.Add(this.rowStateAlignComboBox, 3, 0);
            this.alignPanel.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", this.bindingSource, "CanClearRows", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.alignPanel.Name = "alignPanel";
            // 
            // rowTitleAlignLabel
            // 
            resources.ApplyResources(this.rowTitleAlignLabel, "rowTitleAlignLabel");
            this.rowTitleAlignLabel.Name = "rowTitleAlignLabel";
            // 
            // rowTitleAlignComboBox
            // 
            this.rowTitleAlignComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.bindingSource, "RowTitleAlign", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.rowTitleAlignComboBox.DataSource = this.rowTitleAlignVariantsBindingSource;
            this.rowTitleAlignComboBox.DisplayMember = "Value";
            this.rowTitleAlignComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rowTitleAlignComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.rowTitleAlignComboBox, "rowTitleAlignComboBox");
            this.rowTitleAlignComboBox.Name = "rowTitleAlignComboBox";
            this.rowTitleAlignComboBox.ValueMember = "Key";
            // 
            // rowTitleAlignVariantsBindingSource
            // 
            this.rowTitleAlignVariantsBindingSource.DataMember = "RowTitleAlignVariants";
            this.rowTitleAlignVariantsBindingSource.DataSource = this.bindingSource;
            // 
            // rowStateAlignLabel
            // 
            resources.ApplyResources(this.rowStateAlignLabel, "rowStateAlignLabel");
            this.rowStateAlignLabel.Name = "rowStateAlignLabel";
            // 
            // rowStateAlignComboBox
            // 
            this.rowStateAlignComboBox.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.bindingSource, "RowStateAlign", true, System.Windows.Forms.DataSourceUpdateMode.Never));
            this.rowStateAlignComboBox.DataSource = this.rowStateAlignVariantsBindingSource;
            this.rowStateAlignComboBox.DisplayMember = "Value";
            this.rowStateAlignComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rowStateAlignComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.rowStateAlignComboBox, "rowStateAlignComboBox");
            this.rowStateAlignComboBox.Name = "rowStateAlignComboBox";
            this.rowStateAlignComboBox.ValueMember = "Key";
            // 
            // rowStateAlignVariantsBindingSource
            // 
            this.rowStateAlignVariantsBindingSource.DataMember = "RowStateAlignVariants";
            this.rowStateAlignVariantsBindingSource.DataSource = this.bindingSource;
            // 
            // MimicTableEditor
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "MimicTableEditor";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.screensView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.screensBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rowsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.screenRowsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.screenRowsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rowsView)).EndInit();
            this.alignPanel.ResumeLayout(false);
            this.alignPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rowTitleAlignVariantsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rowStateAlignVariantsBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
