/*
 * Exception the library throws for refused saves and failed reads, optionally wrapping the
 * underlying cause.
 */
using System;

namespace QuateRio.Mobile.Core
{
  [Serializable()]
  public class MobileException : Exception
  {
    public MobileException(string message)
      : base(message)
    {
    }

    public MobileException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }
}
