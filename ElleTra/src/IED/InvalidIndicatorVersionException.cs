/*
 * Exception for an indicator version that is not valid; it carries only a message.
 */
namespace IED
{
    using System;

    public class InvalidIndicatorVersionException : Exception
    {
        public InvalidIndicatorVersionException()
        {
        }

        public InvalidIndicatorVersionException(string message)
            : base(message)
        {
        }
    }
}
