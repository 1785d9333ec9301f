/*
 * Wraps a Screen model together with the rows that may appear on it. The constructor links each
 * row to this screen and marks it selected when its position is already in RowIndices.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace IED.MimicDiagram
{
    public class ScreenViewModel : ViewModelBase
    {
        public static readonly int MaxRowCount = 7;

        public ScreenViewModel(Screen model, IList<ScreenRowViewModel> rows)
        {
            Model = model;
            Rows = new BindingList<ScreenRowViewModel>(rows);
            for (int i = 0; i < Rows.Count; i++)
            {
                // Screen must be set before Selected, because the Selected setter looks the row up
                // in Screen.Rows.
                Rows[i].Screen = this;
                Rows[i].Selected = Model.RowIndices.Contains(i);
            }
        }

        [Browsable(false)]
        public Screen Model { get; private set; }

        public BindingList<ScreenRowViewModel> Rows { get; private set; }

        public string Header
        {
            get { return Model.Header; }
            set
            {
                if (Header != value)
                {
                    Model.Header = value;
                    OnPropertyChanged("Header");
                }
            }
        }

        /// <summary>
        /// Compares the number of selected rows with MaxRowCount, so six selected rows give true
        /// and seven give false.
        /// </summary>
        public bool CanAddRows()
        {
            return Model.RowIndices.Count < MaxRowCount;
        }
    }
}
