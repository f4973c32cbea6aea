using System;
using System.Windows;
using System.Windows.Controls;

namespace Daltetec.Framework.Client.Core.Infrastructure
{
    /// <summary>A view the shell shows in a region or a dialog window.</summary>
    public interface IView
    {
        bool IsModal { get; set; }
        double StartupHeight { get; set; }
        double StartupWidth { get; set; }
        ResizeMode ResizeMode { get; set; }
        WindowStartupLocation WindowStartupLocation { get; set; }
    }

    public interface IViewModel
    {
    }

    /// <summary>Base of the WPF views: the window settings the shell reads when it shows the view.</summary>
    public class ViewBase2 : UserControl, IView
    {
        public bool IsModal { get; set; }
        public double StartupHeight { get; set; }
        public double StartupWidth { get; set; }
        public ResizeMode ResizeMode { get; set; }
        public WindowStartupLocation WindowStartupLocation { get; set; }
    }

    /// <summary>The shell's view manager (implemented by the shell).</summary>
    public interface IViewManager
    {
        /// <summary>Shows the view registered under the name as a dialog, after setupView prepared it.</summary>
        DialogResult ActivateViewAsDialog(string viewName, DialogButtonsKind buttons, DialogImageKind image, Func<IView, IViewModel, bool> setupView);
    }

    public enum DialogButtonsKind
    {
        OkCancel
    }

    public enum DialogImageKind
    {
        Nothing
    }

    public enum DialogResult
    {
        Ok
    }

    /// <summary>A view model that takes a parameter from whoever opens it.</summary>
    public interface ISetupTeardown
    {
        object SetupParameter { get; set; }
    }
}
