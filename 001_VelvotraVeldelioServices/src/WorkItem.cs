/*
 * Runs a two-phase job: Process takes the items from DoPrepare and hands each one to DoProcess,
 * logging and swallowing exceptions so that a failed preparation gives no items and a failing item
 * doesn't stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;

namespace Velvotra.Veldelio.Services
{
 public abstract class WorkItem<T>
 {
  public abstract void Initialize();

  public abstract IEnumerable<T> DoPrepare();

  public abstract void DoProcess(T t);

  public IEnumerable<T> Prepare()
  {
   try
   {
    // A null from DoPrepare counts as an empty list, so Process loops zero times.
    return DoPrepare() ?? Enumerable.Empty<T>();
   }
   catch (Exception e)
   {
    Logger.Error(e);
    return Enumerable.Empty<T>();
   }
  }

  public void Process()
  {
   IEnumerable<T> ts = Prepare();

   foreach (T t in ts)
   {
    try
    {
     DoProcess(t);
    }
    catch (Exception e)
    {
     Logger.Error(e);
    }
   }
  }

  private static readonly ILog Logger = LogManager.GetLogger(typeof (WorkItem<T>));
 }
}
