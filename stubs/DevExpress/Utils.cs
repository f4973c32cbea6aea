// Stand-in for DevExpress WinForms (DevExpress.Utils, DevExpress.Data), which cannot be had here:
// the members 005 calls, each on the plain WinForms control that does the same work.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>Format of an editor's text; a one-letter standard format stands for the culture's date/time pattern.</summary>
    public class FormatInfo
    {
        public string FormatString { get; set; }
        public FormatType FormatType { get; set; }

        internal string DatePattern => FormatString?.Length == 1
            ? CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns(FormatString[0])[0] : FormatString;
    }

    /// <summary>Font and text alignment, applied to the owning control.</summary>
    public class AppearanceObject
    {
        private readonly Control _owner;
        internal AppearanceObject(Control owner) { _owner = owner; TextOptions = new TextOptions(owner); }
        public Font Font { get => _owner.Font; set => _owner.Font = value; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        private readonly Control _owner;
        private HorzAlignment _h;
        internal TextOptions(Control owner) { _owner = owner; }
        public HorzAlignment HAlignment
        {
            get => _h;
            set
            {
                _h = value;
                var right = value == HorzAlignment.Far;
                if (_owner is TextBox t) t.TextAlign = right ? HorizontalAlignment.Right : value == HorzAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
                if (_owner is Label l) l.TextAlign = right ? ContentAlignment.MiddleRight : value == HorzAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            }
        }
    }

    /// <summary>A list of images for bar items, by index.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public Size ImageSize { get; set; } = new Size(16, 16);
        public DefaultBoolean IsDpiAware { get; set; }
        public virtual Image this[int index] => null;
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object @object, string text) { Object = @object; Text = text; }
        public object Object { get; }
        public string Text { get; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControlInfo Info { get; set; }
        public Control SelectedControl { get; internal set; }
        public Point ControlMousePosition { get; internal set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Shows a WinForms tooltip over the controls it is assigned to; GetActiveObjectInfo gives the text under the mouse.</summary>
    public class ToolTipController : Component
    {
        private readonly ToolTip _tip = new ToolTip();
        private object _shown;
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container.Add(this); }
        public int AutoPopDelay { get => _tip.AutoPopDelay; set => _tip.AutoPopDelay = value; }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        internal void Attach(Control control) => control.MouseMove += (s, e) => ShowHint(control, e.Location);

        /// <summary>Asks for the object under the mouse and shows its text; returns what was asked.</summary>
        internal ToolTipControlInfo ShowHint(Control control, Point position)
        {
            var e = new ToolTipControllerGetActiveObjectInfoEventArgs { SelectedControl = control, ControlMousePosition = position };
            GetActiveObjectInfo?.Invoke(this, e);
            if (e.Info == null) { _tip.Hide(control); _shown = null; }
            else if (!Equals(e.Info.Object, _shown)) { _shown = e.Info.Object; _tip.Show(e.Info.Text, control, position.X, position.Y + 20, AutoPopDelay); }
            return e.Info;
        }
    }

    public class DefaultToolTipController : Component
    {
        public DefaultToolTipController(IContainer container) { container.Add(this); }
        public ToolTipController DefaultController { get; } = new ToolTipController();
        /// <summary>WinForms tooltips show plain text only.</summary>
        public void SetAllowHtmlText(Control control, DefaultBoolean value) { }
    }
}

namespace DevExpress.Utils.Win
{
    public interface IPopupControl
    {
        Form PopupWindow { get; }
    }
}

namespace DevExpress.Data
{
    public class SelectionChangedEventArgs : EventArgs { }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.Data.Mask
{
    /// <summary>Names the numeric mask in MaskSettings.</summary>
    public class NumericMaskManager { }
}
