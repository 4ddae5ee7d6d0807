using Microsoft.Win32;
using System;

namespace SidusisCoverage.Helper
{
    /// <summary>
    /// File and folder dialogs of the program; each returns the chosen path, or an empty string
    /// when the user cancels.
    /// </summary>
    public static class WindowDialogHelper
    {
        /// <summary>
        /// Answers the dialogs in place of the user when set (kind "open", "save" or "folder",
        /// the suggested name or instruction); tests set it, since no window can open there.
        /// </summary>
        public static Func<string, string, string> Answer { get; set; }

        public static string OpenFile() => Answer?.Invoke("open", string.Empty) ?? ShowOpen();

        public static string SaveFile(string name) => Answer?.Invoke("save", name) ?? ShowSave(name);

        public static string SelectFolder(string instruction) => Answer?.Invoke("folder", instruction) ?? ShowFolder(instruction);

        private static string ShowOpen()
        {
            var dialog = new OpenFileDialog { DefaultExt = ".csv", Filter = "Comma  (.csv)|*.csv" };
            return dialog.ShowDialog() == true ? dialog.FileName : string.Empty;
        }

        private static string ShowSave(string name)
        {
            var dialog = new SaveFileDialog { DefaultExt = ".csv", Filter = "Comma  (.csv)|*.csv", FileName = name };
            return dialog.ShowDialog() == true ? dialog.FileName : string.Empty;
        }

        private static string ShowFolder(string instruction)
        {
            var dialog = new OpenFolderDialog { Title = instruction };
            return dialog.ShowDialog() == true ? dialog.FolderName : string.Empty;
        }
    }
}
