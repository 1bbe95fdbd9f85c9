#region Imports

using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Attributes;
using AttributesCodeInjector.AttsException;
using AttsInjectorHelper;
using RalteDor.IclWebCommServiceRef;
using Microsoft.Win32.TaskScheduler;
using MEFLoggerInterfaces.Interfaces;
using TaskManager;

#endregion


namespace RalteDor
{
    /// <summary>
    /// Interaction logic for SchedulerWindow.xaml
    /// </summary>
    public partial class SchedulerWindow : Window
    {
        #region private Field Members

        private bool _isWeeklySchedule = false;
        private bool _isMonthlySchedule = false;

        #endregion

        #region Public Members

        /// <summary>
        /// The Logger object to use and have the Logger window log to.
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// The current <see cref="MainWindow"/> object.
        /// </summary>
        public MainWindow MainWindowParent { get; private set; }

        public bool IsWeeklySchedule
        {
            get
            {
                return rbWeekDay != null && rbWeekDay.IsChecked.HasValue && rbWeekDay.IsChecked.Value;
            }
            set
            {
                if (rbWeekDay != null)
                    rbWeekDay.IsChecked = value;
                _isMonthlySchedule = value;
            }
        }

        public bool IsMonthlySchedule
        {
            get
            {
                return rbMonth.IsChecked.HasValue && rbMonth.IsChecked.Value;
            }
            set
            {
                if (rbMonth != null)
                    rbMonth.IsChecked = value;
                _isWeeklySchedule = value;
            }
        }

        /// <summary>
        /// The <see cref="DuplexChannelFactory{T}"/> object for the <see cref="MainWindow"/> window.
        /// </summary>
        public DuplexChannelFactory<IclWebCommService> IclDuplexChannelFactory
        {
            get
            {
                // This is null when the window was built with the parameterless constructor, since
                // MainWindowParent is then never set.
                return MainWindowParent != null ? MainWindowParent.IclDuplexChannelFactory : null;
            }
            set
            {
                if (MainWindowParent != null)
                    MainWindowParent.IclDuplexChannelFactory = value;
            }
        }

        /// <summary>
        /// The <see cref="IclWebCommService"/> channel for the <see cref="ICommunicationObject"/> object.
        /// </summary>
        public IclWebCommService CurrentChannel { get; set; }

        [CatchAllExceptionHandling]
        public ICommunicationObject CommunicationObject
        {
            get
            {
                return IclDuplexChannelFactory;
            }
            private set
            {
                // The setter always throws. The value is only ever read, from the channel factory.
                throw new InvalidOperationException();
            }
        }

        #endregion

        /// <summary>
        /// Constructor needed for XAML .NET 3.5/4.0 
        /// </summary>
        public SchedulerWindow()
        {
            InitializeComponent();
        }

        public SchedulerWindow(MainWindow mainWindow)
        {
            InitializeComponent();
            MainWindowParent = mainWindow;
        }

        #region private Methods

        [CatchAllExceptionHandling]
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnApplySchedule_Click(object sender, RoutedEventArgs e)
        {
            CreateSchedule();
        }

        /// <summary>
        /// Creating schedule and delete it
        /// </summary>
        [CatchAllExceptionHandling]
        private void CreateSchedule()
        {
            // Try and create task.
            var isSuccessSave = false;

            if (IsWeeklySchedule)
            {
                // Create Weekly Task.
                isSuccessSave = CreateWeeklySchedule();
            }
            else if (IsMonthlySchedule)
            {
                // Creating Monthly Task.
                isSuccessSave = CreateMonthlySchedule();
            }

            // The radio buttons share one group, so when No Backup is checked neither create
            // branch above runs. In that case the slot's task is deleted instead of reporting a
            // save. Backup Now ran the slot when it was clicked, so Apply has nothing to report.
            if (rbNoBackup.IsChecked.HasValue && rbNoBackup.IsChecked.Value)
            {
                // Delete the Task.
                DoTaskDelete();
            }
            else if (rbBackupNow.IsChecked != true)
                // Show the result to the user.
                IsSuccessfulMessageBox(isSuccessSave, 
                    "ScheduleId-{0} was saved succesfully.", 
                    "ScheduleId-{0} save failed.",
                    "Apply Schedule");
        }

