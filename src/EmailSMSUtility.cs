/*
 * Sends OTP and general SMS through an HTTP gateway, and sends e-mail either through a JSON relay
 * service or directly over SMTP. Each sender reads the general configuration through
 * FCMRIDataService.Display_GeneralConfiguration on every call. In that configuration, sms_url
 * picks the gateway URL template and email_config supplies the SMTP host, port and login. A
 * non-blank mail_server_ip routes SendGenericEmail to SendEmailAsync and postData instead of
 * SmtpClient. MailDetail carries one message, and validateEmailID moves CC and BCC into To when To
 * is blank, before the mail is built. Failures come back as an empty string or false rather than
 * as an error object.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.IO;
using System.Web;
using System.Text;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace ZENDAFEN
{
    public static class EmailSMSUtility
    {
        #region SMS SENDING UTILITY

        /// <summary>
        /// Returns the generated OTP when the SMS goes out and an empty string otherwise, so
        /// callers should treat empty as a failed send. Without a message the SMS is the OTP alone.
        /// </summary>
        internal static string SendOTP(string cell_no, string message = "<OTP>")
        {
            #region SANITIZATION

            // return if cell_no is null or empty
            if (String.IsNullOrWhiteSpace(cell_no))
            {
                return String.Empty;
            }

            #endregion

            // Generate OTP String
            string otp_str = ZENDAFENUtility.GenerateOTP();

            // Inject OTP message in OTP format messages
            message = message.Replace("<OTP>", otp_str);

            // URL Encode / Escape Symbols before Sending
            message = HttpUtility.UrlEncode(message);

            // SEND GENERIC SMS

            if (!SendGenericSMS(cell_no, message))
            {
                return String.Empty;
            }

            // The raw OTP string is returned, not the URL-encoded message that was sent.
            return otp_str;
        }

        /// <summary>
        /// Substitutes the number and the already URL-encoded text into the gateway template and
        /// issues a request with caching turned off. The check counts characters, not digits:
        /// "98765432" (8 characters) returns false before any request is made.
        /// </summary>
        internal static bool SendGenericSMS(string cell_no, string sms_message)
        {
            #region SANITIZATION

            // return if cell_no & message are null or empty OR cell_no is less than 10 Digits
            if (String.IsNullOrWhiteSpace(cell_no) || cell_no.Length < 10 || String.IsNullOrWhiteSpace(sms_message))
            {
                return false;
            }

            #endregion

            // SMS URL Template
            string sms_url = String.Empty;

            // Retrieve ZENDAFENGeneralConfigInfo
            ZENDAFENGeneralConfigInfo objZENDAFENGeneralConfigInfo = FCMRIDataService.Display_GeneralConfiguration(null);
            // A missing configuration and a blank sms_url both fall back to the built-in template.
            if (objZENDAFENGeneralConfigInfo != null && !String.IsNullOrWhiteSpace(objZENDAFENGeneralConfigInfo.sms_url))
            {
                // Use SMS URL from Database
                sms_url = objZENDAFENGeneralConfigInfo.sms_url;
            }
            else
            {
                // Use Hard-Coded URL
                sms_url = "http://www.perfectbulksms.com/Sendsmsapi.aspx?USERID=<SMS_USER_ID>&PASSWORD=<SMS_PASSWORD>&SENDERID=<SMS_SENDER_ID>&TO=<AB_NUMBER>&MESSAGE=<AB_MESSAGE>";
            }

            // Send SMS Now

            try
            {
                // Create HTTP Request
                HttpWebRequest requestObj = (HttpWebRequest)WebRequest.Create(sms_url.Replace("<AB_MESSAGE>", sms_message).Replace("<AB_NUMBER>", cell_no));

                // set caching level
                requestObj.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);

                // get response & Close
                ((HttpWebResponse)requestObj.GetResponse()).Close();

                // True means GetResponse returned without throwing; the response body is never
                // read, and closing the response releases the connection.
                return true;
            }
            catch (Exception)
            {
                // Any failure is reported as false, whether it is a malformed template URL, a
                // network error or an error status that HttpWebRequest raises.
                return false;
            }
        }

        #endregion

        #region EMAIL SENDING UTILITY

        /// <summary>
        /// Builds a MailDetail with no display name and no CC or BCC, then routes it. A non-blank
        /// mail_server_ip goes to SendEmailAsync, and anything else goes to SendEmail. The result
        /// is true once email_config exists; the chosen sender's own result is not used.
        /// </summary>
        internal static bool SendGenericEmail(string email, string subject, string message)
        {
            ZENDAFENGeneralConfigInfo objZENDAFENGeneralConfigInfo = FCMRIDataService.Display_GeneralConfiguration(null);
            if (objZENDAFENGeneralConfigInfo == null || objZENDAFENGeneralConfigInfo.email_config == null)
            {
                return false;
            }

            MailDetail mail_detail = new MailDetail();
            mail_detail.emailAddressTo = email;
            mail_detail.emailfromDisplayName = "";
            mail_detail.name = "";
            mail_detail.strMessage = message;
            mail_detail.strSubject = subject;

            // With CC and BCC empty here, a blank email stays blank.
            mail_detail.validateEmailID();

            if (!String.IsNullOrWhiteSpace(objZENDAFENGeneralConfigInfo.email_config.mail_server_ip))
            {
                SendEmailAsync(mail_detail);
            }
            else
            {
                SendEmail(mail_detail);
            }

            return true;
        }

        internal static bool SendGenericEmailAndSMS(string cell_no, string email, string subject, string message, bool send_sms, bool send_email)
        {
            // Each channel is tried only when its flag is set. The result is true when at least
            // one of them succeeds.
            // The text is URL-encoded for the gateway's query, as SendOTP does.
            bool sms_sent = send_sms && SendGenericSMS(cell_no, HttpUtility.UrlEncode(message));
            bool email_sent = send_email && SendGenericEmail(email, subject, message);

            return sms_sent || email_sent;
        }

        /// <summary>
        /// POSTs dataString as UTF-8 JSON to async_service_url + "/ABasyncService/" + apiurl with a
        /// 30-second timeout and returns the response body. For example, a mail_server_ip value and
        /// "SendEmail" give "&lt;mail_server_ip&gt;/ABasyncService/SendEmail". Exceptions are
        /// swallowed and leave output empty, so an empty result cannot tell a failure from an empty
        /// reply.
        /// </summary>
        private static string postData(string async_service_url, string apiurl, string dataString)
        {
            string uri = async_service_url + "/ABasyncService/" + apiurl;
            string output = String.Empty;

            WebResponse httpWebResponse = null;
            Stream objStream = null;

            try
            {
                byte[] data = Encoding.UTF8.GetBytes(dataString);

                WebRequest httpWebRequest = WebRequest.Create(uri);
                httpWebRequest.Timeout = 30000;
                httpWebRequest.ContentType = "application/json; charset=UTF-8";
                httpWebRequest.Method = "POST";
                // ContentLength is the UTF-8 byte count, not the character count, so non-ASCII
                // text such as "é" (2 bytes) still matches the body that is written.
                httpWebRequest.ContentLength = data.Length;

                objStream = httpWebRequest.GetRequestStream();
                objStream.Write(data, 0, data.Length);
                // The body stream must be closed before GetResponse so the request is complete.
                // The finally block closes it again, which covers an exception thrown during
                // Write.
                objStream.Close();

                httpWebResponse = httpWebRequest.GetResponse();

                if (httpWebResponse != null)
                {
                    using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                    {
                        output = streamReader.ReadToEnd();
                    }
                }
            }
            catch (Exception)
            { }
            finally
            {
                if (objStream != null)
                {
                    objStream.Close();
                }
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                }
            }

            return output;
        }
        

        /// <summary>
        /// Packs the SMTP settings, recipients, bodies and attachments into one JSON object, and
        /// the relay at mail_server_ip does the actual sending. Returns true once the post has been
        /// attempted, whatever postData gets back.
        /// </summary>
        internal static bool SendEmailAsync(MailDetail mail_detail)
        {
            ZENDAFENGeneralConfigInfo objZENDAFENGeneralConfigInfo = FCMRIDataService.Display_GeneralConfiguration(null);
            if (objZENDAFENGeneralConfigInfo == null || objZENDAFENGeneralConfigInfo.email_config == null)
            {
                return false;
            }

            // Stays null only when both attachment lists on the MailDetail are null. MailDetail
            // creates both lists empty but non-null, so normally an empty list is built and sent.
            List<AttachmentInfo> lstAttachmentForEmail = null;

            if (mail_detail.lstAttachmentPaths != null)
            {
                if (lstAttachmentForEmail == null)
                {
                    lstAttachmentForEmail = new List<AttachmentInfo>();
                }

                foreach (string attachmentPath in mail_detail.lstAttachmentPaths)
                {
                    // Files are read from disk here, so the relay receives bytes rather than
                    // paths. Blank and missing paths are dropped.
                    if (!String.IsNullOrWhiteSpace(attachmentPath) && File.Exists(attachmentPath))
                    {
                        bool sizeExceeded;
                        byte[] fileData = ABConvert.FileToByteArray(attachmentPath, ABConvert.MaxArrayLength, out sizeExceeded);

                        // Only files that ABConvert.FileToByteArray reads with sizeExceeded false
                        // and non-null data are attached. Anything else is skipped without notice.
                        if (!sizeExceeded && fileData != null)
                        {
                            // Only the file name travels with the data, not its directory.
                            lstAttachmentForEmail.Add(new AttachmentInfo(Path.GetFileName(attachmentPath), fileData));
                        }
                    }
                }
            }

            if (mail_detail.lstAttachmentData != null)
            {
                if (lstAttachmentForEmail == null)
                {
                    lstAttachmentForEmail = new List<AttachmentInfo>();
                }

                foreach (AttachmentInfo attachmentItem in mail_detail.lstAttachmentData)
                {
                    if (attachmentItem != null)
                    {
                        // In-memory attachments follow the file-based ones in list order, and null
                        // entries are skipped.
                        lstAttachmentForEmail.Add(attachmentItem);
                    }
                }
            }

            dynamic jsonobj = new JObject();
            jsonobj.smtp_client_host = objZENDAFENGeneralConfigInfo.email_config.smtp_host;
            jsonobj.smtp_client_port = objZENDAFENGeneralConfigInfo.email_config.smtp_port;
            // The sender address doubles as the SMTP user name, as in the NetworkCredential that
            // SendEmail uses.
            jsonobj.smtp_client_user_name = objZENDAFENGeneralConfigInfo.email_config.email_from;
            jsonobj.smtp_client_password = objZENDAFENGeneralConfigInfo.email_config.email_Password;
            jsonobj.email_from_name = mail_detail.emailfromDisplayName;
            jsonobj.email_to_address = mail_detail.emailAddressTo;
            jsonobj.email_to_cc = mail_detail.cc;
            jsonobj.email_to_bcc = mail_detail.bcc;
            jsonobj.mail_subject = mail_detail.strSubject;
            jsonobj.mail_body = mail_detail.strMessage;
            // htmlstring is forwarded with its AbLt-style tokens untouched. SendEmail decodes
            // those tokens itself before sending.
            jsonobj.htmlstring = mail_detail.htmlstring;
            // The attachment JSON is embedded as raw JSON instead of as a string, so the text
            // values keep their escapes and the relay can parse them.
            jsonobj.attachments = JToken.Parse(ABConvert.ClassToJson(lstAttachmentForEmail));
            string str = jsonobj.ToString(Formatting.None);
            // Escaped CRLF line breaks are sent as \n.
            str = str.Replace("\\r\\n", "\\n");

            // The relay's reply is discarded.
            postData(objZENDAFENGeneralConfigInfo.email_config.mail_server_ip, "SendEmail", str);
            return true;
        }

        /// <summary>
        /// Builds a MailMessage from the configuration and the MailDetail and sends it with
        /// SmtpClient, without SSL, using email_from and email_Password as the login. Errors while
        /// building the message return false after disposing the message, the client and the HTML
        /// view. Send errors also return false, and the finally block does the cleanup.
        /// </summary>
        internal static bool SendEmail(MailDetail mail_detail)
        {
            #region ERP GENERATED EMAIL SETTING & SENDING

            ZENDAFENGeneralConfigInfo objZENDAFENGeneralConfigInfo = FCMRIDataService.Display_GeneralConfiguration(null);
            if (objZENDAFENGeneralConfigInfo == null || objZENDAFENGeneralConfigInfo.email_config == null)
            {
                return false;
            }

            SmtpClient objsmtp = new SmtpClient();
            MailMessage mail = new MailMessage();
            AlternateView htmlView = null;

            try
            {
                // settings for email

                // handle authentication 
                objsmtp.Credentials = CredentialCache.DefaultNetworkCredentials;
                // The login actually used is the NetworkCredential assigned after the port, which
                // replaces these default credentials.
                objsmtp.UseDefaultCredentials = false;

                objsmtp.Host = objZENDAFENGeneralConfigInfo.email_config.smtp_host;
                objsmtp.Port = ABConvert.ToInt32(objZENDAFENGeneralConfigInfo.email_config.smtp_port);
                objsmtp.EnableSsl = false;
                objsmtp.Credentials = new NetworkCredential(objZENDAFENGeneralConfigInfo.email_config.email_from, objZENDAFENGeneralConfigInfo.email_config.email_Password);

                // A malformed email_from makes MailAddress throw, and the catch below turns that
                // into false.
                MailAddress fromAddress = new MailAddress(objZENDAFENGeneralConfigInfo.email_config.email_from, mail_detail.emailfromDisplayName);

                // To may be a comma-separated list (see validateEmailID).
                mail = new MailMessage();
                mail.From = fromAddress;
                // An empty To makes Add throw, so with To, CC and BCC all blank the method returns
                // false here.
                mail.To.Add(mail_detail.emailAddressTo);
                mail.Subject = mail_detail.strSubject;


                if (!String.IsNullOrWhiteSpace(mail_detail.htmlstring))
                {
                    // The tokens AbLt, AbGt, AbDoubleQt and AbDoubleColun turn back into <, >, "
                    // and :, so "AbLtbAbGtHiAbLt/bAbGt" becomes "<b>Hi</b>". The decoded text
                    // overwrites htmlstring on the caller's MailDetail, and the HTML goes in as an
                    // alternate view while Body stays empty.
                    mail_detail.htmlstring = mail_detail.htmlstring.Replace("AbLt", "<").Replace("AbGt", ">").Replace("AbDoubleQt", "\"").Replace("AbDoubleColun", ":");
                    mail.IsBodyHtml = true;
                    mail.SubjectEncoding = Encoding.UTF8;
                    htmlView = AlternateView.CreateAlternateViewFromString(mail_detail.htmlstring, null, "text/html");
                    mail.AlternateViews.Add(htmlView);
                }
                else
                {
                    mail.IsBodyHtml = true;// TRUE FOR HTML & FALSE FOR TEXT
                    // Plain messages get the same token decoding and are still marked as HTML.
                    mail.Body = mail_detail.strMessage.Replace("AbLt", "<").Replace("AbGt", ">").Replace("AbDoubleQt", "\"").Replace("AbDoubleColun", ":");
                }

                if (!String.IsNullOrWhiteSpace(mail_detail.cc))
                {
                    string[] multiemailid_for_cc = mail_detail.cc.Split(',');
                    foreach (string mailcc in multiemailid_for_cc)
                    {
                        mail.CC.Add(new MailAddress(mailcc));
                    }
                }


                if (!String.IsNullOrWhiteSpace(mail_detail.bcc))
                {
                    string[] multiemailid_for_bcc = mail_detail.bcc.Split(',');
                    foreach (string mailbcc in multiemailid_for_bcc)
                    {
                        mail.Bcc.Add(new MailAddress(mailbcc));
                    }
                }
            }
            catch (Exception)
            {
                if (mail != null)
                {
                    // This cleanup matches the finally block that runs after the send.
                    objsmtp.Credentials = CredentialCache.DefaultNetworkCredentials;
                    mail.Attachments.Dispose();
                    mail.AlternateViews.Dispose();
                    mail.Dispose();
                    mail = null;
                }
                objsmtp.Dispose();
                if (htmlView != null)
                {
                    htmlView.Dispose();
                }
                // Error in SMTP Server setting or Email ID MOrder
                return false;
            }

            try
            {
                //Sent the Message  
                objsmtp.Timeout = 30000;
                // Send is synchronous and gives up after the 30000 ms Timeout set just before it.
                objsmtp.Send(mail);
            }
            catch (Exception)
            {
                // Error in SMTP Sending Email 
                return false;
            }
            finally
            {
                // The finally block runs after both a failed send and a successful one, so the
                // cleanup happens once either way.
                if (mail != null)
                {
                    objsmtp.Credentials = CredentialCache.DefaultNetworkCredentials;
                    mail.Attachments.Dispose();
                    mail.AlternateViews.Dispose();
                    mail.Dispose();
                    mail = null;
                }
                objsmtp.Dispose();
                if (htmlView != null)
                {
                    htmlView.Dispose();
                }
            }

            return true;

            #endregion
        }

        #region PROPERTIES

        /// <summary>
        /// Holds one outgoing message: recipients as comma-separated strings, a text body and an
        /// optional HTML body, and attachments given either as file paths or as in-memory
        /// AttachmentInfo items.
        /// </summary>
        public class MailDetail
        {
            public string emailAddressTo = String.Empty;
            public string emailfromDisplayName = String.Empty;
            public string strSubject = String.Empty;
            public string strMessage = String.Empty;
            public List<string> lstAttachmentPaths = new List<String>();
            public List<AttachmentInfo> lstAttachmentData = new List<AttachmentInfo>();
            public string linkpath = String.Empty;
            public string cc = String.Empty;
            public string bcc = String.Empty;
            public string name = String.Empty;
            public string htmlstring = String.Empty;

            public void validateEmailID()
            {
                // In case to is blank, We manually assign CC & BCC @ Erp Level To Address
                if (String.IsNullOrWhiteSpace(emailAddressTo))
                {
                    if (!String.IsNullOrWhiteSpace(cc))
                    {
                        emailAddressTo = emailAddressTo + cc + ",";
                    }
                    if (!String.IsNullOrWhiteSpace(bcc))
                    {
                        emailAddressTo = emailAddressTo + bcc + ",";
                    }

                    if (!String.IsNullOrWhiteSpace(emailAddressTo))
                    {
                        emailAddressTo = emailAddressTo.Remove(emailAddressTo.Length - 1);
                    }

                    cc = "";
                    bcc = "";
                }

            }
        }
        #endregion

        #endregion
    }
}
