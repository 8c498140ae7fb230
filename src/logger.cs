/*
 * Appends messages as rows of a CSV file in a Transponder Reports folder under the user's
 * documents folder, one file per aircraft named from myGlobals.aircraftToLog. A new file gets a
 * header row first, an optional timestamp becomes the first column, and any exception is swallowed
 * so a failed write never reaches the caller.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace TransponderReport
{
    public static class logger
    {
        public static string GetReportPath()
        {
            // Creating a folder that already exists does nothing, so repeated calls just return
            // the same path.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Transponder Reports\");
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Transponder Reports\";
        }

        public static void LogMessageToFile(string msg, bool autoNewLine = true, bool timeStamp = false)
        {
            StreamWriter sw = null;

            try
            {
                // trap and remove any blank lines being sent to here from anywhere in the program
                if (msg.Length < 1)
                {
                    Console.WriteLine("Blank line removed by logger");
                    return;
                }

                // For aircraftToLog "ABC" the path ends in Transponder Reports\ABC_message.csv.
                string reportPath = GetReportPath() + myGlobals.aircraftToLog + "_message.csv";

                // Write to the file:
                // Date/Time(,)Message
                if(!File.Exists(reportPath))
                {
                    // The header row is written only when the file is new, so it appears once at
                    // the top.
                    sw = File.AppendText(reportPath);
                    sw.WriteLine("Date Time,ICAO,DF,Message,Data,Data,Data,Data,Data,Data");
                }
                else
                {
                    sw = File.AppendText(reportPath);
                }

                if (timeStamp)
                {
                    msg = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "," + msg;
                }
                if (autoNewLine)
                {
                    sw.WriteLine(msg);
                }
                else
                {
                    // Without a newline, several calls can build up one CSV row.
                    sw.Write(msg);
                }

            }
            catch
            {
            }
            finally
            {
                // Closing flushes the text and releases the file so the next call can append to
                // it.
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }
    }
}
