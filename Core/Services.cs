using System;
using System.Windows.Forms;

namespace Core.Services
{
    /// <summary>
    /// The bid solution being edited.
    /// </summary>
    public class Sln
    {
        /// <summary>The folder that the files' 文件路径 are relative to.</summary>
        public string WorkDir { get; set; }
    }

    /// <summary>
    /// The open solution and the editor's dialogs and full-screen window.
    /// </summary>
    public class SlnService
    {
        private Form _fullWindow;

        public Sln CurrentSln { get; set; } = new Sln();

        /// <summary>
        /// Shows the message; the callback runs once the user has acknowledged it. A Windows Forms
        /// message box shows its own OK in place of the button text.
        /// </summary>
        public void Success(Action callback, string message, string title, string button)
        {
            MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            callback?.Invoke();
        }

        /// <summary>
        /// Shows the warning; the callback runs only when the user confirms it.
        /// </summary>
        public void ConfirmWarning(Action callback, string message, string title, string button)
        {
            if (MessageBox.Show(message, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                callback?.Invoke();
        }

        /// <summary>Shows a view in a full-screen window.</summary>
        public void ShowFullWindow(Control view, string title)
        {
            CloseFullWindow();
            view.Dock = DockStyle.Fill;
            _fullWindow = new Form { Text = title, FormBorderStyle = FormBorderStyle.None, WindowState = FormWindowState.Maximized };
            _fullWindow.Controls.Add(view);
            _fullWindow.Show();
        }

        /// <summary>Closes the full-screen window, if one is open.</summary>
        public void CloseFullWindow()
        {
            _fullWindow?.Close();
            _fullWindow = null;
        }
    }
}
