/*
 * Gathers static helpers for the service. They set the current thread's date culture, resolve and
 * create working directories under the host or current directory, and read the caller's IP address
 * from the current WCF operation. They also add rows to a table of failed items and produce a
 * random four-digit one-time code. The logger depends on GetServiceExecutionDirectory to find its
 * log folder.
 */
using System;
using System.Text;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Web.Hosting;
using System.IO;
using System.Threading;
using System.Data;
using System.Net.Mail;

namespace ZENDAFEN
{
    internal static class ZENDAFENUtility
    {
        /// <summary>
        /// Sets the current thread to en-US with month-first dates, so dates formatted or parsed on
        /// this thread use MM/dd/yyyy. The short, long and full time patterns are 24-hour.
        /// </summary>
        internal static void SetThreadCulture()
        {
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
            // A DateTimeFormatInfo built with this constructor starts from invariant-culture
            // values, so day and month names and any pattern not set below come from the invariant
            // culture rather than from en-US.
            System.Globalization.DateTimeFormatInfo info = new System.Globalization.DateTimeFormatInfo();
            info.DateSeparator = "/";
            info.ShortDatePattern = "MM/dd/yyyy";
            info.ShortTimePattern = "HH:mm";
            info.LongTimePattern = "HH:mm:ss";
            info.FullDateTimePattern = "MM/dd/yyyy HH:mm:ss";

            culture.DateTimeFormat = info;

            // Only the calling thread is changed; other threads, including the logger's background
            // writes, keep their own culture.
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        /// <summary>
        /// The base is the application's physical path plus "\bin" when running under ASP.NET
        /// hosting, and otherwise the process's current directory. A subfolder is then appended
        /// according to pathType.
        /// </summary>
        internal static string GetServiceExecutionDirectory(ZENDAFENFilePath pathType)
        {
            string strPath = string.Empty;

            if (HostingEnvironment.ApplicationPhysicalPath != null)
            {
                strPath = HostingEnvironment.ApplicationPhysicalPath + "\\bin";
            }
            else
            {
                strPath = Directory.GetCurrentDirectory();
            }          
            // Application, and any value without a case, returns the base path unchanged.
            switch (pathType)
            {
                case ZENDAFENFilePath.Reports:
                    {
                        strPath += "\\Reports";
                        break;
                    }
                case ZENDAFENFilePath.UpdateStructure:
                    {
                        strPath += "\\UpdateStructure";
                        break;
                    }
                case ZENDAFENFilePath.Resource:
                    {
                        strPath += "\\Resource";
                        break;
                    }
                case ZENDAFENFilePath.Configuration:
                    {
                        strPath += "\\Configuration";
                        break;
                    }
                case ZENDAFENFilePath.Temp:
                    {
                        strPath += "\\Temp";
                        break;
                    }

                case ZENDAFENFilePath.Backup:
                    {
                        strPath += "\\Backup";
                        break;
                    }

                case ZENDAFENFilePath.Help:
                    {
                        strPath += "\\Help";
                        break;
                    }
                case ZENDAFENFilePath.XMLSchema:
                    {
                        strPath += "\\XMLSchema";
                        break;
                    }
                case ZENDAFENFilePath.ImportLog:
                    {
                        strPath += "\\ImportLog";
                        break;
                    }
                case ZENDAFENFilePath.ServiceLog:
                    {
                        strPath += "\\mllogs";
                        break;
                    }
                case ZENDAFENFilePath.HtmlMails:
                    {
                        strPath += "\\mailhtml";
                        break;
                    }
                case ZENDAFENFilePath.ImportExcelFormat:
                    {
                        strPath += "\\ImportFormat";
                        break;
                    }
                case ZENDAFENFilePath.docLink:
                    {
                        string strPath1 = string.Empty;

                       
                            // This fixed absolute path is used when it exists; otherwise docLink
                            // falls back to an ABDocLink folder under the base path.
                            strPath1 = @"D:\ABPublish\Solution\ABDocLink";
                        
                            if (!Directory.Exists(strPath1))
                            {
                                strPath1 = strPath + "\\ABDocLink";
                            }

                            strPath = strPath1;
                       
                        break;
                    }
                case ZENDAFENFilePath.WindowsTemp:
                    {
                        // WindowsTemp discards the base path and uses the user's temp directory.
                        strPath = Path.GetTempPath();
                        break;
                    }
                    
                case ZENDAFENFilePath.Application:
                    {
                        break;
                    }            

            }

            // A failure to create the directory is swallowed, so the path is returned even if it
            // does not exist, and the caller's later file access is where the error shows up.
            if (!Directory.Exists(strPath))
            {

                try
                {
                    Directory.CreateDirectory(strPath);
                }
                catch (Exception) { }


            }

            return strPath;

        }     
    
        internal static string GetIPAddress()
        {
            try
            {
                // Works only inside a WCF operation; any failure, such as having no current
                // OperationContext, makes the method return an empty string.
                return ((RemoteEndpointMessageProperty)OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name]).Address;

            }
            catch (Exception)
            {
                return "";
            }
        }
        internal static void AddInFail(DataTable dtFailed, int seq, string description, string reason)
        {
            if (dtFailed == null)
                dtFailed = new DataTable();
            // The three columns are added only when the table has none, so the first call sets the
            // schema and later calls only add rows. Columns added without a type hold strings.
            if (dtFailed.Columns.Count == 0)
            {
                dtFailed.Columns.Add("Seq");
                dtFailed.Columns.Add("Description");
                dtFailed.Columns.Add("Reason");
            }
            DataRow dr = dtFailed.NewRow();
            // Seq is stored one-based: a zero-based index of 0 is recorded as 1.
            dr["Seq"] = seq + 1;
            dr["Description"] = description;
            dr["Reason"] = reason;
            dtFailed.Rows.Add(dr);
        }

        internal static string GenerateOTP()
        {
            using (System.Security.Cryptography.RNGCryptoServiceProvider numGen = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                byte[] bytes = new byte[4];
                numGen.GetBytes(bytes);
                uint value = BitConverter.ToUInt32(bytes, 0);
                // value % 8888 falls in 0..8887, and adding 1111 gives 1111..9998, so the code
                // always has four digits; for example, a value of 10000 gives 10000 % 8888 = 1112,
                // and 1112 + 1111 = 2223.
                return (1111 + value % (9999 - 1111)).ToString();
            }
        }
    }
}
