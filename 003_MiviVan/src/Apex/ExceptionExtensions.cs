using System;

namespace Apex;

/// <summary>
/// Extension methods defined as in "AuxMethods.cs".
/// </summary>
public static class ExceptionExtensions
{
  /// <summary>
  /// Extension method ignoring exceptions.
  /// </summary>
  /// <param name="ex"></param>
  public static void Ignore(this Exception ex) { }
}
