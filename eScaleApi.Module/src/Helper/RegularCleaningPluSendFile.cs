/*
 * Deletes old files and subfolders from folders that scale types declare. At construction it uses
 * reflection over the eScaleApi.Module assembly to collect the names in each BaseScale-assignable
 * type's public static CleaningPluSendFolder array. Once started, each hourly tick removes entries
 * older than an hour from those folders under the application base directory. Stop disables the
 * timer.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Timers;

namespace eScaleApi.Module.Helper
{
    public class RegularCleaningPluSendFile
    {
        private readonly Timer _timer;
        /// <summary>
        /// This is the timer interval in milliseconds, one hour; files and folders older than it
        /// are deleted below.
        /// </summary>
        private readonly int DeleteTime = 3600000;
        private readonly System.Collections.Generic.List<string> _clearDataFolders = new System.Collections.Generic.List<string>();


        public RegularCleaningPluSendFile()
        {
            _timer = new Timer(DeleteTime);
            // The timer is created disabled, so nothing is cleaned until Start is called.
            _timer.Enabled = false;
            _timer.Elapsed += new ElapsedEventHandler(ElapsedEventHandler);
            InitializeDirectory();
        }

        public void ElapsedEventHandler(object sender, ElapsedEventArgs e)
        {
            try
            {
                foreach (var clearDataFolder in _clearDataFolders)
                {
                    // The trailing separator of BaseDirectory is removed before a folder name is
                    // appended, so each name should begin with a separator. One exception, such as
                    // a missing folder, skips the remaining folders for this tick.
                    ClaerFileOrDirectory(AppDomain.CurrentDomain.BaseDirectory.Remove(AppDomain.CurrentDomain.BaseDirectory.Length - 1, 1) + clearDataFolder);
                }
            }
            catch
            {
            }
        }

        void ClaerFileOrDirectory(string dir)
        {
            string[] files = Directory.GetFiles(dir);
            foreach (string file in files)
            {
                var fileInfo = new FileInfo(file);
                double time = Math.Abs((DateTime.Now - fileInfo.CreationTime).TotalMinutes);
                // DeleteTime converts to 60 minutes. Math.Abs also counts future creation times,
                // so a file 61 minutes old or 61 minutes ahead is deleted.
                if (time > TimeSpan.FromMilliseconds(DeleteTime).TotalMinutes)
                {
                    File.Delete(file);
                }
            }
            string[] strFolders = Directory.GetDirectories(dir);
            foreach (string strFolder in strFolders)
            {
                DirectoryInfo directory = new DirectoryInfo(strFolder);
                double time = Math.Abs((DateTime.Now - directory.CreationTime).TotalMinutes);
                if (time > TimeSpan.FromMilliseconds(DeleteTime).TotalMinutes)
                {
                    // A subfolder is judged by its own creation time and deleted recursively,
                    // whatever the age of the files inside it.
                    Directory.Delete(strFolder, true);
                }
            }

        }


        private void InitializeDirectory()
        {
            try
            {
                // Any failure during the scan is swallowed, and only the folders collected up to
                // that point are cleaned.
                var module = Assembly.Load("eScaleApi.Module");
                var types = module.GetTypes();
                foreach (var type in types)
                {
                    // IsAssignableFrom also matches BaseScale itself and abstract subclasses;
                    // types without the field are skipped.
                    if (typeof(BaseScale).IsAssignableFrom(type))
                    {
                        var attribute = type.GetField("CleaningPluSendFolder", BindingFlags.Static | BindingFlags.Public);
                        if (attribute != null)
                        {
                            var folders = attribute.GetValue(null) as string[];
                            if (folders == null) continue;
                            foreach (var folder in folders)
                            {
                                // A folder name declared by several scale types is stored once.
                                if (_clearDataFolders.All(row => row != folder))
                                {
                                    _clearDataFolders.Add(folder);
                                }
                            }
                        }
                    }
                }
            }
            catch

            {
            }
        }
        public void Start()
        {
            this._timer.Start();
        }
        /// <summary>
        /// Only disables the timer; a tick handler that is already running still finishes.
        /// </summary>
        public void Stop()
        {
            this._timer.Enabled = false;
        }

    }
}
