/*
 * Thin static wrappers over log4net: each call gets a logger by a fixed name, "Info" or "Error",
 * checks that its level is enabled, then writes the message, with the exception when one is given.
 */
using System;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace BradaVex
{
    public class LogHelper
    {
        public static void Info(string message)
        {
            ILog log = LogManager.GetLogger("Info");
            if (log.IsInfoEnabled)
            {
                log.Info(message);
            }
        }
        public static void Error(string message, Exception ex)
        {
            // Both Error overloads share the "Error" logger, so its configured level and appenders
            // govern them alike.
            ILog log = LogManager.GetLogger("Error");
            if (log.IsErrorEnabled)
            {
                log.Error(message, ex);
            }
        }
        public static void Error(string message)
        {
            ILog log = LogManager.GetLogger("Error");
            if (log.IsErrorEnabled)
            {
                log.Error(message);
            }
        }
    }
}
