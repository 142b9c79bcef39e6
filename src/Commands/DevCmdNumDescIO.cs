using System;
using System.IO;

namespace AcuVis2.Commands
{
    /// <summary>
    /// A description text file per command, named by the command's Num, in a CommandDescriptions
    /// folder beside the exe.
    /// </summary>
    public static class DevCmdNumDescIO
    {
        const String FolderName = "CommandDescriptions";

        static string PathToFile(int num)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FolderName, num + ".txt");
        }

        public static bool Exists(int num)
        {
            return File.Exists(PathToFile(num));
        }

        public static string Load(int num)
        {
            return File.ReadAllText(PathToFile(num));
        }

        public static void Delete(int num)
        {
            File.Delete(PathToFile(num));
        }
    }
}
