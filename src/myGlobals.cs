/*
 * Holds static values shared across the whole program; aircraftToLog selects the logger's output
 * file name and NL caches the platform's newline string.
 */
namespace TransponderReport
{
    public static class myGlobals
    {
        static public double lat_ref = 0;
        static public double lon_ref = 0;
        static public bool manualLatLog;
        static public int sourceRefLatLon = 0;
        static public string NL = System.Environment.NewLine;
        static public bool airSetDone = false;
        static public bool LoggingEnabled = false;
        static public bool formloadingComplete = false;
        static public string aircraftToLog = string.Empty;
    }
}
