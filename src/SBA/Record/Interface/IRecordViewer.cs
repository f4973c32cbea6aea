using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SBA.Record.Interface
{
    /// <summary>
    /// Shows a record's documents inside a control of the archive framework. The framework sets
    /// Parent, Dock and Documents, then calls Start and ShowDocs.
    /// </summary>
    public interface IRecordViewer : IDisposable
    {
        void Action(string action);
        void Action(string action, out string oldKey, out string newKey);
        DockStyle Dock { set; }
        List<string> Documents { set; }
        int DocumentCount { get; }
        bool IsShowing { get; }
        bool IsStarted { get; }
        bool Move(MoveType type);
        Control Parent { set; }
        void Persist();
        void Print();
        void PrintPage();
        List<Command> RecordCommands { get; }
        bool Visible { get; set; }
        void ShowDocs();
        void Start(RecordInfo info);
    }

    /// <summary>
    /// Files documents into an archive for a record.
    /// </summary>
    public interface IRecordArchiver
    {
    }

    public enum MoveType
    {
    }

    /// <summary>
    /// A command that a viewer offers to the framework's menu.
    /// </summary>
    public class Command
    {
    }
}
