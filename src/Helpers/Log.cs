/*
 * Sets up NLog once, sending Debug and higher from every logger to a size-archived file under the
 * ApplicationData folder, and publishes a logger through the static Logger field. Logger stays
 * null until Instance is first read, because only the private constructor assigns it, so Instance
 * must be touched before Log.Logger is used.
 */
using NLog;
using NLog.Targets;
using System;
using System.IO;
using System.Reflection;

namespace FensaNix.Helpers
{
    public sealed class Log
    {
        private static Log _instance;

        public static Logger Logger;

        private Log()
        {
            var config = new NLog.Config.LoggingConfiguration();

            Assembly assembly = Assembly.GetExecutingAssembly();

            var folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DALDAVEL AppStore", "DramemexLogs");

            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            // The live file is archived once it passes 10,000,000 bytes, with date numbering in
            // archive names built from the assembly name.
            var fileTarget = new FileTarget
            {
                FileName = Path.Combine(folderPath, "DramemexLogs.txt"),
                ArchiveAboveSize = 10000000,
                ArchiveNumbering = ArchiveNumberingMode.Date,
                ArchiveFileName = folderPath + "/" + assembly.GetName().Name + ".log.{#####}.txt" ,
            };

            config.AddTarget("file", fileTarget);

            // Rules for mapping loggers to targets
            var rule = new NLog.Config.LoggingRule("*", LogLevel.Debug, fileTarget);
            config.LoggingRules.Add(rule);

            // Apply config
            LogManager.Configuration = config;

            Logger = LogManager.GetCurrentClassLogger();
        }

        public static Log Instance => _instance ?? (_instance = new Log());
    }
}