        /// <summary>
        /// Outputs the success message to the user.
        /// </summary>
        /// <param name="scheduledSuccess">Indentifies weather the job failed/succeded.</param>
        /// <param name="messageSuccess">The success message to display to the user.</param>
        /// <param name="messageFailed">The failed message to display to the user.</param>
        /// <param name="messageCaption">A caption for the messages.</param>
        [CatchAllExceptionHandling]
        private void IsSuccessfulMessageBox(bool scheduledSuccess, string messageSuccess, string messageFailed, string messageCaption)
        {
            if (scheduledSuccess)
                MessageBox.Show(
                    String.Format(messageSuccess, GetCurrentScheduleId()),
                    messageCaption,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information,
                    MessageBoxResult.None);
            else
                MessageBox.Show(
                    String.Format(messageFailed, GetCurrentScheduleId()),
                    messageCaption,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error,
                    MessageBoxResult.None);
        }

        /// <summary>
        /// Converts an integer into its <see cref="MonthsOfTheYear"/> equivilant. Integer must be from 1-12.
        /// </summary>
        /// <param name="month">Value must be from 1-12.</param>
        /// <returns>Returns <see cref="MonthsOfTheYear"/> equivilant to integer.</returns>
        [CatchAllExceptionHandling]
        private static MonthsOfTheYear ConvertToMonthsOfTheYearEnum(int month)
        {
            // The range is checked before the switch, so the default branch is reached only if
            // this check changes.
            if (month < 1 || month > 12)
                throw new ArgumentOutOfRangeException("month", "Value given MUST be in the range of 1-12.");

            switch (month)
            {
                case 1:
                    return MonthsOfTheYear.January;
                case 2:
                    return MonthsOfTheYear.February;
                case 3:
                    return MonthsOfTheYear.March;
                case 4:
                    return MonthsOfTheYear.April;
                case 5:
                    return MonthsOfTheYear.May;
                case 6:
                    return MonthsOfTheYear.June;
                case 7:
                    return MonthsOfTheYear.July;
                case 8:
                    return MonthsOfTheYear.August;
                case 9:
                    return MonthsOfTheYear.September;
                case 10:
                    return MonthsOfTheYear.October;
                case 11:
                    return MonthsOfTheYear.November;
                case 12:
                    return MonthsOfTheYear.December;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        [CatchAllExceptionHandling]
        private bool CreateMonthlySchedule()
        {
            // Get the Days requested to create the task.
            SelectedDatesCollection selectedDates = calendar.SelectedDates;

            // Create the Name of the task.
            string staskName = GetCurrentScheduleId();

            // Delete the Task if it already exists.
            if (ICLTaskScheduler.DoesTaskExist(staskName))
            {
                // If the Deletion fails, then throw and do not try to add the task.
                if (!ICLTaskScheduler.DeleteTask(staskName))
                    throw new InvalidOperationException("The 'DeleteTask' operation failed.");
            }

            // We need to normalize the time from 12-hour format to 24-hour format.
            int hour = (int) nudHour.Value;
            int minutes = (int) nudMinutes.Value;
            string amPmType = GetCurrentAmPmType();

            DateTime dateTime = DateTime.Now;

            // Get the unique month values inside the TaskMonthy group selected.
            IEnumerable<int> distinctMonths = selectedDates.Select(item => item.Month).Distinct();
            // The capacity equals the number of distinct months, one TaskMonthly per month.
            var tmList = new List<TaskMonthly>(distinctMonths.Count());
            foreach (int month in distinctMonths)
            {
                // Pass in the number of the month to retrieve.
                int month1 = month;
                // Each month's entry gets the day numbers picked within that month. For example,
                // picks on March 3 and March 17 give { 3, 17 } under the March entry.
                int[] daysInMonth = selectedDates.Where(item => item.Month == month1).Select(day => day.Day).ToArray();

                // The TaskId takes the form "T-M" plus the month number, e.g. "T-M3". The DateTime
                // uses today's date with the chosen hour and minute, so only the time of day
                // carries schedule data.
                var taskMonthly = new TaskMonthly
                    {
                        TaskId = String.Format("T-{0}", "M" + month1),
                        DaysOfMonth = daysInMonth,
                        DateTime =
                            new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, ConvertHourTo24Format(hour, amPmType),
                                         minutes, 0, DateTimeKind.Local),
                        Months = ConvertToMonthsOfTheYearEnum(month1)

                    };

                tmList.Add(taskMonthly);
            }

            // All months are registered under the one slot name in a single call.
            bool success = ICLTaskScheduler.AddMonthlyTask(staskName, tmList.ToArray());
            return success;
        }

        /// <summary>
        /// Creates a weekly task in the task scheduler with the times specified on the screen.
        /// </summary>
        [CatchAllExceptionHandling]
        private bool CreateWeeklySchedule()
        {
            // Create the Name of the task.
            string staskName = GetCurrentScheduleId();

            // Delete the Task if it already exists.
            if (ICLTaskScheduler.DoesTaskExist(staskName))
            {
                // If the Deletion fails, then throw and do not try to add the task.
                if (!ICLTaskScheduler.DeleteTask(staskName))
                    throw new InvalidOperationException("The 'DeleteTask' operation failed.");
            }

            // We normalize the time from 12-hour format to 24-hour format.
            int hour = (int) nudHour.Value;
            int minutes = (int) nudMinutes.Value;
            string amPmType = GetCurrentAmPmType();

            // The list is built in a fixed Monday-to-Sunday order, with null for each unchecked
            // day. The loop below skips the nulls, so checking no days passes an empty array.
            var dayOfWeekList = new List<DaysOfTheWeek?>(7);
            {
                dayOfWeekList.Add(cbMonday.IsChecked.HasValue && cbMonday.IsChecked.Value
                                      ? DaysOfTheWeek.Monday
                                      : (DaysOfTheWeek?) null);
                dayOfWeekList.Add(cbTuesday.IsChecked.HasValue && cbTuesday.IsChecked.Value
                                      ? DaysOfTheWeek.Tuesday
                                      : (DaysOfTheWeek?) null);
                dayOfWeekList.Add(cbWednesday.IsChecked.HasValue && cbWednesday.IsChecked.Value
                                      ? DaysOfTheWeek.Wednesday
                                      : (DaysOfTheWeek?) null);
                dayOfWeekList.Add(cbThursday.IsChecked.HasValue && cbThursday.IsChecked.Value
                                      ? DaysOfTheWeek.Thursday
                                      : (DaysOfTheWeek?) null);
                dayOfWeekList.Add(cbFriday.IsChecked.HasValue && cbFriday.IsChecked.Value
                                      ? DaysOfTheWeek.Friday
                                      : (DaysOfTheWeek?) null);
                dayOfWeekList.Add(cbSaturday.IsChecked.HasValue && cbSaturday.IsChecked.Value
                                      ? DaysOfTheWeek.Saturday
                                      : (DaysOfTheWeek?) null);
                dayOfWeekList.Add(cbSunday.IsChecked.HasValue && cbSunday.IsChecked.Value
                                      ? DaysOfTheWeek.Sunday
                                      : (DaysOfTheWeek?) null);
            }

            DateTime dateTime = DateTime.Now;
            var taskWeeklyList = new List<TaskWeekly>(7);
            foreach (DaysOfTheWeek? dayOfWeek in dayOfWeekList)
            {
                // if a day is not selected skip it.
                if (dayOfWeek == null)
                    continue;

                // The TaskId is "T-" plus the day name, e.g. "T-Friday". The date part is today's
                // date; only the hour and minute matter.
                var taskWeekly = new TaskWeekly
                    {
                        TaskId = String.Format("T-{0}", (dayOfWeek.Value)),
                        TaskDay = dayOfWeek.Value,
                        DateTime =
                            new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, ConvertHourTo24Format(hour, amPmType),
                                         minutes, 0, DateTimeKind.Local)
                    };

                taskWeeklyList.Add(taskWeekly);
            }

            // All checked days are registered under the one slot name in a single call.
            bool success = ICLTaskScheduler.AddWeeklyTask(staskName, taskWeeklyList.ToArray());
            return success;
        }

