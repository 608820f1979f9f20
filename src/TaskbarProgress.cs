/*
 * Lets a form set the taskbar button's progress state and value through the Windows API Code Pack.
 * Calls are ignored until the form is created, and calls from another thread are forwarded to the
 * form's thread with Invoke.
 */
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Taskbar;

namespace UpdaterCs
{
    public class TaskbarProgress
    {
        public readonly Form parentForm;

        public TaskbarProgress(Form parentForm)
        {
            this.parentForm = parentForm;
        }

        private delegate void SafeSetProgressState(TaskbarProgressBarState value);
        public void SetProgressState(TaskbarProgressBarState value)
        {
            // Calls are ignored when there is no taskbar manager, no form, or the form is not yet
            // created.
            if (TaskbarManager.Instance != null && parentForm != null && parentForm.Created)
            {
                if (parentForm.InvokeRequired)
                    parentForm.Invoke(new SafeSetProgressState(SetProgressState), value);
                else
                    TaskbarManager.Instance.SetProgressState(value);
            }
        }

        private delegate void SafeSetProgressValue(int currentValue, int maximumValue);
        /// <summary>
        /// Takes integer steps; InstallProgressForm passes its overall bar's value and maximum,
        /// which can be in the millions.
        /// </summary>
        public void SetProgressValue(int currentValue, int maximumValue)
        {
            if (TaskbarManager.Instance != null && parentForm != null && parentForm.Created)
            {
                if (parentForm.InvokeRequired)
                    parentForm.Invoke(new SafeSetProgressValue(SetProgressValue), currentValue, maximumValue);
                else
                    TaskbarManager.Instance.SetProgressValue(currentValue, maximumValue);
            }
        }
    }
}
