using System;

namespace TransponderReport
{
    /// <summary>
    /// One aircraft as myDecode fills it from its frames; MainForm.aircraftList holds one per ICAO
    /// address, and the aircraft table shows its properties as columns.
    /// </summary>
    public class Aircraft
    {
        public string Icao { get; set; }
        public string Country { get; set; }
        public string Df { get; set; }
        public string ICOAFrame { get; set; }
        public string FlightStatus { get; set; }
        public string Squawk { get; set; }
        public string CA { get; set; }
        public string CallSign { get; set; }
        public string EmitterCategory { get; set; }
        public string Speed { get; set; }
        public string Heading { get; set; }
        public string groundHeadingStatus { get; set; }
        public string VSI { get; set; }
        public string GeoCode { get; set; }
        /// <summary>
        /// From the reference position to GeoCode, in the unit chosen on the main window; filled
        /// by the table's refresh, empty while GeoCode holds no position.
        /// </summary>
        public string Distance { get; set; }
        public string Altitude { get; set; }
        public string SS { get; set; }
        public string NICsb { get; set; }
        public string NIC { get; set; }
        public string Rc { get; set; }
        public string SDA { get; set; }
        public string SIL { get; set; }
        public string SILs { get; set; }
        public string MOPSVer { get; set; }
        public string HRD { get; set; }
        public string NACp { get; set; }
        public string NICa { get; set; }
        public string TAOC { get; set; }
        public string PosFrameOdd { get; set; }
        public string PosFrameEven { get; set; }
        public string PosFrame1TimeOdd { get; set; }
        public string PosFrame2TimeEven { get; set; }
        public int msgCount { get; set; }
        public DateTime timeStamp { get; set; }
        public DateTime PosFrame1TimeStamp { get; set; }
        public DateTime PosFrame2TimeStamp { get; set; }
    }
}
