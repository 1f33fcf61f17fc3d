/*
 * Lists area units, square millimetres to square feet; nothing overridden.
 */
namespace Apex
{
  class AreaConverter : UnitConverter
  {
    private enum AREA : int
    {
      MM2 = 0,
      CM2 = 1,
      M2 = 2,
      Feet2 = 3,
    }
  }
}