        /// <summary>
        /// Converts the hour from a 12-hour time format into a 24-hour time format.
        /// </summary>
        /// <param name="hour">The 12-hour time to convert into a 24-hour format.</param>
        /// <param name="amPmType">Whether the time is in AM or PM form.</param>
        /// <returns>Returns the hour in 24-hour format.</returns>
        [CatchAllExceptionHandling]
        private static int ConvertHourTo24Format(int hour, string amPmType)
        {
            // Only the exact, case-sensitive tag "PM" counts as afternoon; any other value is
            // treated as AM. 12 AM maps to 0 and 12 PM stays 12, so 12 PM -> 12, 12 AM -> 0, 3 PM
            // -> 15 and 3 AM -> 3.
            return amPmType.Equals("PM") 
                ? hour == 12 
                    ? 12 
                    : hour + 12
                : hour == 12
                    ? 0
                    : hour;
        }

        /// <summary>
        /// Converts the time from an 24-hour time format into a 12-hour time format.
        /// </summary>
        /// <param name="hour">The 24-hour time to convert into a 12-hour format.</param>
        /// <param name="amPmType">Whether the time is in AM or PM form.</param>
        /// <returns>Returns 12-hour time for the 24-hour item given.</returns>
        [CatchAllExceptionHandling]
        private static int ConvertHourTo12Format(int hour, out string amPmType)
        {
            // This is the inverse of ConvertHourTo24Format: 0 -> 12 AM, 12 -> 12 PM, 15 -> 3 PM
            // and 9 -> 9 AM. The two checks must stay separate so that hour 12 keeps the value 12
            // but still switches to PM.
            amPmType = "AM";
            int val = hour;
            if (hour == 0)
                val = 12;
            if (hour >= 12)
            {
                if (hour > 12)
                    val = hour - 12;
                amPmType = "PM";
            }
            return val;
        }

