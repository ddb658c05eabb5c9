// Stand-in for the tray icon library that the code names Hardcodet.Wpf.TaskbarNotification (its
// package is not served here). It only gives that library's names to the served H.NotifyIcon.Wpf,
// which does the real work: the icon, its tooltip, context menu, mouse events and balloons.
using H.NotifyIcon.Core;

namespace Hardcodet.Wpf.TaskbarNotification
{
    public enum BalloonIcon
    {
        None,
        Info,
        Warning,
        Error
    }

    public class TaskbarIcon : H.NotifyIcon.TaskbarIcon
    {
        public TaskbarIcon()
        {
            // An icon made in code, outside any layout, is only put in the tray once created.
            ForceCreate(false);
        }

        public void ShowBalloonTip(string title, string message, BalloonIcon symbol)
        {
            ShowNotification(title, message, (NotificationIcon)symbol);
        }
    }
}
