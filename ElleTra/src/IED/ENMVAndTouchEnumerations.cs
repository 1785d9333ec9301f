/*
 * Declares four logic-free enumerations: unit scale order, unit type, touch indicator voltage kind
 * and setting trigger direction.
 */
namespace IED
{
    public enum ENMVUnitsOrder
    {
        auto,
        normal,
        kilo,
        mega
    }

    public enum ENMVUnitsType
    {
        /// <summary>
        /// NONE is zero, so an unset field of this type reads NONE.
        /// </summary>
        NONE,
        V,
        I,
        P, 
        Q,        
        S, 
        F
    }

    public enum TouchIndicatorVoltage
    {/// <summary>ФАЗНОЕ</summary>
        Phase = 0,
	    /// <summary>ЛИНЕЙНОЕ</summary>
	    Line = 1
    }

    public enum TouchSettingTrigger
    {
        Lower,
        Raise
    }
}
