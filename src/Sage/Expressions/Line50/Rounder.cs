/*
 * Rounds a value to a multiple in a chosen direction and then adds a fixed adjustment, with
 * settings fixed when CreateRounder is called. Example: multiple 1, direction Up and adjustment
 * -0.01 turn 12.34 into 13 - 0.01 = 12.99.
 */
#pragma warning disable 1591
using System;

namespace Sage.Expressions.Line50
{
    [FunctionLibrary(FunctionLibraryOptions.None)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Rounder
    {
        eDirection _direction;
        double _multipleOf;
        double _adjustment;

        [System.Runtime.InteropServices.ComVisible(false)]
        public enum eMethod
        {
            DecimalPlaces,
            MultipleOf
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public enum eDirection
        {
            Up,
            Nearest,
            Down
        }

        public static Rounder CreateRounder(int method, int direction, double multipleOf, double adjustment)
        {
            Rounder result = new Rounder();

            result._direction = (eDirection)direction;
            result._multipleOf = multipleOf;
            result._adjustment = adjustment;

            return result;
        }

        public double Round(double dfValue)
        {
            //if multipleOf == 0 return the value without any rounding
            if (5e-323 >= _multipleOf)
                return dfValue;

            // The quotient is taken as a decimal before Ceiling and Floor. A quotient outside
            // decimal's range makes Convert.ToDecimal throw OverflowException.
            decimal a = Convert.ToDecimal(dfValue / _multipleOf);

            switch (_direction)
            {
                case eDirection.Up:
                    // Example: 12.34 with multiple 0.05 gives a quotient of 246.8, which rounds up
                    // to 247, giving 12.35 plus the adjustment.
                    return _adjustment + _multipleOf * Convert.ToDouble(Math.Ceiling(a));
                case eDirection.Nearest:
                    // Adding 0.5 before Floor rounds exact halves upward, e.g. a quotient of 2.5
                    // becomes 3.
                    return _adjustment + _multipleOf * Convert.ToDouble(Math.Floor(a + 0.5m));
                default:
                    // Covers Down and any direction value outside the enum.
                    return _adjustment + _multipleOf * Convert.ToDouble(Math.Floor(a));
            }

        }
    }
}
#pragma warning restore 1591
