/*
 * Runs a fixed sequence of MainWindow shutdown steps on a background task and shows a wait message
 * before each one. When the steps end, it raises TaskCompleted with the finished task.
 * DoShutDownRoutines packs its arguments into a TaskObjectState, starts DoTaskActionCallback with
 * it, and chains TaskIsCompletedCallback as a continuation.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using AttributesCodeInjector.AttsException;
using System.ServiceModel;
using System.Windows.Controls;

namespace RalteDor.TaskActions
{
public class DoIclShutDownRoutinesTask
{
  private Action<Task> taskGetAmazonSubsDirectoryNamesCompleted;
  private MainWindow mainWindowParent;
  public MainWindow MainWindowParent
  {
    get
    {
      return mainWindowParent;
    }
    set
    {
      mainWindowParent = value;
    }
  }

  /// <summary>
  /// Reads and writes go through MainWindowParent, so the getter returns null and the setter does
  /// nothing until a parent is assigned.
  /// </summary>
  public DuplexChannelFactory<IclWebCommServiceRef.IclWebCommService> IclDuplexChannelFactory
  {
    get
    {
      if (MainWindowParent != null)
        return MainWindowParent.IclDuplexChannelFactory;
      return null;
    }
    set
    {
      if (MainWindowParent != null)
        MainWindowParent.IclDuplexChannelFactory = value;
    }
  }

  [CatchAllExceptionHandling]
  public ICommunicationObject CommunicationObject
  { 
    get
    { 
      // Returns the parent's channel factory viewed as an ICommunicationObject, or null when there
      // is no parent.
      var temp = IclDuplexChannelFactory;
      return temp;
    }
    private set
    {
      throw new InvalidOperationException();
    } 
  }

  public event Action<Task> TaskCompleted
  {
    add
    {
      Action<Task> action = taskGetAmazonSubsDirectoryNamesCompleted;
      Action<Task> action2;
      // Each pass combines the handler with a snapshot of the field and writes the result only if
      // the field still equals that snapshot; otherwise it retries, so concurrent subscribers are
      // not lost.
      do
      {
        action2 = action;
        Action<Task> value2 = (Action<Task>) Delegate.Combine(action2, value);
        action = System.Threading.Interlocked.CompareExchange(ref taskGetAmazonSubsDirectoryNamesCompleted, value2, action2);
      }
      while (action != action2);
    }
    remove
    {
      Action<Task> action = taskGetAmazonSubsDirectoryNamesCompleted;
      Action<Task> action2;
      // This uses the same snapshot-and-retry loop as add, with Delegate.Remove in place of
      // Combine.
      do
      {
        action2 = action;
        Action<Task> value2 = (Action<Task>) Delegate.Remove(action2, value);
        action = System.Threading.Interlocked.CompareExchange(ref taskGetAmazonSubsDirectoryNamesCompleted, value2, action2);
      }
      while (action != action2);
    }
  }

  public Task DoShutDownRoutines(MainWindow mainWindow, Application appCurrent, object paramName3 = null)
  {
    var task = Task.Factory.StartNew(DoTaskActionCallback,
                  new TaskObjectState
                  {
                    MainWindow = mainWindow,
                    Application = appCurrent,
                    ObjectStateName3 = paramName3
                  });

    // With no options, the continuation runs whether the task succeeds or faults. The returned
    // task is the shutdown task, not the continuation, so TaskCompleted handlers may still be
    // running after it completes.
    task.ContinueWith(TaskIsCompletedCallback);
    return task;
  }

  private void TaskIsCompletedCallback(Task obj)
  {
    // Handlers receive the shutdown task and must inspect IsFaulted or Exception themselves.
    if (taskGetAmazonSubsDirectoryNamesCompleted != null)
    {
      taskGetAmazonSubsDirectoryNamesCompleted(obj);
    }
  }

  private void DoTaskActionCallback(object arg)
  {
    // The state must be a TaskObjectState; only its MainWindow is read here.
    var param = (TaskObjectState)arg;
    var mw = param.MainWindow;

    // The steps run strictly in this order. An exception in any step skips the remaining steps and
    // faults the task.
    mw.WaitMessage.SetMessageToDiplay("Save Backup Checked Items...");
    mw.SaveBackupCheckedItems();

    mw.WaitMessage.SetMessageToDiplay("Clear Backup List...");
    mw.ClearBackupList(null);

    mw.WaitMessage.SetMessageToDiplay("Dispose of Progress Bar...");
    mw.DisposeOfProgressBarWindow();

    mw.WaitMessage.SetMessageToDiplay("Flush and Close all Trace Listeners...");
    mw.FlushAndCloseAllTraceListeners(null);

    mw.WaitMessage.SetMessageToDiplay("Dispose of Poll Logger Service...");
    mw.DisposeOfPollLoggerMessages();

    mw.WaitMessage.SetMessageToDiplay("Dispose of Poll Wcf Service...");
    mw.DisposeOfPollWcfService();

    mw.WaitMessage.SetMessageToDiplay("Close Wcf Channels...");
    mw.CloseWcfChannels();

    mw.WaitMessage.SetMessageToDiplay("Null Pointers Refs...");
    mw.NullPointerRefs();

    mw.WaitMessage.SetMessageToDiplay("Save User Settings...");
    mw.DoSaveUserSettings();

    mw.WaitMessage.SetMessageToDiplay("Dispose of Mini-ProgressBar...");
    mw.DisposeOfMiniProgressBar();
  }

  private class TaskObjectState
  {
    public MainWindow MainWindow;
    public Application Application;
    public object ObjectStateName3;
  }
}
}
