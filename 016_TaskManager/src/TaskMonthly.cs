/*
 * Holds a monthly task's schedule: an id and date-time overriding the base members, plus the days
 * of the month and the months. Each property only stores and returns its field, with no checks.
 */
using System;
using AttsInjectorHelper;
using Microsoft.Win32.TaskScheduler;

namespace TaskManager
{
    /// <summary>
    /// Planificador de Tarea Mensual
    /// </summary>
    public class TaskMonthly : TaskBase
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
        /// The caller's array is kept by reference, so later changes to it show through here.
        /// </summary>
        int[] _days;
        [MefLogger]
        public int[] DaysOfMonth
        {
            get { return this._days; }
            set { this._days = value; }
        }

        /// <summary>
        /// Flags value, so several months can be combined with bitwise OR.
        /// </summary>
        MonthsOfTheYear months;
        [MefLogger]
        public MonthsOfTheYear Months
        {
            get { return this.months; }
            set { this.months = value; }
        }

        #endregion
    }
}
