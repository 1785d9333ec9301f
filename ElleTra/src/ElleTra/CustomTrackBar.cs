/*
 * A user control that pairs a TrackBar with a Label to its right, where the label shows the slider
 * position multiplied by a factor. Most properties pass straight through to the inner TrackBar,
 * while Multiplier scales only the displayed number and ScaledValue. When Maximum or Multiplier
 * changes, ResetLabelWidth measures the widest number, sizes the label to fit it and gives the
 * slider the remaining width. Changes on the inner slider go through OnValueChanged, which raises
 * the public ValueChanged event and then refreshes the label. A nested designer exposes the
 * label's text baseline as a snap line in the forms designer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace ElleTra
{
    /// <summary>
    /// Расширенный TrackBar
    /// </summary>
    [Designer(typeof(CustomTrackBar.CustomTrackBarDesigner))]
    public class CustomTrackBar : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first because it creates trackBar and lValue. The
        /// ValueChanged handler is attached after the initial values are set, so those assignments
        /// raise no event.
        /// </summary>
        public CustomTrackBar()
        {
            InitializeComponent();
            multiplier = 1;
            trackBar.LargeChange = 5;
            trackBar.Maximum = 100;
            trackBar.Minimum = 0;
            trackBar.SmallChange = 1;
            trackBar.Value = 100;
            trackBar.ValueChanged += (sender, e) =>
            {
                OnValueChanged();
            };
            // With the defaults (multiplier 1, Maximum 100), the label is sized for the text
            // "100".
            ResetLabelWidth();
        }


        #region Attributes

        /// <summary>
        /// Множитель значения
        /// </summary>
        private int multiplier;

        private IContainer components;
        private TrackBar trackBar;
        private Label lValue;

        #endregion


        #region Properties

        /// <summary>
        /// Величина сдвига курсора скроллинга клавишами PgUp, PgDown, Home и End
        /// </summary>
        [DefaultValue(5)]
        public int LargeChange {
            get { return trackBar.LargeChange; }
            set { trackBar.LargeChange = value; }
        }

        /// <summary>
        /// Максимальное значение, которое вернет этот контрол
        /// </summary>
        [DefaultValue(100)]
        public int Maximum {
            get { return trackBar.Maximum; }
            set
            {
                // Checked before assigning, because the TrackBar clamps a value that lies above
                // the new maximum. For example, with Value 80 and Maximum set to 50, the value
                // becomes 50 and OnValueChanged reports it.
                bool callValueChanged = trackBar.Value > value;
                trackBar.Maximum = value;
                ResetLabelWidth();
                if (callValueChanged)
                    OnValueChanged();
            }
        }

        /// <summary>
        /// Минимальное значение, которое вернет этот контрол
        /// </summary>
        [DefaultValue(0)]
        public int Minimum {
            get { return trackBar.Minimum; }
            set
            {
                // Same rule as Maximum, on the other side: with Value 10 and Minimum set to 20,
                // the value is clamped to 20 and the change is reported.
                bool callValueChanged = trackBar.Value < value;
                trackBar.Minimum = value;
                ResetLabelWidth();
                if (callValueChanged)
                    OnValueChanged();
            }
        }
        
        /// <summary>
        /// Множитель значения контрола
        /// </summary>
        [DefaultValue(1)]
        public int Multiplier
        {
            get { return multiplier; }
            set
            {
                // Only a real change does anything. The width is recomputed before the text
                // because the widest number grows with the factor. No ValueChanged event is raised
                // here, although ScaledValue changes.
                if (multiplier != value)
                {
                    multiplier = value;
                    ResetLabelWidth();
                    UpdateLabel();
                }
            }
        }

        /// <summary>
        /// Величина сдвига курсора скроллинга клавишами &uarr; и &darr;
        /// </summary>
        [DefaultValue(1)]
        public int SmallChange {
            get { return trackBar.SmallChange; }
            set { trackBar.SmallChange = value; }
        }

        #endregion


        #region Events
        
        /// <summary>
        /// Событие, возникающее при изменении значения
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion


        /// <summary>
        /// Значение выбранное при скроллинге контрола
        /// </summary>
        [DefaultValue(100)]
        public int Value
        {
            get { return trackBar.Value; }
            // UpdateLabel is called here as well because the TrackBar raises ValueChanged only
            // when the value actually differs.
            set { trackBar.Value = value; UpdateLabel(); }
        }
        
        /// <summary>
        /// Значение, выбранное при скроллинге контрола (с учетом множителя)
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ScaledValue
        {
            get { return trackBar.Value * multiplier; }
            // Integer division truncates. With multiplier 10, setting 57 stores 5, so the getter
            // returns 50. A multiplier of 0 throws DivideByZeroException here.
            set { trackBar.Value = value / multiplier; UpdateLabel(); }
        }
        
        /// <summary>
        /// Вызывается при изменении FontChange
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Copies the control's font to the label so the number uses the same font as the
            // control.
            lValue.Font = Font;
        }

        /// <summary>
        /// Пересчитывает длину поля с цифрами (вычисляется исходя из требуемой длины для записи MaxValue)
        /// </summary>
        private void ResetLabelWidth()
        {
            // Only the product multiplier × Maximum is measured. For example, with multiplier 10
            // and Maximum 100, the text is "1000".
            string _maxValue = (multiplier * trackBar.Maximum).ToString();
            
            Graphics g = CreateGraphics();
            // A 7-pixel margin is added to the measured text width. The Graphics object is
            // released right after the single measurement.
            int _width = (int)g.MeasureString(_maxValue, lValue.Font).Width + 7;
            g.Dispose();

            SuspendLayout();
            lValue.Width = _width;
            // Pins the label to the right edge and ends the slider where the label starts. For
            // example, with a width of 145 and a label width of 27, the label sits at X 118 and
            // the slider is 118 wide.
            lValue.Location = new Point(Width - lValue.Width, lValue.Location.Y);
            trackBar.Width = lValue.Location.X;
            ResumeLayout(true);
        }
        
        /// <summary>
        /// Вызывается при изменении значения
        /// </summary>
        private void OnValueChanged()
        {
            // Subscribers are notified first, and the label text is refreshed afterwards.
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
            UpdateLabel();
        }

        /// <summary>
        /// Обновляет текст (цифру), показывающий, что выбрано
        /// </summary>
        private void UpdateLabel()
        {
            lValue.Text = (multiplier * trackBar.Value).ToString();
        }

        /// <summary>
        /// При закрытии передает задачу компоненту очистки
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            	components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label is anchored right and the slider left and right, so on resize the slider
        /// stretches while the label stays at the edge. Setting AutoSize to false lets the slider
        /// keep its 25-pixel height.
        /// </summary>
        private void InitializeComponent()
        {
            this.lValue = new System.Windows.Forms.Label();
            this.trackBar = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).BeginInit();
            this.SuspendLayout();
            // 
            // lValue
            // 
            this.lValue.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lValue.Location = new System.Drawing.Point(125, -1);
            this.lValue.Name = "lValue";
            this.lValue.Size = new System.Drawing.Size(20, 24);
            this.lValue.TabIndex = 6;
            this.lValue.Text = "0";
            this.lValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // trackBar
            // 
            this.trackBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBar.AutoSize = false;
            this.trackBar.Location = new System.Drawing.Point(0, 1);
            this.trackBar.Name = "esTrackBar";
            this.trackBar.Size = new System.Drawing.Size(127, 25);
            this.trackBar.TabIndex = 7;
            this.trackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // CustomTrackBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.lValue);
            this.Name = "CustomTrackBar";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(145, 26);
            ((System.ComponentModel.ISupportInitialize)(this.trackBar)).EndInit();
            this.ResumeLayout(false);

        }

        #region Модерирование поведения в конструкторе

        /// <summary>
        /// A designer for the forms designer that adds the inner label's text baseline to the snap
        /// lines of this control.
        /// </summary>
        public class CustomTrackBarDesigner : ControlDesigner
        {
            public override IList SnapLines 
            {
                get
                {
                    // Starts from the control's own snap lines. If any of the steps below cannot
                    // be completed, only these are returned.
                    IList snapLines = base.SnapLines;
                    CustomTrackBar ctb = Control as CustomTrackBar;
                    if (ctb == null) 
                        return snapLines;
                    // A temporary designer is created for the label, initialized, and disposed by
                    // the using block once its lines have been read.
                    IDesigner dsgnr = TypeDescriptor.CreateDesigner(ctb.lValue, typeof(IDesigner));
                    if (dsgnr == null) 
                        return snapLines;
                    dsgnr.Initialize(ctb.lValue);
                    using (dsgnr)
                    {
                        ControlDesigner cdsgnr = dsgnr as ControlDesigner;
                        if (cdsgnr == null) 
                            return snapLines;
                        foreach (SnapLine sl in cdsgnr.SnapLines)
                        {
                            // Only the first baseline is used. It is shifted by the label's Top so
                            // that it is in the host control's coordinates; for example, an offset
                            // of 17 with Top -1 gives 16.
                            if (sl.SnapLineType == SnapLineType.Baseline)
                            {
                                snapLines.Add(new SnapLine(SnapLineType.Baseline, sl.Offset+ctb.lValue.Top,
                                    sl.Filter, sl.Priority));
                                break;
                            }
                        }
                    }
                    return snapLines;
                }
            }
        }

        #endregion
    }
}
