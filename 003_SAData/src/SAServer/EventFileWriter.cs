/*
 * Serializable record of one event: subject and object text, server and object times, and an
 * integer status, all set by its constructor.
 */
using System;

namespace Ixtario.Monitoring
{
  [Serializable]
  public class Event
  {
    public String Subject;
    public String Object;
    public DateTime ServerTime;
    public DateTime ObjectTime;
    public int Status;
    public Event(String sub, String obj, DateTime st, DateTime ot, int stat)
    {
      Subject = sub;
      Object = obj;
      ServerTime = st;
      ObjectTime = ot;
      Status=stat;
    }
  }
}
