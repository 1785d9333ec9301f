/*
 * Shows one row on a screen and tracks whether it is chosen for that screen. Selected keeps the
 * row's position in Screen.Rows in step with the screen model's sorted RowIndices list, so Screen
 * must be assigned before Selected is changed.
 */
using System.ComponentModel;

namespace IED.MimicDiagram
{
    public class ScreenRowViewModel : ViewModelBase
    {
        public ScreenRowViewModel(RowViewModel row)
        {
            _row = row;
            _row.PropertyChanged += OnRowPropertyChanged;
        }

        /// <summary>
        /// Only Title is forwarded, since it is the only row property this class exposes.
        /// </summary>
        private void OnRowPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Title")
                OnPropertyChanged("Title");
        }

        [Browsable(false)]
        public ScreenViewModel Screen { get; set; }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (Selected != value)
                {
                    // The position comes from Screen.Rows. Selecting the third row adds 2, which
                    // turns indices [0, 4] into [0, 2, 4] after the sort.
                    int index = Screen.Rows.IndexOf(this);
                    _selected = value;
                    OnPropertyChanged("Selected");
                    if (!_selected)
                    {
                        Screen.Model.RowIndices.Remove(index);
                    }
                    else
                    {
                        // The Contains check keeps each position in the list at most once.
                        if (!Screen.Model.RowIndices.Contains(index))
                        {
                            Screen.Model.RowIndices.Add(index);
                            Screen.Model.RowIndices.Sort();
                        }
                    }
                }
            }
        }

        public string Title { get { return _row.Title; } }

        private bool _selected;
        private RowViewModel _row;
    }
}
