/*
 * Carries the horizontal movement of the tree view splitter to event handlers.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace RalvaFen.EventArgs
{
    #pragma warning disable 1591
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible", Justification = "Event args may present nested type info")]
    public class SplitterEventArgs : System.EventArgs
    {
        /// <summary>
        /// How far the splitter moved horizontally.
        /// </summary>
        public double TreeViewSplitterHorizontalChange { get; set; }

        #pragma warning restore 1591
    }
}
