/*
 * Lists force units: newton, kilonewton, pound, with no members overridden.
 */
namespace Apex
{
  class ForceConverter : UnitConverter
  {
    private enum FORCE : int
    {
      Newton = 0,
      KiloNewton = 1,
      Pound = 2,
    }
  }
}
