/*
 * An exception type offering parameterless, message and message-plus-inner constructors, each
 * passing its arguments unchanged to System.Exception.
 */
using System;

namespace Quest.PinaColada.ConfigurationStorage
{
    public class SPServerAccessViolationException : Exception
    {

        public SPServerAccessViolationException()
        {
        }

        public SPServerAccessViolationException(string message):base(message)
        {
        
        }

        /// <summary>
        /// The inner exception is kept as InnerException, so the original failure stays available
        /// to callers.
        /// </summary>
        public SPServerAccessViolationException(string message, Exception inner):base(message,inner)
        {
        }
    }
}
