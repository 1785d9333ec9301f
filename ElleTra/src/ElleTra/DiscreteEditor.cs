/*
 * Shows one three-state box for each discrete number from 1 to 32 and copies the user's choices
 * into the assigned HashSet<Discrete>, editing that set in place. Box updates made from code are
 * guarded by _updating, so they do not change the set. A user click first goes through
 * OnStateChanging, which can refuse to add a number past MaximumStateCount. It then goes through
 * OnStateChanged, which replaces the entry for that number and raises DiscreteStateChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using IED.MimicDiagram;

namespace ElleTra
{
    /// <summary>
    /// Редактор набора дискретов состояния: поле DiscreteBox на каждый номер дискрета
    /// (щелчок - активный, ещё щелчок - неактивный, ещё - не задан)
    /// </summary>
    public class DiscreteEditor : UserControl
    {
        public const int DiscreteCount = 32;

        readonly DiscreteBox[] _boxes;
        HashSet<Discrete> _discretes;
        /// <summary>
        /// True while UpdateBoxes is setting the boxes, so the box events this causes leave the set
        /// unchanged.
        /// </summary>
        bool _updating;

        public DiscreteEditor()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            _boxes = Enumerable.Range(1, DiscreteCount).Select(n => new DiscreteBox
            {
                Number = n,
                Size = new System.Drawing.Size(26, 20),
                Margin = new Padding(1)
            }).ToArray();
            foreach (var box in _boxes)
            {
                box.StateChanging += OnStateChanging;
                box.StateChanged += OnStateChanged;
            }
            panel.Controls.AddRange(_boxes);
            Controls.Add(panel);
            MaximumStateCount = State.MaxDiscreteCount;
            UpdateBoxes();
        }

        public event EventHandler DiscreteStateChanged;

        [DefaultValue(8)]
        public int MaximumStateCount { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public HashSet<Discrete> Discretes
        {
            get { return _discretes; }
            set
            {
                // The set is kept by reference, so edits made through this control change the
                // caller's set.
                _discretes = value;
                UpdateBoxes();
            }
        }

        void UpdateBoxes()
        {
            _updating = true;
            foreach (var box in _boxes)
            {
                var discrete = _discretes?.FirstOrDefault(d => d.Number == box.Number);
                // A number missing from the set shows as not set; a number in the set shows
                // checked when its state is true. With no set assigned, every box is disabled.
                box.CheckState = discrete == null ? CheckState.Indeterminate : discrete.State ? CheckState.Checked : CheckState.Unchecked;
                box.Enabled = _discretes != null;
            }
            _updating = false;
        }

        void OnStateChanging(object sender, DiscreteBoxCancelEventArgs e)
        {
            if (_updating || _discretes == null)
                return;
            // Only adding a new number counts against the limit. For example, with a limit of 8
            // and 8 discretes already set, a ninth number is refused, while switching or clearing
            // one of the eight is allowed.
            bool adding = e.CheckState != CheckState.Indeterminate && !_discretes.Any(d => d.Number == e.Number);
            e.Cancel = adding && _discretes.Count >= MaximumStateCount;
        }

        void OnStateChanged(object sender, DiscreteBoxEventArgs e)
        {
            if (_updating || _discretes == null)
                return;
            // Removing by number before adding keeps at most one entry per number, whatever
            // Discrete's equality compares.
            _discretes.RemoveWhere(d => d.Number == e.Number);
            if (e.CheckState != CheckState.Indeterminate)
                _discretes.Add(new Discrete(e.Number, e.CheckState == CheckState.Checked));
            DiscreteStateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
