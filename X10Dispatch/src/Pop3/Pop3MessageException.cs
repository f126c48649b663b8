/*
 * Carries a POP3 server reply line that did not start with "+OK". ToString returns only that
 * stored text, or null after the parameterless constructor, and Pop3Client copies it into its
 * login exception.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.ServiceProcess;

namespace Pop3
{
    public class Pop3MessageException:System.Exception
    {
        private string m_exceptionString;
         public Pop3MessageException():base()
		{
            m_exceptionString = null;
		}
        public Pop3MessageException(string exceptionString):base()
        {
            m_exceptionString = exceptionString;
        }
        public Pop3MessageException(string exceptionString, System.Exception ex):base(exceptionString,ex)
        {
            m_exceptionString = exceptionString;
        }
        public override string ToString()
        {
            return m_exceptionString;
        }
    }
}
