/*
 * Defines two exceptions with the same shape, one for POP3 login failures and one for send
 * failures. Each keeps its own private message string and overrides ToString to return only that
 * string, without the usual type name and stack trace. The one-string constructor fills that
 * private string. The two-argument constructor passes the message and inner exception to the base
 * Exception instead and leaves the private string null.
 */
using System;
using System.Net.Sockets;
using System.IO.Ports;
using System.Net.Mail;


namespace Pop3
{
    public class Pop3LoginException : Exception
    {
        #region Private Fields
        /// <summary>
        /// Kept apart from Exception.Message. Only the one-string constructor sets it.
        /// </summary>
        private string m_exceptionString;
        #endregion

        #region Public Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public Pop3LoginException()
        {
            this.m_exceptionString = null;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="exceptionString">An exception string.</param>
        public Pop3LoginException(string exceptionString)
        {
            // Does not call base(exceptionString), so Message keeps the default text while
            // ToString returns this string.
            this.m_exceptionString = exceptionString;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="exceptionString">An exception string.</param>
        /// <param name="ex">An Exception.</param>
        public Pop3LoginException(string exceptionString, Exception ex) : base(exceptionString, ex)
        {
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Returns null for objects built by the parameterless or two-argument constructor.
        /// </summary>
        public override string ToString()
        {
            return this.m_exceptionString;
        }
        #endregion
    }
    public class Pop3SendException : Exception
    {
        #region Private Fields
        private string m_exceptionString;
        #endregion

        #region Public Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public Pop3SendException()
        {
            this.m_exceptionString = null;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="exceptionString">An exception string.</param>
        public Pop3SendException(string exceptionString)
        {
            this.m_exceptionString = exceptionString;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="exceptionString">An exception string.</param>
        /// <param name="ex">An Exception.</param>
        public Pop3SendException(string exceptionString, Exception ex)
            : base(exceptionString, ex)
        {
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Works the same as the login exception, giving the stored string or null.
        /// </summary>
        public override string ToString()
        {
            return this.m_exceptionString;
        }
        #endregion
    }
}
