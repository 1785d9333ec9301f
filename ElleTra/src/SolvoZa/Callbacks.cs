/*
 * Internal delegate types for callbacks receiving one bool, int or string.
 */
namespace SolvoZa
{
    internal delegate void BoolCallback(bool value);

    internal delegate void Int32Callback(int value);

    internal delegate void StringCallback(string value);
}
