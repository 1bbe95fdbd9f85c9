/*
 * Holds a weekly task's schedule: an id and date-time overriding the base members, plus the
 * weekdays it runs. Each property only stores and returns its field, with no checks.
 */
using System;
using AttsInjectorHelper;
using Microsoft.Win32.TaskScheduler;

namespace TaskManager
{
    /// <summary>
    /// Planificador de Tarea Semanal
    /// </summary>
    public class TaskWeekly : TaskBase
    {
        #region Base Properties

        string _taskId;
        [MefLogger]
        public override string TaskId
        {
            get { return this._taskId; }
            set { this._taskId = value; }
        }

        DateTime _dateTime;
        [MefLogger]
        public override DateTime DateTime
        {
            get { return this._dateTime; }
            set { this._dateTime = value; }
        }

        #endregion
        #region Extends Properties

        /// <summary>
        /// Despite the singular TaskDay name, this flags value can hold several weekdays combined
        /// with bitwise OR.
        /// </summary>
        DaysOfTheWeek _daysOfTheWeek;
        [MefLogger]
        public DaysOfTheWeek TaskDay
        {
            get { return this._daysOfTheWeek; }
            set { this._daysOfTheWeek = value; }
        }

        #endregion
    }
}
