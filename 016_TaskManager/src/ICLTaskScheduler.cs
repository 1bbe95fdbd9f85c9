/*
 * Wraps the Windows Task Scheduler library to create, read back, check and delete scheduled tasks,
 * one per schedule id, each named "ICLTask-" plus that id in the root folder. The Add methods
 * share a pipeline: CreateTaskDefinition builds common settings, each entry adds a trigger,
 * CreateTaskAction points the task at the starter executable, and RegisterTaskToRootFolder saves
 * it. The definition's Data field records "Weekly" or "Monthly" so that RetrieveTask knows which
 * trigger type to cast to when rebuilding TaskWeekly or TaskMonthly objects. Every method opens
 * its own TaskService and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32.TaskScheduler;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;

namespace TaskManager
{
    #region factory
    /// <summary>
    /// Common shape of TaskWeekly and TaskMonthly, so RetrieveTask can return both kinds in one
    /// list.
    /// </summary>
    public abstract class TaskBase
    {
        /// <summary>
        /// Stored as the trigger Id, which lets a retrieved trigger be matched back to its
        /// caller-side entry.
        /// </summary>
        public abstract string TaskId { get; set; }
        /// <summary>
        /// Becomes the trigger's StartBoundary, so it sets the first firing and the time of day of
        /// later firings.
        /// </summary>
        public abstract DateTime DateTime { get; set; }
    }
    #endregion

    public static class ICLTaskScheduler
    {
        #region test Managed wrapper
        [CatchAllExceptionHandling]
        [MefLogger]
        public static void TestManagedWrapper()
        {
            // Registers a fixed sample task named "Test", separate from the "ICLTask-" naming used
            // by the other methods.
            using (TaskService ts = new TaskService())
            {
                // Create a new task definition and assign properties
                var td = ts.NewTask();
                td.RegistrationInfo.Description = "Does something";
                td.Principal.LogonType = TaskLogonType.InteractiveToken;

                // Create a trigger that will fire the task at this time every other day
                var dt = td.Triggers.Add(new DailyTrigger { DaysInterval = 2 });
                // With Interval at one hour, each firing day repeats the task hourly for four
                // hours, for example 00:00 through 04:00 if the trigger starts at midnight.
                dt.Repetition.Duration = TimeSpan.FromHours(4);
                dt.Repetition.Interval = TimeSpan.FromHours(1);

                // Create a trigger that will fire the task every Friday
                var wt = td.Triggers.Add(new WeeklyTrigger { StartBoundary = DateTime.Today + TimeSpan.FromHours(2), DaysOfWeek = DaysOfTheWeek.Friday });

                // Create an action that will launch Notepad whenever the trigger fires
                td.Actions.Add(new ExecAction("notepad.exe", "c:\\test.log", null));

                // Register the task in the root folder
                ts.RootFolder.RegisterTaskDefinition(@"Test", td);
            }
        }
        #endregion

        #region static create task definition
        [CatchAllExceptionHandling]
        [MefLogger]
        static TaskDefinition CreateTaskDefinition(TaskService ts)
        {
            var taskDefinition = ts.NewTask();
            // Settings shared by weekly and monthly tasks; only the triggers and the Data tag
            // differ between them.
            taskDefinition.RegistrationInfo.Author = "ICLTaskScheduler";
            taskDefinition.RegistrationInfo.Date = DateTime.Now;
            taskDefinition.RegistrationInfo.Description = "ICL Scheduled Backup Task.";
            // InteractiveToken runs the task only in the session of a logged-on user.
            taskDefinition.Principal.LogonType = TaskLogonType.InteractiveToken;

            return taskDefinition;
        }
        #endregion

        #region static create task action
        [CatchAllExceptionHandling]
        [MefLogger]
        static void CreateTaskAction(TaskDefinition td, string scheduleId)
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            // The executable path is fixed under the 32-bit Program Files folder, so the action
            // fails at run time if the starter is installed elsewhere.
            folder += @"\IxroTor\ICL Web Service";

            // Create an action that will launch the task starter whenever a trigger fires
            td.Actions.Add(new ExecAction(string.Format("{0}\\WpfTaskStarter.exe", folder), scheduleId, null));
        }
        #endregion

        #region static register task to root folder
        [CatchAllExceptionHandling]
        [MefLogger]
        static void RegisterTaskToRootFolder(TaskService taskService, TaskDefinition taskDefinition, string scheduleId)
        {
            // Register the task in the root folder
            string taskName = string.Format("ICLTask-{0}", scheduleId);
            // The name format must stay identical to the one in RetrieveTask, DeleteTask and
            // DoesTaskExist, or those lookups will miss the task.
            taskService.RootFolder.RegisterTaskDefinition(taskName, taskDefinition);
        }
        #endregion

        #region Add Weekly Task
        [CatchAllExceptionHandling]
        [MefLogger]
        public static bool AddWeeklyTask(string scheduleId, params TaskWeekly[] taskWeekly)
        {
            using (TaskService ts = new TaskService())
            {
                // One task holds every trigger for the schedule; an empty taskWeekly array
                // registers a task with no triggers.
                TaskDefinition td = CreateTaskDefinition(ts);
                // for saving the task type
                td.Data = "Weekly";

                //Create triggers
                foreach (TaskWeekly taskD in taskWeekly)
                {
                    // For example, a StartBoundary of Monday 09:00 with DaysOfWeek Friday fires on
                    // Fridays at 09:00, beginning from that Monday.
                    WeeklyTrigger wt = td.Triggers.Add(new WeeklyTrigger { StartBoundary = taskD.DateTime, DaysOfWeek = taskD.TaskDay });
                    // Trigger ids are read back by RetrieveTask as TaskId.
                    wt.Id = taskD.TaskId;
                }

                CreateTaskAction(td, scheduleId);

                RegisterTaskToRootFolder(ts, td, scheduleId);
            }

            return true;
        }
        #endregion

        #region Add Monthly Task
        [CatchAllExceptionHandling]
        [MefLogger]
        public static bool AddMonthlyTask(string scheduleId, params TaskMonthly[] taskMonthly)
        {
            using (TaskService ts = new TaskService())
            {
                TaskDefinition td = CreateTaskDefinition(ts);
                // for saving the task type
                td.Data = "Monthly";

                //Create triggers
                foreach (TaskMonthly taskD in taskMonthly)
                {
                    // The AllMonths value set here is replaced two lines below by the entry's own
                    // Months.
                    var wt = td.Triggers.Add(new MonthlyTrigger { MonthsOfYear = MonthsOfTheYear.AllMonths });
                    wt.Id = taskD.TaskId;
                    wt.DaysOfMonth = taskD.DaysOfMonth;
                    wt.MonthsOfYear = taskD.Months;
                    wt.StartBoundary = taskD.DateTime;
                }

                CreateTaskAction(td, scheduleId);

                RegisterTaskToRootFolder(ts, td, scheduleId);
            }

            return true;
        }
        #endregion

        #region Retrieve Task
        [CatchAllExceptionHandling]
        [MefLogger]
        public static bool RetrieveTask(string scheduleId, out List<TaskBase> tasks)
        {
            // The out parameter must be assigned before the early return, so callers get null when
            // the task is missing.
            tasks = null;

            // Make sure we're talking about a valid task.
            if (!DoesTaskExist(scheduleId))
                return false;

            using (TaskService ts = new TaskService())
            {
                string name = string.Format("ICLTask-{0}", scheduleId);
                // Built from the same "ICLTask-" name that RegisterTaskToRootFolder uses.
                Task task = ts.GetTask(name);

                TaskDefinition td = task.Definition;

                var triggCol = td.Triggers;

                tasks = new List<TaskBase>(triggCol.Count);

                TaskBase taskDefinition = null;
                foreach (var trigger in triggCol)
                {
                    // The Data tag written by the Add method decides the cast, because a weekly
                    // task only holds WeeklyTrigger objects and a monthly task only holds
                    // MonthlyTrigger objects.
                    if (td.Data == "Weekly")
                    {
                        var weekly = new TaskWeekly();
                        weekly.TaskId = trigger.Id;
                        weekly.DateTime = trigger.StartBoundary;
                        weekly.TaskDay = ((WeeklyTrigger)trigger).DaysOfWeek;
                        taskDefinition = weekly;
                    }
                    else if (td.Data == "Monthly")
                    {
                        var monthly = new TaskMonthly();
                        monthly.TaskId = trigger.Id;
                        monthly.DateTime = trigger.StartBoundary;
                        monthly.Months = ((MonthlyTrigger)trigger).MonthsOfYear;
                        monthly.DaysOfMonth = ((MonthlyTrigger)trigger).DaysOfMonth;
                        taskDefinition = monthly;
                    }

                    tasks.Add(taskDefinition);
                }
            }

            return true;
        }
        #endregion

        #region Delete Task
        [CatchAllExceptionHandling]
        [MefLogger]
        public static bool DeleteTask(string scheduleId)
        {
            using (TaskService ts = new TaskService())
            {
                string name = string.Format("ICLTask-{0}", scheduleId);
                // Works on the root folder only, matching where the Add methods register tasks.
                ts.RootFolder.DeleteTask(name);
            }

            return true;
        }
        #endregion

        #region Does Task Exist
        [CatchAllExceptionHandling]
        [MefLogger]
        public static bool DoesTaskExist(string scheduleId)
        {
            using (TaskService ts = new TaskService())
            {
                TaskFolder folder = ts.RootFolder;

                // Scans the root folder's tasks by exact, case-sensitive name match and returns on
                // the first hit; an empty folder gives false.
                foreach (Task computingTask in folder.Tasks)
                {
                    string name = string.Format("ICLTask-{0}", scheduleId);
                    if (computingTask.Name.Equals(name))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion
    }
}
