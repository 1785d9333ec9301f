/*
 * Two word orders, each carrying a display label through its Description attribute.
 */
using System.ComponentModel;

namespace Es.Devices.Common
{
    public enum WordOrder
    {
        [Description("2-1-4-3")]
        LowFirst,
        [Description("4-3-2-1")]
        HighFirst,
    }
}
