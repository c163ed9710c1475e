/*
 * Event data types for a function call (name and parameter count) or an error (expression, message
 * and type), and a parser exception.
 */
namespace TorneBex
{
    using System;
    using System.IO;

    public class FunctionEventArgs : System.EventArgs
    {
        public string FunctionName;
        public int ParameterCnt;
    }
    public class ErrorEventArgs : System.EventArgs
    {
        public string Expression;
        public string ErrorMessage;
        public int ErrorType;
    }
    class ParserException : System.ApplicationException
    {
        public ParserException(string str)
            : base(str)
        {
        }
        /// <summary>
        /// Returns just the message, without the type name and stack trace that the base ToString
        /// adds.
        /// </summary>
        public override string ToString()
        {
            return (this.Message);
        }

    }


}
