// Stand-in for the host program's SDK (namespace Mivolix.Action), which can't be had here:
// only the types and members that the plug-in uses.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Mivolix.Action
{
    /// <summary>A file that the host hands to an action.</summary>
    public interface IFileInfo
    {
        string FileName { get; }
    }

    /// <summary>An action that the host runs on the files it adds.</summary>
    public interface IAction
    {
        Guid TypeId { get; }
        Guid Id { get; }
        string Name { get; }
        void DoAction();
        void AddFile(IFileInfo fileInfo);
        void SetParameter(string name, object value);
        bool Cancel();
        event ProgressChangedEventHandler ProgressChanged;
    }

    /// <summary>Thrown when an action fails.</summary>
    public class ActionException : Exception
    {
        public ActionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>The settings UI of one action type.</summary>
    public interface IActionSettingUI2
    {
        bool IsValidSetting { get; }
        event EventHandler SettingValueChanged;
        Control CreateControl();
        IAction CreateAction();
        IAction Action { get; set; }
    }

    /// <summary>Gives the host the settings UI of an action type.</summary>
    public interface IActionSettingUIFactory2
    {
        IActionSettingUI2 Create(Guid typeId);
    }
}
