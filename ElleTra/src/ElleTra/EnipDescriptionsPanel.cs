/*
 * A user control that edits a list of ENIP descriptions as a five-column grid: row number,
 * address, current coefficient, voltage coefficient, and then a text or bay number depending on
 * the indicator model. Changing the model or version rebuilds the columns through Initialize, and
 * UpdateView refills the rows from the Descriptions collection. Edits made in the grid are written
 * back into the collection in the CellValidated handler. Add and remove actions keep the rows and
 * the collection aligned by index. Changes that touch the panel's own Address raise AddressChanged
 * or CoefficientsChanged, and other address changes raise AddressesModified.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using ElleTra.Properties;
using SolvoZa;
using IED;

namespace ElleTra {
    [Docking(DockingBehavior.Ask)]
    public partial class EnipDescriptionsPanel : UserControl {

        #region Fields

        /// <summary>
        /// _initialized is set once Initialize has built the columns; UpdateView refuses to run
        /// before then. _updating makes the CellValidated handler ignore events while the panel
        /// itself writes to cells.
        /// </summary>
        bool _initialized, _updating;
        /// <summary>
        /// The text length limit for the current model: 19 for Mimic and Seven, 32 otherwise. It is
        /// set only by the IndicatorModel setter.
        /// </summary>
        int _maxLength;

        IndicatorModel _model;
        int _versionNumber;

        /// <summary>
        /// Row i of the grid corresponds to _descriptions[i]. Every add, remove and edit path
        /// relies on this alignment.
        /// </summary>
        IndicatorEnipDescriptionCollection _descriptions;

        #endregion


        #region Constructors

        public EnipDescriptionsPanel() {
            InitializeComponent();

            #region Init State

            // Assigns the field directly, so the setter's switch does not run here. Initialize is
            // then called explicitly to build the columns.
            _model = IndicatorModel.Full2;
            Initialize();

            #endregion


            #region Events Handlers

            // When the list is empty, null is passed instead of the first description's
            // ReplacedCharacters.
            dgvDescriptions.CellParsing += (sender, e) => {
                Parser.Parse(
                    sender as DataGridView, e,
                    _maxLength,
                    _descriptions.Count > 0 ? _descriptions[0].ReplacedCharacters : null);
            };

            dgvDescriptions.CellValidated += dgvDescriptions_CellValidated;

            // Handling DataError, even with an empty body, stops the grid from showing its default
            // error dialog for values that fail to convert.
            dgvDescriptions.DataError += (sender, e) => {
            };

            dgvDescriptions.MouseClick += dgvDescriptions_MouseClick;

            // Keeps the remove button in step with the selection, including after the
            // ClearSelection calls in the constructor, OnLoad and OnLeave.
            dgvDescriptions.SelectionChanged += (sender, e) => {
                btnRemoveDescriptions.Enabled = dgvDescriptions.SelectedCells.Count > 0;
            };

            btnAddDescription.Click += (sender, e) => { AddDescription(); };
            miAddDescription.Click += (sender, e) => { AddDescription(); };

            btnRemoveDescriptions.Click += (sender, e) => { RemoveSelectedDescriptions(); };
            miRemoveDescriptions.Click += (sender, e) => { RemoveSelectedDescriptions(); };

            dgvDescriptions.ClearSelection();

            #endregion
        }

        #endregion


        #region Properties

        [DefaultValue(IndicatorModel.Full2)]
        public IndicatorModel IndicatorModel {
            get { return _model; }
            set {
                if (_model == value) return;
                // Switching between two LED models returns here. _model keeps the old value and
                // the columns are not rebuilt.
                if (IsLed(_model) && IsLed(value)) return;

                _model = value;

                switch (_model) {
                    case IndicatorModel.Mimic:
                        _maxLength = 19;
                        break;
                    case IndicatorModel.Seven:
                        _maxLength = 19;
                        break;
                    case IndicatorModel.Touch:
                        _maxLength = 32;
                        break;

                    default:
                        _maxLength = 32;
                        break;
                }

                Initialize();
            }
        }

        /// <summary>
        /// Every assignment rebuilds the grid, even when the value is unchanged, because the
        /// coefficient columns depend on model and version together.
        /// </summary>
        public int IndicatorVersionNumber {
            get { return _versionNumber; }
            set {
                _versionNumber = value;
                Initialize();
            }
        }

        /// <summary>
        /// Set by the owner and compared against description addresses to decide which events to
        /// raise. Only this class can read it back.
        /// </summary>
        public byte Address { private get; set; }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IndicatorEnipDescriptionCollection Descriptions {
            get { return _descriptions; }
            set {
                _descriptions = value;
                // Assigning null keeps the existing rows on screen.
                if (_descriptions != null) UpdateView();
            }
        }

        #endregion


        #region Events

        public event EventHandler<ByteEventArgs> AddressChanged;
        public event EventHandler AddressesModified;
        public event EventHandler<EnipDescriptionEventArgs> CoefficientsChanged;

        #endregion


        #region Methods

        /// <summary>
        /// Removes all rows and columns, then recreates the five columns in a fixed order. The
        /// handlers and UpdateView address cells by these indexes: 0 number, 1 address, 2 current
        /// coefficient, 3 voltage coefficient, 4 text or bay number. The coefficient columns are
        /// hidden when the model and version do not support them.
        /// </summary>
        void Initialize() {
            bool isCoeffVisible = IndicatorVersion.SupportsEnipCoefficients(_model, _versionNumber);

            dgvDescriptions.Rows.Clear();
            dgvDescriptions.Columns.Clear();

            var colDescription = new DataGridViewTextBoxColumn {
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill
            };
            // LED models edit a ushort bay number in the last column. Text models edit a string
            // capped at _maxLength characters.
            if (IsLed(_model)) {
                colDescription.HeaderText = Localization.ColumnHeaderBayNumber;
                colDescription.ValueType = typeof(ushort);

            } else {
                colDescription.HeaderText = Localization.ColumnHeaderDescription;
                colDescription.ValueType = typeof(string);
                colDescription.MaxInputLength = _maxLength;
            }

            dgvDescriptions.Columns.AddRange(new DataGridViewColumn[] {
                new DataGridViewTextBoxColumn() {
                    AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                    HeaderText = Localization.ColumnHeaderNumber,
                    ReadOnly = true,
                    Width = 40,
                },
                new DataGridViewTextBoxColumn() {
                    AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                    HeaderText = Localization.ColumnHeaderAddress,
                    ValueType = typeof(byte),
                    Width = 85
                },
                new DataGridViewTextBoxColumn() {
                    AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                    HeaderText = Localization.ColumnHeaderCurrentCoefficient,
                    ValueType = typeof(ushort),
                    Visible = isCoeffVisible,
                    Width = 60,
                },
                new DataGridViewTextBoxColumn() {
                    AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                    HeaderText = Localization.ColumnHeaderVoltageCoefficient,
                    ValueType = typeof(ushort),
                    Visible = isCoeffVisible,
                    Width = 60,
                },
                colDescription,
            });

            // The flag must be set before UpdateView, which throws without it.
            _initialized = true;
            if (_descriptions != null) UpdateView();
        }

        /// <summary>
        /// Returns false when there is no collection or the collection refuses more items. A new
        /// entry always starts with address 0; an LED entry also gets bay number 1.
        /// </summary>
        public bool AddDescription() {
            if (_descriptions == null) return false;

            IndicatorEnipDescription newEnipDescription = null;
            switch (_model) {
                case IndicatorModel.Mimic:
                    newEnipDescription = new MimicEnipDecription((byte)0, string.Empty);
                    break;

                case IndicatorModel.Seven:
                    newEnipDescription = new SevenEnipDescription((byte)0, string.Empty);
                    break;

                case IndicatorModel.Touch:
                    newEnipDescription = new TouchEnipDecription((byte)0, string.Empty);
                    break;

                default:
                    newEnipDescription = new LedEnipDecription((byte)0, (ushort)1);
                    break;
            }

            if (_descriptions.CanAdd) {
                _descriptions.Add(newEnipDescription);
                // Text models put null in the last cell, which the grid shows as the style's
                // NullValue "—".
                object bayNumber = IsLed(_model) ? (object)((LedEnipDecription)newEnipDescription).BayNumber : null;
                // Count is read after the Add, so it is the new row's 1-based number. For example,
                // with two entries the third row is numbered 3.
                int index = dgvDescriptions.Rows.Add(new object[] {
                    _descriptions.Count,
                    newEnipDescription.EnipAddress,
                    newEnipDescription.CurrentCoefficient,
                    newEnipDescription.VoltageCoefficient,
                    bayNumber,
                });

                // Moves focus to the new row's address cell and starts editing with its content
                // selected.
                dgvDescriptions.CurrentCell = dgvDescriptions[1, index];
                dgvDescriptions.BeginEdit(true);

                btnAddDescription.Enabled = _descriptions.CanAdd;
                miAddDescription.Enabled = btnAddDescription.Enabled;
                OnAddressesModified();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Collects each selected row once, since several selected cells can share a row.
        /// </summary>
        public void RemoveSelectedDescriptions() {
            if (_descriptions == null) return;

            bool removedAddressMatches = false;

            List<int> itemidx = new List<int>();
            foreach (DataGridViewCell cell in dgvDescriptions.SelectedCells)
                if (!itemidx.Contains(cell.RowIndex))
                    itemidx.Add(cell.RowIndex);
            // Rows are deleted from the highest index down, so earlier removals never shift the
            // indexes still to be removed. For example, with rows 1 and 3 selected, row 3 goes
            // first; removing row 1 first would turn row 3 into row 2.
            itemidx.Sort();
            itemidx.Reverse();
            foreach (int i in itemidx) {
                if (_descriptions[i].EnipAddress == Address) removedAddressMatches = true;

                dgvDescriptions.Rows.RemoveAt(i);
                _descriptions.RemoveAt(i);
            }

            // Renumbers the remaining rows 1..n after the deletions.
            for (int i = 0; i < dgvDescriptions.RowCount; i++)
                dgvDescriptions[0, i].Value = (i + 1);

            btnAddDescription.Enabled = _descriptions.CanAdd;
            miAddDescription.Enabled = btnAddDescription.Enabled;

            // If a removed entry had the panel's Address, the new address is the first remaining
            // entry's address, or 1 when the list is now empty.
            if (removedAddressMatches)
                OnAddressChanged(Address, _descriptions.Count > 0 ? _descriptions[0].EnipAddress : (byte)1);
            else
                OnAddressesModified();
        }

        /// <summary>
        /// Задаёт новый вариант блока и перестраивает столбцы таблицы описаний.
        /// </summary>
        /// <param name="version">Новый вариант блока с обновлённой информацией.</param>
        public void SetVersion(IndicatorVersion version) {
            // The setter updates _maxLength when the model changes.
            IndicatorModel = version.Model; // the text limit follows the model
            _model = version.Model;
            _versionNumber = version.Number;
            Initialize();
        }

        /// <summary>
        /// Обновляет в таблице значения <see cref="IndicatorEnipDescription.CurrentCoefficient"/> и
        /// <see cref="IndicatorEnipDescription.VoltageCoefficient"/> указанного описания.
        /// </summary>
        public void UpdateCoefficients(int index) {
            if (_descriptions == null) return;

            // Setting _updating makes the CellValidated handler ignore any validation raised while
            // these two cells are written.
            _updating = true;
            dgvDescriptions[2, index].Value = ((IndicatorEnipDescription)_descriptions[index]).CurrentCoefficient;
            dgvDescriptions[3, index].Value = ((IndicatorEnipDescription)_descriptions[index]).VoltageCoefficient;
            _updating = false;
        }

        /// <summary>
        /// Перечитывает описания из списка.
        /// </summary>
        void UpdateView() {
            // Initialize must have run first, because rows are built to match the current column
            // count.
            if (!_initialized)
                throw new InvalidOperationException();

            if (_descriptions == null) return;

            _updating = true;

            dgvDescriptions.Rows.Clear();
            for (int i = 0; i < _descriptions.Count; i++) {
                var values = new object[dgvDescriptions.ColumnCount];

                IndicatorEnipDescription enipDescription = _descriptions[i];

                // Row numbers shown to the user are 1-based, while i stays 0-based to index the
                // collection.
                values[0] = (i + 1);
                values[1] = enipDescription.EnipAddress;
                values[2] = enipDescription.CurrentCoefficient;
                values[3] = enipDescription.VoltageCoefficient;

                // The cast in each branch must match the model; a mismatched entry type fails
                // here.
                if (IsLed(_model)) {
                    values[4] = (enipDescription as LedEnipDecription).BayNumber;
                } else if (_model == IndicatorModel.Mimic) {
                    values[4] = (enipDescription as MimicEnipDecription).Text;
                } else if (_model == IndicatorModel.Seven) {
                    values[4] = (enipDescription as SevenEnipDescription)?.Text;
                } else if (_model == IndicatorModel.Touch) {
                    values[4] = (enipDescription as TouchEnipDecription).Text;
                }

                dgvDescriptions.Rows.Add(values);
            }

            btnAddDescription.Enabled = _descriptions.CanAdd;
            miAddDescription.Enabled = btnAddDescription.Enabled;

            _updating = false;
        }

        /// <summary>
        /// Only Mimic, Touch and Seven are text models. Every other value, including the default
        /// Full2, counts as LED.
        /// </summary>
        bool IsLed(IndicatorModel m) {
            switch (m) {
                case IndicatorModel.Mimic:
                case IndicatorModel.Touch:
                case IndicatorModel.Seven:
                    return false;
                default:
                    return true;
            }
        }

        #endregion


        #region Event handlers

        void dgvDescriptions_CellValidated(object sender, DataGridViewCellEventArgs e) {
            // Skips events raised while the panel fills or refreshes the grid itself.
            if (_updating) return;
            IndicatorEnipDescription desc = _descriptions[e.RowIndex];
            byte oldAddress = desc.EnipAddress;
            object value = dgvDescriptions[e.ColumnIndex, e.RowIndex].Value;

            switch (e.ColumnIndex) {
                case 1: // EnipAddress
                    byte newAddress = (byte)value;
                    bool duplicate = false;
                    // The body is empty: the iterator sets duplicate for entry i, then advances i.
                    // Address 0 skips the check entirely. For example, with addresses [5, 7] and
                    // row 1 changed to 5, i = 0 gives duplicate = true and the loop stops.
                    for (int i = 0; (newAddress != 0) & !duplicate & (i < _descriptions.Count); duplicate = _descriptions[i].EnipAddress == newAddress && e.RowIndex != i, i++) {
                    }

                    if (duplicate) {
                        Notifier.Show(Localization.MessageDuplicates);
                        // A duplicate restores the stored address in the cell and leaves the
                        // collection unchanged.
                        dgvDescriptions[e.ColumnIndex, e.RowIndex].Value = _descriptions[e.RowIndex].EnipAddress;
                    } else {
                        desc.EnipAddress = newAddress;
                        // oldAddress was read before the assignment, so OnAddressChanged can tell
                        // whether the panel's own address was the one edited.
                        OnAddressChanged(oldAddress, newAddress);
                    }
                    break;


                case 2: // CurrentCoefficient
                    desc.CurrentCoefficient = (ushort)value;
                    // The old address decides whether the edited row belongs to the panel's
                    // Address.
                    OnCoefficientsChanged(oldAddress, desc);
                    break;

                case 3: // VoltageCoefficient
                    desc.VoltageCoefficient = (ushort)value;
                    OnCoefficientsChanged(oldAddress, desc);
                    break;

                case 4: // BayNumber or Text
                    if (IsLed(_model)) {
                        var descLed = desc as LedEnipDecription;
                        descLed.BayNumber = (ushort)value;
                        // The bay number is written back from the description, so the cell shows
                        // the value as stored by the setter. The return skips the text branches.
                        dgvDescriptions[e.ColumnIndex, e.RowIndex].Value = descLed.BayNumber;
                        return;
                    }

                    if (_model == IndicatorModel.Mimic)
                        (desc as MimicEnipDecription).Text = (string)value;
                    else if (_model == IndicatorModel.Seven)
                        (desc as SevenEnipDescription).Text = (string)value;
                    else if (_model == IndicatorModel.Touch)
                        (desc as TouchEnipDecription).Text = (string)value;
                    break;
            }
        }

        /// <summary>
        /// A right click on an unselected cell selects that cell's whole row. A click on a cell
        /// that is already selected keeps the existing multi-row selection, so the menu's remove
        /// acts on it.
        /// </summary>
        void dgvDescriptions_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                DataGridView.HitTestInfo hitTest = dgvDescriptions.HitTest(e.Location.X, e.Location.Y);
                if (hitTest.Type == DataGridViewHitTestType.Cell) {
                    miRemoveDescriptions.Enabled = true;
                    if (!dgvDescriptions[hitTest.ColumnIndex, hitTest.RowIndex].Selected) {
                        dgvDescriptions.CurrentCell = dgvDescriptions[hitTest.ColumnIndex, hitTest.RowIndex];
                        dgvDescriptions.CurrentRow.Selected = true;
                    }
                } else {
                    miRemoveDescriptions.Enabled = false;
                }

                // MousePosition is in screen coordinates, which is what
                // ContextMenuStrip.Show(Point) expects.
                cmiDescriptions.Show(MousePosition);
            }
        }

        protected override void OnLoad(EventArgs e) {
            dgvDescriptions.ClearSelection();
            base.OnLoad(e);
        }

        protected override void OnLeave(EventArgs e) {
            dgvDescriptions.ClearSelection();
            base.OnLeave(e);
        }

        protected virtual void OnAddressChanged(byte address, byte newAddress) {
            // AddressChanged is raised when the edited or removed entry had the panel's Address,
            // or when an entry with address 0 is the only one in the list. Every other case raises
            // AddressesModified instead.
            if (address == Address || (address == 0 && _descriptions.Count == 1)) AddressChanged?.Invoke(this, new ByteEventArgs(newAddress)); else OnAddressesModified();
        }

        protected virtual void OnAddressesModified() {
            AddressesModified?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnCoefficientsChanged(byte address, IndicatorEnipDescription value) {
            // Coefficient changes on entries whose address differs from Address raise no event.
            if (address == Address) CoefficientsChanged?.Invoke(this, new EnipDescriptionEventArgs(value));
        }

        #endregion
    }

    /// <summary>
    /// Carries the description whose coefficients changed.
    /// </summary>
    public class EnipDescriptionEventArgs : EventArgs {

        public IndicatorEnipDescription Value { get; private set; }

        public EnipDescriptionEventArgs(IndicatorEnipDescription value) {
            Value = value;
        }

    }
}