        [CatchAllExceptionHandling]
        private string GetCurrentScheduleId()
        {
            // The selected item's Tag, such as "Schedule1", is used directly as the Task Scheduler
            // task name. This requires a selected item; a null selection fails on the cast or on
            // .Tag.
            return ((ComboBoxItem) cbScheduleId.SelectedItem).Tag.ToString();
        }

        /// <summary>
        /// Gets the current AmPm Type from the AmPm ComboBox.
        /// </summary>
        [CatchAllExceptionHandling]
        private string GetCurrentAmPmType()
        {
            // This requires an AM/PM item to be selected. The returned Tag is matched exactly
            // against "AM" and "PM" by the conversion methods.
            return ((ComboBoxItem) cbAmPm.SelectedItem).Tag.ToString();
        }

        [CatchAllExceptionHandling]
        private void rbWeekDay_Click(object sender, RoutedEventArgs e)
        {
            var rb = (RadioButton) sender;

            if (rb == null)
                return;

            IsWeeklySchedule = rb.IsChecked.HasValue && rb.IsChecked.Value;
        }

        [CatchAllExceptionHandling]
        private void rbMonth_Click(object sender, RoutedEventArgs e)
        {
            var rb = (RadioButton) sender;

            if (rb == null)
                return;

            IsMonthlySchedule = rb.IsChecked.HasValue && rb.IsChecked.Value;
        }

        [ServiceExceptionHandling]
        [CatchAllExceptionHandling]
        private void rbBackupNow_Click(object sender, RoutedEventArgs e)
        {
            string scheduleId = GetCurrentScheduleId();

            // Run as task.
            Task<bool> task = System.Threading.Tasks.Task.Factory.StartNew(DoScheduledTaskCallback, scheduleId);

            // Wait blocks the UI thread until the service call finishes, so the window stays
            // unresponsive for the length of the call.
            task.Wait();
        }

        [CatchAllExceptionHandling]
        private bool DoScheduledTaskCallback(object scheduleId)
        {
            // The schedule id arrives as the object state from StartNew and must be a string.
            DoWCFScheduledTask(null, (string) scheduleId);
            return true;
        }

        [OnWCFProxyCallTest]
        [ServiceExceptionHandling]
        private void DoWCFScheduledTask(IclWebCommService currentChannel, string scheduleId)
        {
            currentChannel.DoScheduledTask(scheduleId);
        }

