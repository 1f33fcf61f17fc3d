/*
 * Supplies the angle unit data a UnitConverter needs: radians as the internal unit, the unit label
 * string, and per-unit factors, where degrees give 180/π and any other value falls back to 1.
 */
using System;

namespace Apex
{
  class AngleConverter : UnitConverter
  {
    private static string unitStrings = "°¦rad";

    public AngleConverter()
    {
      unitType = UNIT.Angle;
    }

    protected override int GetInternalUnit()
    {
      return (int)(ANGLE.Radians);
    }

    protected override string GetUnitStrings()
    {
      return unitStrings;
    }

    protected override double GetUnitFactor(int unit)
    {
      switch ((ANGLE)unit)
      {
        case ANGLE.Degrees:
          return 180 / Math.PI;

        default:
        case ANGLE.Radians:
          return 1;
      }
    }

    private enum ANGLE : int
    {
      Degrees = 0,
      Radians = 1,
    }
  }
}
