using log4net;
using log4net.Config;

namespace Torvavik
{
    /**
    * LogManage is a class designed to help users manage log files
    */
    public static class LogManage
    {
        /**
        * method to configure logging and write a message to the log
        * log is the message that will be written
        * logLevel shows the level of error that will be passed in. valid levels are
        *  DEBUG ERROR FATAL INFO WARN TRACE
        */
        public static void WriteLog(LogLevelL4N logLevel, string log)
        {
            //creates Level Log using the method LogManager.GetLogger it is then 
            //configured by taking XMlConfigurator.Configure()
            ILog LevelLog = LogManager.GetLogger(typeof(LogManage));
            // Configuration is reloaded from the application's settings on every call, so each
            // message pays that cost and setting changes take effect on the next write.
            XmlConfigurator.Configure();
            //narrows down which level of error we are using by checking for matches
            //when a match is found one if statement executes 
            if (logLevel.Equals(LogLevelL4N.DEBUG))
            {
                LevelLog.Debug(log);
            }
            else if (logLevel.Equals(LogLevelL4N.ERROR))
            {
                LevelLog.Error(log);
            }
            else if (logLevel.Equals(LogLevelL4N.FATAL))
            {
                LevelLog.Fatal(log);
            }
            else if (logLevel.Equals(LogLevelL4N.INFO))
            {
                LevelLog.Info(log);
            }
            else if (logLevel.Equals(LogLevelL4N.WARN))
            {
                LevelLog.Warn(log);
            }
            else if (logLevel.Equals(LogLevelL4N.TRACE))
            {
                // TRACE has no level of its own in the ILog interface, so trace messages are
                // written at debug level and only appear when the logger allows DEBUG.
                LevelLog.Debug(log);
            }
        }

    }

    /**
    * Enum that keeps track of the difference log types that we can use with our project
    */
    public enum LogLevelL4N
    {
        /// <summary>
        /// Values start at 1, so a default (zero) LogLevelL4N matches no branch and writes nothing.
        /// </summary>
        DEBUG = 1,
        /// <summary>
        /// Reordering or inserting members changes the numbers of those that follow.
        /// </summary>
        ERROR,
        FATAL,
        INFO,
        WARN,
        TRACE
    }
}