        [CatchAllExceptionHandling]
        private void rbNoBackup_Click(object sender, RoutedEventArgs e)
        {
            // Both schedule types are unchecked before the slot's task is deleted.
            IsWeeklySchedule = false;
            IsMonthlySchedule = false;
            DoTaskDelete();
        }

        [CatchAllExceptionHandling]
        private void DoTaskDelete()
        {
            bool isSuccessDelete = ICLTaskScheduler.DeleteTask(GetCurrentScheduleId());
            // The delete result is reported the same way as a save result, naming the current
            // slot.
            IsSuccessfulMessageBox(isSuccessDelete, 
                "ScheduleId-{0} was deleted succesfully.", 
                "ScheduleId-{0} delete failed.",
                "Delete Schedule");
        }

        [CatchAllExceptionHandling]
        private void cbScheduleId_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The day boxes are cleared first so that a slot with no stored task shows no leftover
            // days from the previous slot.
            ResetAllDaysToFalse();

            var task = new List<TaskBase>();

            bool taskExists = ICLTaskScheduler.RetrieveTask(GetCurrentScheduleId(), out task);

            if (!taskExists)
                return;

            if (task == null || task.Count == 0)
                return;

            // The kind of schedule is decided from the first element only. The repopulate methods
            // below cast every element to that type.
            if (task[0] is TaskWeekly)
            {
                ResetAllDaysToFalse();
                if (rbWeekDay != null) rbWeekDay.IsChecked = true;
                IsWeeklySchedule = true;
                if (tabs != null) tabs.SelectedIndex = 0;
                RepopulateWeeklyTasks(task);
            }
            else if (task[0] is TaskMonthly)
            {
                if (calendar != null) calendar.SelectedDates.Clear();
                if (rbMonth != null) rbMonth.IsChecked = true;
                IsMonthlySchedule = true;
                if (tabs != null) tabs.SelectedIndex = 1;
                RepopulateMonthlyTasks(task);
            }
        }

        [CatchAllExceptionHandling]
        private void RepopulateWeeklyTasks(IEnumerable<TaskBase> tasks)
        {
            // The foreach casts each element to TaskWeekly, so any element of another type throws
            // InvalidCastException.
            foreach (TaskWeekly task in tasks)
            {
                UpdateTaskSettingsOnUi(task);
            }
        }

        [CatchAllExceptionHandling]
        private void RepopulateMonthlyTasks(IEnumerable<TaskBase> tasks)
        {
            // Each element is cast to TaskMonthly. A mixed list throws InvalidCastException.
            foreach (TaskMonthly task in tasks)
            {
                TaskMonthly taskMonthly = task;
                MonthsOfTheYear months = taskMonthly.Months;
                int month = RetrieveNumericValueForEnum(months);
                UpdateCalendarDaysOnUi(taskMonthly, month);
            }
        }

        [CatchAllExceptionHandling]
        private void UpdateCalendarDaysOnUi(TaskMonthly taskMonthly, int month)
        {
            // Each task rewrites the shared time controls, so when several tasks are present the
            // last one's time is the one shown.
            List<int> listDays = taskMonthly.DaysOfMonth.ToList();
            UpdateTimeValues(taskMonthly);

            DateTime dateTime = DateTime.Now;
            foreach (int day in listDays)
            {
                // The days are rebuilt in the current year. A stored day that does not exist this
                // year, such as February 29 in a non-leap year, makes the DateTime constructor
                // throw.
                calendar.SelectedDates.Add(new DateTime(dateTime.Year, month, day, taskMonthly.DateTime.Hour,
                                                        taskMonthly.DateTime.Minute, 0, DateTimeKind.Local));
            }
        }

