/*
 * Progress callback taking the sender and a Single percent value; UploadIFC passes it as a
 * function pointer.
 */
using System;
using Apex;

namespace MiviVan {
  public delegate void ProgressEventHandler(Object sender, Single percent);
}
