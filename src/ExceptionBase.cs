/*
 * Exception type built from an object and an optional message.
 */
using System;

namespace torneTec.EIF
{
  public class ExceptionBase: Exception
  {
    public ExceptionBase( Object obj) { }
    public ExceptionBase( Object obj, string message): base( message) { }
  }
}
