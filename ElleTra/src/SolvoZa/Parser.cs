/*
 * Converts text typed into a DataGridView cell into the cell's desired type during CellParsing.
 * Strings get optional character substitution and then truncation to maxLength when it is
 * positive. Other types are converted with the invariant culture. If conversion fails, a message
 * is shown and the cell keeps its previous value. ParsingApplied is set in every case, so the grid
 * takes e.Value as final.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using ElleTra.Properties;

namespace SolvoZa
{
    /// <summary>
    /// Разбор текста, введённого в ячейку таблицы, в значение типа ячейки
    /// </summary>
    public static class Parser
    {
        public static void Parse(DataGridView view, DataGridViewCellParsingEventArgs e)
        {
            Parse(view, e, 0, null);
        }

        public static void Parse(DataGridView view, DataGridViewCellParsingEventArgs e, int maxLength, Dictionary<char, char> replacedCharacters)
        {
            string text = Convert.ToString(e.Value) ?? "";

            if (e.DesiredType == typeof(string))
            {
                if (replacedCharacters != null)
                    foreach (var pair in replacedCharacters)
                        text = text.Replace(pair.Key, pair.Value);
                e.Value = maxLength > 0 && text.Length > maxLength ? text.Substring(0, maxLength) : text;
            }
            else
            {
                try
                {
                    // Commas become the invariant decimal point, so "3,5" parses as 3.5 whatever
                    // the user's locale.
                    text = text.Trim().Replace(",", CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator);
                    e.Value = TypeDescriptor.GetConverter(e.DesiredType).ConvertFromString(null, CultureInfo.InvariantCulture, text);
                }
                catch (Exception)
                {
                    Notifier.Show(Localization.TextParserInvalidValue);
                    e.Value = view[e.ColumnIndex, e.RowIndex].Value;
                }
            }

            e.ParsingApplied = true;
        }
    }
}
