/*
 * Data size units from bytes to terabytes, smallest first, with values 0 to 4.
 */
using Utilities.Exceptions;

namespace Utilities.UnitConversion
{
    public enum UnitType
    {
        B,
        KB,
        MB,
        GB,
        TB
    }
}
