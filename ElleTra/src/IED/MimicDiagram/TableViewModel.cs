using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ElleTra.Properties;

namespace IED.MimicDiagram
{
    /// <summary>
    /// Таблица мнемосхемы для редактора MimicTableEditor: строки (по дискрету на строку)
    /// и экраны, на каждом из которых выбрано не более ScreenViewModel.MaxRowCount строк
    /// </summary>
    public class TableViewModel : ViewModelBase
    {
        public static readonly int MaxRowCount = 32;
        public static readonly int MaxScreenCount = 8;

        RowViewModel _selectedRow;
        ScreenViewModel _selectedScreen;

        /// <summary>
        /// CreateScreen builds one row view per entry of Rows, so Rows must be filled before
        /// Screens.
        /// </summary>
        public TableViewModel(Table model)
        {
            Model = model;
            Rows = new BindingList<RowViewModel>(model.Rows.Select(r => new RowViewModel { Model = r }).ToList());
            Screens = new BindingList<ScreenViewModel>(model.Screens.Select(CreateScreen).ToList());
            RowTitleAlignVariants = AlignVariants();
            RowStateAlignVariants = AlignVariants();
        }

        [Browsable(false)]
        public Table Model { get; private set; }

        public BindingList<RowViewModel> Rows { get; private set; }

        public BindingList<ScreenViewModel> Screens { get; private set; }

        public List<KeyValuePair<Align, string>> RowTitleAlignVariants { get; private set; }

        public List<KeyValuePair<Align, string>> RowStateAlignVariants { get; private set; }

        public RowViewModel SelectedRow
        {
            get { return _selectedRow; }
            set
            {
                _selectedRow = value;
                // Whether removal is possible depends on the selection, so that flag is
                // re-announced.
                OnPropertyChanged("CanRemoveRow");
            }
        }

        public ScreenViewModel SelectedScreen
        {
            get { return _selectedScreen; }
            set
            {
                _selectedScreen = value;
                OnPropertyChanged("CanRemoveScreen");
            }
        }

        public Align RowTitleAlign
        {
            // With no rows this yields default(Align), unlike RowStateAlign, which falls back to
            // Center.
            get { return Model.Rows.Select(r => r.Cells[0].TextAlign).FirstOrDefault(); }
            set
            {
                foreach (Row row in Model.Rows)
                    row.Cells[0].TextAlign = value;
                OnPropertyChanged("RowTitleAlign");
            }
        }

        public Align RowStateAlign
        {
            // Reads only cell 1; the setter keeps cells 1 and 2 equal.
            get { return Model.Rows.Select(r => r.Cells[1].TextAlign).DefaultIfEmpty(Align.Center).First(); }
            set
            {
                foreach (Row row in Model.Rows)
                    row.Cells[1].TextAlign = row.Cells[2].TextAlign = value;
                OnPropertyChanged("RowStateAlign");
            }
        }

        public bool CanAddRows => Rows.Count < MaxRowCount;

        public bool CanRemoveRow => SelectedRow != null && Rows.Contains(SelectedRow);

        public bool CanClearRows => Rows.Count > 0;

        public bool CanAddScreens => Screens.Count < MaxScreenCount;

        public bool CanRemoveScreen => SelectedScreen != null && Screens.Contains(SelectedScreen);

        public bool CanClearScreens => Screens.Count > 0;

        public void AddRow()
        {
            if (!CanAddRows)
                return;
            // Numbering follows the current count, e.g. with three rows the new one is numbered 4.
            // New rows take the current shared alignments.
            int number = Rows.Count + 1;
            Row row = Initializer.CreateRow(Localization.Row + " " + number, Localization.Off, Localization.On, number);
            row.Cells[0].TextAlign = RowTitleAlign;
            row.Cells[1].TextAlign = row.Cells[2].TextAlign = RowStateAlign;
            Model.Rows.Add(row);
            var rowViewModel = new RowViewModel { Model = row };
            Rows.Add(rowViewModel);
            // Every screen keeps one row view per table row at the same index. Removal by index
            // relies on this parallel order.
            foreach (ScreenViewModel screen in Screens)
                screen.Rows.Add(new ScreenRowViewModel(rowViewModel) { Screen = screen });
            OnCountsChanged();
        }

        public void RemoveSelectedRow()
        {
            if (!CanRemoveRow)
                return;
            // The index is taken before anything is removed. Screens are updated first, while it
            // still points at the same row in every list.
            int index = Rows.IndexOf(SelectedRow);
            foreach (ScreenViewModel screen in Screens)
            {
                screen.Rows.RemoveAt(index);
                // Drops the removed index and shifts later ones down, e.g. [0, 2, 3] without 2
                // becomes [0, 2].
                screen.Model.RowIndices = screen.Model.RowIndices.Where(i => i != index).Select(i => i > index ? i - 1 : i).ToList();
            }
            Model.Rows.RemoveAt(index);
            Rows.RemoveAt(index);
            // Selection moves to the row that slid into the same place, else to the last row, else
            // to null.
            SelectedRow = Rows.ElementAtOrDefault(index) ?? Rows.LastOrDefault();
            OnCountsChanged();
        }

        public void ClearRows()
        {
            foreach (ScreenViewModel screen in Screens)
            {
                screen.Rows.Clear();
                // Clearing the indices too leaves screens with no references to rows that no
                // longer exist.
                screen.Model.RowIndices.Clear();
            }
            Model.Rows.Clear();
            Rows.Clear();
            SelectedRow = null;
            OnCountsChanged();
        }

        public void AddScreen()
        {
            if (!CanAddScreens)
                return;
            Screen screen = Initializer.CreateScreen(Localization.Screen + " " + (Screens.Count + 1));
            Model.Screens.Add(screen);
            Screens.Add(CreateScreen(screen));
            OnCountsChanged();
        }

        public void RemoveSelectedScreen()
        {
            if (!CanRemoveScreen)
                return;
            int index = Screens.IndexOf(SelectedScreen);
            // Screens hold no indices into each other, so nothing needs renumbering here.
            Model.Screens.RemoveAt(index);
            Screens.RemoveAt(index);
            SelectedScreen = Screens.ElementAtOrDefault(index) ?? Screens.LastOrDefault();
            OnCountsChanged();
        }

        public void ClearScreens()
        {
            Model.Screens.Clear();
            Screens.Clear();
            SelectedScreen = null;
            OnCountsChanged();
        }

        ScreenViewModel CreateScreen(Screen screen)
        {
            return new ScreenViewModel(screen, Rows.Select(r => new ScreenRowViewModel(r)).ToList());
        }

        void OnCountsChanged()
        {
            // Any add or remove can change all six flags, so all are raised together.
            foreach (string name in new[] { "CanAddRows", "CanRemoveRow", "CanClearRows", "CanAddScreens", "CanRemoveScreen", "CanClearScreens" })
                OnPropertyChanged(name);
        }

        static List<KeyValuePair<Align, string>> AlignVariants()
        {
            return new List<KeyValuePair<Align, string>>
            {
                new KeyValuePair<Align, string>(Align.Left, Localization.AlignLeft),
                new KeyValuePair<Align, string>(Align.Center, Localization.AlignCenter),
                new KeyValuePair<Align, string>(Align.Right, Localization.AlignRight)
            };
        }
    }
}
