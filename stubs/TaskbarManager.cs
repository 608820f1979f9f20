// Stand-in for Microsoft.WindowsAPICodePack.Taskbar, which NuGet does not serve here: there is no
// Windows taskbar, so it only keeps the last progress state and value that the program set.
namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState
    {
        NoProgress,
        Indeterminate,
        Normal,
        Error,
        Paused,
    }

    public class TaskbarManager
    {
        public static TaskbarManager Instance { get; } = new TaskbarManager();

        public TaskbarProgressBarState ProgressState { get; private set; }
        public int ProgressValue { get; private set; }
        public int ProgressMaximum { get; private set; }

        public void SetProgressState(TaskbarProgressBarState state)
        {
            ProgressState = state;
        }

        public void SetProgressValue(int currentValue, int maximumValue)
        {
            ProgressValue = currentValue;
            ProgressMaximum = maximumValue;
        }
    }
}
