/*
 * Static helpers that put a value into a WinForms control only when the control can hold it, and
 * otherwise fall back to a default or to the control's first item or lowest value. Each overload
 * without a default forwards to the one with a default. The fallback path calls the short overload
 * again, so a default that is also out of range still ends at index 0 or at Minimum.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SolvoZa;

namespace ElleTra
{
    public class ControlManager
    {
        public static void SetSelectedItem(ComboBox comboBox, object item)
        {
            SetSelectedItem(comboBox, item, null);
        }

        /// <summary>
        /// The order of fallback is the item itself if it is listed, then defaultItem, then index
        /// 0. The defaultItem is checked by the same rule through the two-argument overload, which
        /// passes null as its default. An empty list leaves the selection untouched.
        /// </summary>
        public static void SetSelectedItem(ComboBox comboBox, object item, object defaultItem)
        {
            if (item != null && comboBox.Items.Contains(item))
            {
                comboBox.SelectedItem = item;
            }
            else if (defaultItem != null)
            {
                SetSelectedItem(comboBox, defaultItem);
            }
            else
            {
                if (comboBox.Items.Count > 0) comboBox.SelectedIndex = 0;
            }
        }

        public static void SetSelectedIndex(ComboBox comboBox, int index)
        {
            if (comboBox.Items.Count > index)
            {
                comboBox.SelectedIndex = index;
            }
            else
            {
                if (comboBox.Items.Count > 0) comboBox.SelectedIndex = 0;
            }
        }

        public static void SetValue(NumericUpDown numericUpDown, decimal value)
        {
            SetValue(numericUpDown, value, numericUpDown.Minimum);
        }

        public static void SetValue(NumericUpDown numericUpDown, decimal value, decimal defaultValue)
        {
            if (numericUpDown.Minimum <= value && value <= numericUpDown.Maximum)
            {
                numericUpDown.Value = value;
            }
            else
            {
                SetValue(numericUpDown, defaultValue);
            }
        }

        /// <summary>
        /// The cast to int drops any fraction before EsMath.RoundOff sees the value. Whatever it
        /// returns is clamped into Minimum..Maximum before it is assigned.
        /// </summary>
        public static void RoundOffValue(NumericUpDown numericUpDown, int interval)
        {
            int roundOffedValue = EsMath.RoundOff((int)numericUpDown.Value, interval);

            if (roundOffedValue < numericUpDown.Minimum)
            {
                numericUpDown.Value = numericUpDown.Minimum;
            }
            else if (roundOffedValue > numericUpDown.Maximum)
            {
                numericUpDown.Value = numericUpDown.Maximum;
            }
            else
            {
                numericUpDown.Value = roundOffedValue;
            }
        }

        public static void SetValue(CustomTrackBar trackBar, int scaledValue)
        {
            SetValue(trackBar, scaledValue, trackBar.Minimum);
        }

        public static void SetValue(CustomTrackBar trackBar, int scaledValue, int defaultValue)
        {
            // This is integer division, truncating toward zero: with Multiplier 10, a scaledValue
            // of 57 gives 5. The default is given unscaled, so it is multiplied before the retry
            // and then survives this division again.
            int nonScaledValue = scaledValue / trackBar.Multiplier;

            if (trackBar.Minimum <= nonScaledValue && nonScaledValue <= trackBar.Maximum)
            {
                trackBar.Value = nonScaledValue;
            }
            else
            {
                SetValue(trackBar, defaultValue * trackBar.Multiplier);
            }
        }
    }
}
