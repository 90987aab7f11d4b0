/*
 * Appends one error record to err.log and reports success as a bool instead of throwing. The
 * four-argument WriteError does all the writing. The two shorter overloads forward to it, passing
 * an empty info string or a null exception, so each part of the record is written only when it is
 * given.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace ChannelLibrary
{
    public class WriteToLog
    {
        /// <summary>
        /// Opens err.log relative to the process's current directory in append mode, so records
        /// build up across runs. ASCII encoding turns any non-ASCII character in names or messages
        /// into '?'. If opening or writing fails, the user sees a message box and the method
        /// returns false.
        /// </summary>
        public static bool WriteError(string className, string funcName,string additionalInfo, Exception e)
        {
            string fname;
            StreamWriter writer;

            fname = "err.log";

            try
            {
                writer = new StreamWriter(fname, true, Encoding.ASCII);

                writer.WriteLine("=======================" + DateTime.Now.ToLocalTime().ToString() + "=============");
                writer.WriteLine("Error in " + className + ", function : " + funcName);
                if (!string.IsNullOrEmpty(additionalInfo))
                {
                    writer.WriteLine("Aditional info :");
                    writer.WriteLine("\t" + additionalInfo);
                }
                // A null exception, as passed by the info-only overload, leaves just the header,
                // the "Error in" line, the optional info and the closing rule.
                if (e != null)
                {
                    writer.WriteLine("Message :");
                    writer.WriteLine("\t" + e.Message);
                    writer.WriteLine("---------");
                    writer.WriteLine("Stack trace:");
                    writer.WriteLine("\t" + e.StackTrace);
                    writer.WriteLine("---------");
                }
                writer.WriteLine("=======================");
                writer.Close();
            }
            catch (Exception x)
            {
                MessageBox.Show("cannot write to log"+ Environment.NewLine + x.Message);
                return false;
            }

            return true;
        }

        public static bool WriteError(string className, string funcName, Exception e)
        {
            return WriteToLog.WriteError(className, funcName, "", e);
        }
        public static bool WriteError(string className, string funcName, string additionalInfo)
        {
            return WriteToLog.WriteError(className, funcName, additionalInfo, null);

        }

    }
}
