/*
 * Sends plain-text alert mail through System.Web.Mail, either to an open SMTP server or to one
 * that needs a login. Both methods build a MailMessage, point the static SmtpMail.SmtpServer at
 * the given host and send. Any exception is caught and written to the main form's status log
 * instead of reaching the caller.
 */
using System;
using System.Web;

namespace X10Dispatch
{
    public class EmailComponent
    {
        
        public EmailComponent()
        {
            
        }

        /// <summary>
        /// No login is sent, so this fits only a server that accepts mail without authentication.
        /// </summary>
        private void SendEmail(string DestEmail, string ReturnAddress, string AlertSubject, string AlertMessage, string SMTPserver)
        {
            try
            {
                System.Web.Mail.MailMessage message = new System.Web.Mail.MailMessage();
                message.To = DestEmail;
                message.From = ReturnAddress;
                message.Subject = AlertSubject;
                message.Body = AlertMessage;
                // SmtpServer is static, so this host stays set for every later SmtpMail.Send in
                // the process until another call changes it.
                System.Web.Mail.SmtpMail.SmtpServer = SMTPserver;
                System.Web.Mail.SmtpMail.Send(message);
            }
            catch (Exception ex)
            {
                // Because the error is only logged, the caller cannot tell a failed send from a
                // successful one.
                fMain.Whiteboard.fMainInstance.LogStatus("Error in SendEmail() : " + ex.Message);
            }
        }
        /// <summary>
        /// Sends e-mail from a server that requires username and password to authenticate.
        /// </summary>
        /// <param name="DestEmail">To address. May be a list of comma separated.</param>
        /// <param name="ReturnAddress">From address.</param>
        /// <param name="AlertSubject">Email Subject.</param>
        /// <param name="AlertMessage">Email Message.</param>
        /// <param name="SMTPserver">SMTP server hostname/IP address.</param>
        /// <param name="Username">Login name.</param>
        /// <param name="Password">Login password.</param>
        private void SendEmailAuth(string DestEmail, string ReturnAddress, string AlertSubject, string AlertMessage, string SMTPserver, string Username, string Password)
        {
            try
            {
                System.Web.Mail.MailMessage message = new System.Web.Mail.MailMessage();
                message.To = DestEmail;
                message.From = ReturnAddress;
                message.Subject = AlertSubject;
                message.Body = AlertMessage;
                // These CDO configuration fields turn on basic SMTP authentication with the given
                // login; without them the server sees an anonymous sender.
                message.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", "1");
                message.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", Username);
                message.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", Password);
                System.Web.Mail.SmtpMail.SmtpServer = SMTPserver;
                System.Web.Mail.SmtpMail.Send(message);
            }
            catch (Exception ex)
            {
                fMain.Whiteboard.fMainInstance.LogStatus("Error in SendEmailAuth() : " + ex.Message);
            }
        }
    }
}