        [CatchAllExceptionHandling]
        private static int RetrieveNumericValueForEnum(MonthsOfTheYear months)
        {
            // The months are tested as bit flags from January upward, and the first set flag wins.
            // A value holding several months returns only the lowest one, and a value with no
            // month flag reaches the throw below.
            if (((int)months & (int)MonthsOfTheYear.January) != 0)
            {
                return 1;
            }
            if (((int)months & (int)MonthsOfTheYear.February) != 0)
            {
                return 2;
            }
            if (((int)months & (int)MonthsOfTheYear.March) != 0)
            {
                return 3;
            }
            if (((int)months & (int)MonthsOfTheYear.April) != 0)
            {
                return 4;
            }
            if (((int)months & (int)MonthsOfTheYear.May) != 0)
            {
                return 5;
            }
            if (((int)months & (int)MonthsOfTheYear.June) != 0)
            {
                return 6;
            }
            if (((int)months & (int)MonthsOfTheYear.July) != 0)
            {
                return 7;
            }
            if (((int)months & (int)MonthsOfTheYear.August) != 0)
            {
                return 8;
            }
            if (((int)months & (int)MonthsOfTheYear.September) != 0)
            {
                return 9;
            }
            if (((int)months & (int)MonthsOfTheYear.October) != 0)
            {
                return 10;
            }
            if (((int)months & (int)MonthsOfTheYear.November) != 0)
            {
                return 11;
            }
            if (((int) months & (int) MonthsOfTheYear.December) != 0)
            {
                return 12;
            }
            
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Resets the Days on the Schedule Window to False.
        /// </summary>
        [CatchAllExceptionHandling]
        private void ResetAllDaysToFalse()
        {
            if (cbSunday != null) cbSunday.IsChecked = false;
            if (cbMonday != null) cbMonday.IsChecked = false;
            if (cbTuesday != null) cbTuesday.IsChecked = false;
            if (cbWednesday != null) cbWednesday.IsChecked = false;
            if (cbThursday != null) cbThursday.IsChecked = false;
            if (cbFriday != null) cbFriday.IsChecked = false;
            if (cbSaturday != null) cbSaturday.IsChecked = false;
        }

        /// <summary>
        /// Updates the Task Schedulers window with the settings from the scheduled task.
        /// </summary>
        [CatchAllExceptionHandling]
        private void UpdateTaskSettingsOnUi(TaskWeekly taskWeekly)
        {
            // The time controls may be absent, in which case nothing is updated, including the day
            // boxes.
            if (nudHour == null || nudMinutes == null)
                return;

            UpdateTimeValues(taskWeekly);

            switch (taskWeekly.TaskDay)
            {
                case DaysOfTheWeek.Sunday:
                    cbSunday.IsChecked = true;
                    break;
                case DaysOfTheWeek.Monday:
                    cbMonday.IsChecked = true;
                    break;
                case DaysOfTheWeek.Tuesday:
                    cbTuesday.IsChecked = true; 
                    break;
                case DaysOfTheWeek.Wednesday:
                    cbWednesday.IsChecked = true;
                    break;
                case DaysOfTheWeek.Thursday:
                    cbThursday.IsChecked = true;
                    break;
                case DaysOfTheWeek.Friday:
                    cbFriday.IsChecked = true;
                    break;
                case DaysOfTheWeek.Saturday:
                    cbSaturday.IsChecked = true;
                    break;
                // AllDays does not map to a single checkbox, so no box is changed for it.
                case DaysOfTheWeek.AllDays:
                    // This flag is ignored.
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        [CatchAllExceptionHandling]
        private bool UpdateTimeValues(TaskBase taskWeekly)
        {
            string amPmType;

            nudHour.Value = ConvertHourTo12Format(taskWeekly.DateTime.Hour, out amPmType);
            nudMinutes.Value = taskWeekly.DateTime.Minute;

            // Index 0 is AM and index 1 is PM, matching the item order of cbAmPm in the XAML.
            cbAmPm.SelectedIndex = amPmType.Equals("AM") ? 0 : 1;

            return true;
        }

        [CatchAllExceptionHandling]
        private void rbMonth_Unchecked(object sender, RoutedEventArgs e)
        {
            // Tab index 0 is the weekly tab and index 1 is the monthly tab, following the TabItem
            // order in the XAML.
            tabs.SelectedIndex = 0;
        }

        [CatchAllExceptionHandling]
        private void rbMonth_Checked(object sender, RoutedEventArgs e)
        {
            tabs.SelectedIndex = 1;
        }

        #endregion
    }
}
