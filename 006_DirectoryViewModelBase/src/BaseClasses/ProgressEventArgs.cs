/*
 * Event data holding a progress value and a message in public fields.
 */
using System;

namespace DirectoryViewModelBase.BaseClasses
{
    public class ProgressEventArgs : EventArgs
    {
        public Double Value;
        public String Message;
    }
}
