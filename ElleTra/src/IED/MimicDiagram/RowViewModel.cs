/*
 * Presents one Row to the UI. The first cell holds the row's title, and the second and third cells
 * hold the names and discrete sets of its two states. Text setters write straight into the cells
 * and raise PropertyChanged, which ScreenRowViewModel listens to for Title.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace IED.MimicDiagram
{
    public class RowViewModel : ViewModelBase
    {
        [Browsable(false)]
        public Row Model { get; set; }

        public string Title
        {
            get { return Model.Cells[0].Text; }
            set
            {
                // Raises the change event only when the text actually differs, so assigning the
                // same title again stays silent.
                if (Title != value)
                {
                    Model.Cells[0].Text = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        public string State1Name
        {
            get { return Model.Cells[1].Text; }
            set
            {
                if (State1Name != value)
                {
                    Model.Cells[1].Text = value;
                    OnPropertyChanged("State1Name");
                }
            }
        }

        public string State2Name
        {
            get { return Model.Cells[2].Text; }
            set
            {
                if (State2Name != value)
                {
                    Model.Cells[2].Text = value;
                    OnPropertyChanged("State2Name");
                }
            }
        }

        /// <summary>
        /// Hands out the cell's set itself, so adding or removing discretes through it raises no
        /// PropertyChanged.
        /// </summary>
        public HashSet<Discrete> State1Discretes
        {
            get { return Model.Cells[1].Discretes; }
        }

        public HashSet<Discrete> State2Discretes
        {
            get { return Model.Cells[2].Discretes; }
        }
    }
}
