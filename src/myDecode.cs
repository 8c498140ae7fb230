/*
 * Decodes Mode S and ADS-B frames given as hex text and records the results in the shared aircraft
 * table MainForm.aircraftList, keyed by the hex address. doADSBDecode strips line delimiters,
 * turns the hex into a string of '0' and '1' characters, reads the five-bit downlink format and
 * picks branches by format and frame length. Each branch first calls identICAO, which creates or
 * refreshes the aircraft entry, and then writes the decoded fields into that entry. Positions need
 * an odd and an even frame stored on the aircraft between calls, and surface positions also need
 * the reference latitude and longitude in myGlobals, which the first airborne fix can set. Log
 * lines are written only for the address in myGlobals.aircraftToLog.
 */
using System;
using System.Linq;

namespace TransponderReport
{
    /// <summary>
    /// Holds no state of its own: everything it remembers between frames lives in
    /// MainForm.aircraftList and myGlobals. Bit offsets in the helpers are 0-based indexes into the
    /// binary frame string, so bit 32 is the 33rd character.
    /// </summary>
    static class myDecode
    {
        //Do all the decoding here....

        public static string doADSBDecode(string frameString)
        {
            // Stays empty unless the decode reaches its end, so any exception gives the caller an
            // empty string.
            string retString = string.Empty;

            // Every exception is swallowed here. Aircraft fields written before the failing step
            // stay updated, so a frame can be half applied.
            try
            {
                // Only ';', CR and LF are removed. Any other non-hex character makes the hex
                // conversion throw, and the whole frame is dropped by the catch below.
                frameString = frameString.Replace(";", "").Replace("\r", "").Replace("\n", "");

                //convert frame string to binary string   
                string binFrame = hexStringToBinaryString(frameString);

                //determine Downlink Format (DF)
                string strDF = getDFCode(binFrame);

                // Set only by branches that keep identICAO's result. Formats 0, 2, 3, 22, 29 and
                // 31 discard it, so their returned text shows an empty address.
                string icao = string.Empty;

                // A 56-bit frame is 14 hex digits. Here the aircraft is only registered or
                // refreshed, and the log marks the format as not implemented.
                if (strDF=="0" && binFrame.Length==56)
                {
                    identICAO(strDF, frameString, true);
                }


                // Unlike most branches there is no length test, so any frame whose first five bits
                // give 2 or 3 refreshes an aircraft entry.
                if (strDF =="2" || strDF=="3") //Squitter from other aircraft
                {
                    identICAO(strDF, frameString, true);
                }

                //*******DF==4
                if (strDF == "4" && binFrame.Length == 56)
                {
                    // autoNewLine is false, so the frame header written by identICAO is followed
                    // on the same log line by this branch's text, which starts with a comma.
                    icao=identICAO(strDF, frameString, false, false);
                    // Indexing the table is safe here because identICAO has just created the entry
                    // if it was missing.
                    MainForm.aircraftList[icao].FlightStatus = getFlightStatusDF4(binFrame);
                    if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
                    {
                        logger.LogMessageToFile(",Flight Status:" + MainForm.aircraftList[icao].FlightStatus, true, false);
                    }
                }

                //*******Identify Squawk DF=5
                if (strDF == "5" && binFrame.Length == 56)
                {
                    // A DF5 frame has no type code; these are simply the bits at 32-36, the top of
                    // the address/parity field, and are only written to the log.
                    int tcInt = getTCCode(binFrame);

                    // getSquawk reads the hex text, not the bit string, and takes its digits from
                    // bytes 2 and 3.
                    icao = identICAO(strDF, frameString, false, false);
                    if (getSquawk(frameString).Length == 4)
                    {
                        MainForm.aircraftList[icao].Squawk = getSquawk(frameString);
                    }
                    if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
                    {
                        logger.LogMessageToFile(",TC:" + tcInt + ",Squawk:" + MainForm.aircraftList[icao].Squawk, true, false);
                    }
                }

                //*******ALL ACALL DF=11
                if (strDF == "11" && binFrame.Length == 56)
                {
                    // The DF11 capability bits sit in the same position (bits 5-7) as in the
                    // extended squitter, so decodeCA serves both.
                    icao = identICAO(strDF, frameString, false, false);
                    string caStr = decodeCA(binFrame);
                    if (caStr.Length >= 1)
                    {
                        // The prefix records which format supplied the capability text, because
                        // the DF17/18 branch writes the same field.
                        MainForm.aircraftList[icao].CA = "DF11 -> " + caStr;
                    }
                    if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
                    {
                        logger.LogMessageToFile(",CA:" + MainForm.aircraftList[icao].CA.Replace(",", " "), true, false);
                    }
                }

                //*******EXTENDED SQUITTER DF=17, CAP1391 =18 
                if ((strDF == "17" || strDF == "18") && binFrame.Length == 112)
                {
                    // A 112-bit frame is 28 hex digits. Both format 17 and format 18 take this
                    // path and share the same type code handling.
                    icao = identICAO(strDF, frameString, false, false);
                    // The type code is the first five bits of the 56-bit message field that starts
                    // at bit 32, so its value is 0-31.
                    int tcInt = getTCCode(binFrame);

                    if (tcInt >= 1 && tcInt <= 4) //Aircraft identifcation
                    {

                        string callSignStr = getCallSign(binFrame);
                        // getCallSign drops fill and unmapped characters first, so a call sign of
                        // two characters or fewer leaves the stored one unchanged.
                        if (callSignStr.Length > 2)
                        {
                            MainForm.aircraftList[icao].CallSign = callSignStr;
                        }

                        string caStr = decodeCA(binFrame);
                        if (caStr.Length >= 1)
                        {
                            MainForm.aircraftList[icao].CA = "DF" + strDF + " -> " + caStr;
                        }

                        // Type codes 1 and 2 give text such as "TC: 2 EC: 0", which passes the
                        // length test and is stored like the table entries.
                        string emitterCatStr =decodeEmitterCat(binFrame, tcInt);
                        if(emitterCatStr.Length>=2)
                        {
                            MainForm.aircraftList[icao].EmitterCategory = decodeEmitterCat(binFrame, tcInt);
                        }
                      
                        if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
                        {
                            logger.LogMessageToFile(",TC:" + tcInt + ",CallSign:" + callSignStr +
                                                    ",CA:" + caStr.Replace(",", " ") + ",EC:" + emitterCatStr, true, false);
                        }

                    }
                    else if (tcInt >= 5 && tcInt <= 8) //Surface position
                    {
                        // Surface speed is kept as band text such as "2kt - 15kt Gnd", not as a
                        // number.
                        string spdStr = getMovement(binFrame);
                        MainForm.aircraftList[icao].Speed = spdStr;

                        string headingStatus = getGrndHeadingStatus(binFrame);
                        MainForm.aircraftList[icao].groundHeadingStatus = headingStatus;
                        // An empty heading means bit 44 marked the heading invalid. The " Gnd"
                        // suffix tells this heading apart from the airborne one set by the TC19
                        // branch.
                        string headingStr = getGrndHeading(binFrame);
                        if (headingStr == "")
                        {
                            MainForm.aircraftList[icao].Heading = "No Data";
                        }
                        else
                        {
                            MainForm.aircraftList[icao].Heading = headingStr + " Gnd";
                        }

                        // Before the reference position is set, getGeocodeGround returns its error
                        // text. That text is longer than six characters and is stored as the
                        // GeoCode; an empty result keeps the last position.
                        string geoCodeStr = getGeocodeGround(binFrame, icao);
                        if (geoCodeStr.Length > 6)
                        {
                            MainForm.aircraftList[icao].GeoCode = geoCodeStr;
                        }
                        if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
                        {
                            logger.LogMessageToFile(",TC:" + tcInt + ",Gnd Speed: " + spdStr + ",Heading:" + headingStr + ",Geocode:" + geoCodeStr.Replace(",", " "), true, false);
                        }
                    }
                    else if (tcInt >= 9 && tcInt <= 18) //Airborne position, Baro Altitude
                    {

                        //Surveillance Status
                        string ssStr = getSurveillanceStatus(binFrame);
                        // getSurveillanceStatus always returns text for a two-bit field, so this
                        // test only guards against an empty result.
                        if (ssStr.Length >= 1)
                        {
                            MainForm.aircraftList[icao].SS = ssStr;
                        }

                        // NICsb is stored before getNIC because getNIC reads it back from the
                        // entry. For example, TC 11 with NICsb "1" gives NIC 9, which decodeNic
                        // turns into "< 74 m".
                        MainForm.aircraftList[icao].NICsb = getNICsb(binFrame);
                        int nicInt = getNIC(tcInt, MainForm.aircraftList[icao].NICsb);
                        MainForm.aircraftList[icao].NIC = nicInt.ToString();

                        MainForm.aircraftList[icao].Rc = decodeNic(nicInt);

                        // Even and odd position frames are paired inside getGeocodeAir through
                        // fields on the aircraft entry, so most calls return "" until both halves
                        // are fresh.
                        string geoCodeStr = getGeocodeAir(binFrame, icao);
                        if (geoCodeStr.Length > 6)
                        {
                            MainForm.aircraftList[icao].GeoCode = geoCodeStr;
                        }

                        MainForm.aircraftList[icao].Altitude = decodeAltitude(binFrame);
                        if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
                        {
                            logger.LogMessageToFile(",TC:" + tcInt + ",SS:" + ssStr + ",NICsb:" + MainForm.aircraftList[icao].NICsb + ",NIC:" + MainForm.aircraftList[icao].NIC + ",Rc:" + MainForm.aircraftList[icao].Rc + ",Geocode:" + geoCodeStr.Replace(",", " ") + ",Alt:" + MainForm.aircraftList[icao].Altitude, true, false);
                        }
                    }
                    else if (tcInt == 19) //CAP1391 supplement, airborne velocity
                    {
                        // Bits 37-39 after the type code hold the velocity subtype. Only subtype 1
                        // is split into speed, heading and vertical rate; other subtypes are only
                        // logged.
                        int subCode = bin2int(binFrame.Substring(37, 3));

                        if (subCode == 1)
                        {
                            // getTC19Heading returns "speed,heading,rate (source)", so index 0 is
                            // the speed, index 1 the heading and index 2 the vertical rate with
                            // its source.
                            string[] velocity = getTC19Heading(binFrame).Split(',');

                            MainForm.aircraftList[icao].Heading = velocity[1];
                            MainForm.aircraftList[icao].Speed = velocity[0];
                            MainForm.aircraftList[icao].VSI = velocity[2];
                        }

                        if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
                        {
                            logger.LogMessageToFile(",TC:" + tcInt + ",Airborne Velocity,Sub type: " + subCode +
                                                    ",Heading: " + MainForm.aircraftList[icao].Heading +
                                                    ",Speed: " + MainForm.aircraftList[icao].Speed +
                                                    ",VSI: " + MainForm.aircraftList[icao].VSI, true, false);
                        }
                    }
                    else if (tcInt == 31) //CAP1391 Supplement, Aircraft operational status
                    {
                        // The three bits after the type code select the status subtype. Any other
                        // value keeps none of the fields and only logs.
                        if (binFrame.Substring(37, 3) == ("000") || binFrame.Substring(37, 3) == "001") //only type 0 and 1 supported
                        {
                            MainForm.aircraftList[icao].SDA = getSDA(binFrame);
                            MainForm.aircraftList[icao].SIL = getSIL(binFrame);
                            MainForm.aircraftList[icao].SILs = getSILs(binFrame);
                            MainForm.aircraftList[icao].MOPSVer = getMOPSVer(binFrame);
                            MainForm.aircraftList[icao].HRD = getHRD(binFrame);
                            MainForm.aircraftList[icao].NACp = getNACp(binFrame);
                            MainForm.aircraftList[icao].NICa = decodeNICa(binFrame); //might not work for NP=0

                            // TAOC is filled only when the version read from bits 72-74 is not
                            // "0". For version 0 frames it keeps whatever value it had before.
                            if (MainForm.aircraftList[icao].MOPSVer != "0")
                            {
                                MainForm.aircraftList[icao].TAOC = decodeTAOC(binFrame);
                            }

                            if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
                            {
                                logger.LogMessageToFile(",TC:" + tcInt +
                                                        ",SDA:" + MainForm.aircraftList[icao].SDA +
                                                        ",SIL:" + MainForm.aircraftList[icao].SIL +
                                                        ",SILs:" + MainForm.aircraftList[icao].SILs +
                                                        ",MOPS:" + MainForm.aircraftList[icao].MOPSVer +
                                                        ",HDR:" + MainForm.aircraftList[icao].HRD +
                                                        ",NACp:" + MainForm.aircraftList[icao].NACp +
                                                        ",NACa:" + MainForm.aircraftList[icao].NICa, true, false);
                            }
                        }
                        else
                        {
                            if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
                            {
                                logger.LogMessageToFile(",TC:" + tcInt + ",Non Air Traffic", true, false);
                            }
                        }

                    }
                    else if (tcInt > 31)
                    {
                        if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
                        {
                            logger.LogMessageToFile(",TC:" + tcInt + ", Not Implemented", true, false);
                        }
                    }
                    else
                    {
                        // Reached for type code 0 and for 20-30. These frames refresh the aircraft
                        // through identICAO but decode nothing more.
                        if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
                        {
                            logger.LogMessageToFile(",TC:" + tcInt + ", Not Implemented", true, false);
                        }
                    }

                } //end 17,18


                //*******Comm-B Altitude Reply
                if (strDF == "20")
                {
                    // Comm-B altitude replies only refresh the entry and write a bare separator to
                    // the log; nothing in the frame is decoded.
                    icao = identICAO(strDF, frameString, false, false);

                    if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
                    {
                        logger.LogMessageToFile(",", true, false);
                    }
                }

                //*******Comm-B Identify Reply
                if (strDF == "21")
                {
                    icao = identICAO(strDF, frameString, false, false);

                    // Unlike the DF5 branch, the squawk is stored without a length check. Both
                    // read the same bytes 2 and 3.
                    MainForm.aircraftList[icao].Squawk = getSquawk(frameString);

                    if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
                    {
                        logger.LogMessageToFile(",Squawk:" + MainForm.aircraftList[icao].Squawk, true, false);
                    }
                }

                //*******Military (RFU)
                if (strDF == "22")
                {
                    identICAO(strDF, frameString, true);
                }

                //*******Military Extended Squitter (reserved)
                if (strDF == "29")
                {
                    identICAO(strDF, frameString, true);
                }

                //*******Military Extended Squitter DF31
                if (strDF == "31")
                {
                    identICAO(strDF, frameString, true);
                }

                // The result is a label line built by decodeDF, then the cleaned frame, each
                // ending with the platform newline.
                retString = "ICAO: " + icao + " Msg: " + decodeDF(strDF) + Environment.NewLine;
                retString = retString + frameString + Environment.NewLine;

            }
            catch (Exception)
            {
            }

            return retString;
        }

        private static string getGrndHeading(string binFrame)
        {

            // Bit 44 is the heading status and bits 45-51 a seven-bit heading count in steps of
            // 360/128 degrees.
            int data = bin2int(binFrame.Substring(45, 7));

            if (bin2int(binFrame.Substring(44, 1)) == 1)
            {
                // Integer arithmetic truncates. Count 64 gives 64*360/128 = 180, and count 1 gives
                // 360/128 = 2, not 2.8.
                return ((data * 360 / 128).ToString());
            }

            return "";
        }

        private static string getGrndHeadingStatus(string binFrame)
        {
            // Reads the same status bit as getGrndHeading, so the text and the heading stay
            // consistent for one frame.
            int headingStat = bin2int(binFrame.Substring(44, 1));

            if (headingStat == 1) { return "Valid"; }

            return "Invalid";
        }

        private static string getTC19Heading(string binFrame)
        {
            // Bit 45 is the east-west sign and bits 46-55 the speed count; the north-south pair is
            // bits 56 and 57-66. A count n stands for n - 1 knots, so a count of 0 gives -1 here.
            int ewVelocity = bin2int(binFrame.Substring(46, 10));
            string ewDir = binFrame.Substring(45, 1);

            int nsVelocity = bin2int(binFrame.Substring(57, 10));
            string nsDir = binFrame.Substring(56, 1);

            double vEastWest = 0;
            double vNorthSouth = 0;
            double vSpeed = 0;
            double vHeading = 0;

            // A sign bit of 1 makes the component negative (west or south). For example, an
            // east-west count of 101 with the bit set gives -100.
            if (ewDir == "1")
            {
                vEastWest = (ewVelocity - 1) * -1;
            }
            else
            {
                vEastWest = ewVelocity - 1;
            }

            if (nsDir == "1")
            {
                vNorthSouth = (nsVelocity - 1) * -1;
            }
            else
            {
                vNorthSouth = nsVelocity - 1;
            }

            // Speed is the rounded length of the vector. With east-west -100 and north-south 200
            // it is sqrt(10000 + 40000) = 223.6, which rounds to 224.
            vSpeed = Math.Round(Math.Sqrt((vEastWest * vEastWest) + (vNorthSouth * vNorthSouth)));
            // Atan2 with east first and north second gives a bearing clockwise from north. For
            // (-100, 200) it is about -26.6 degrees, which rounds to -27.
            vHeading = Math.Round(Math.Atan2(vEastWest, vNorthSouth) * 180 / Math.PI);

            // Negative bearings are moved into 0-359. The -27 above becomes 333.
            if (vHeading < 0)
            {
                vHeading = vHeading + 360;
            }


            // A direction bit of 1 (descending) is shown as "-" and 0 as "+", and a zero rate gets
            // no sign. The 9-bit count n gives (n - 1) x 64 feet per minute; 0 means no information.
            string vrDir = binFrame.Substring(68, 1);
            if (vrDir == "1")
            {
                vrDir = "-";
            }
            else
            {
                vrDir = "+";
            }
            // Bit 67 selects the source label: 1 reads "Baro", 0 reads "Geometric".
            string vrSource = binFrame.Substring(67, 1);
            if (vrSource == "1")
            {
                vrSource = "Baro";
            }
            else
            {
                vrSource = "Geometric";
            }


            // The nine-bit count at 69-77 is reduced by one and clamped at zero before the 64
            // ft/min scaling. Count 11 gives 640, while counts 0 and 1 both give 0.
            string vrval = (Math.Max(bin2int(binFrame.Substring(69, 9)) - 1, 0) * 64).ToString();
            // A zero rate is shown without a sign whatever the direction bit says.
            if (vrval == "0")
            {
                vrDir = "";
            }

            string vertRate = vrDir + vrval;


            // For example, the vector above with a descending baro rate of 640 returns
            // "224,333,-640 (Baro)". The caller splits this on commas, so no part may contain a
            // comma.
            return vSpeed.ToString() + "," + vHeading.ToString() + "," + vertRate + " (" + vrSource + ")";

        }

        private static string getFlightStatusDF4(string binFrame)
        {
            // Bits 5-7 of a DF4 frame give a value 0-7. Each value has its own text, and 7 reaches
            // the default as "7 not assigned".
            int fs = bin2int(binFrame.Substring(5, 3));

            switch (fs)
            {
                case 0:
                    {
                        return "0 no alert / no SPI - airborne";
                    }
                case 1:
                    {
                        return "1 no alert / no SPI - on the ground";
                    }
                case 2:
                    {
                        return "2 alert / no SPI - airborne";
                    }
                case 3:
                    {
                        return "3 alert / no SPI - on the ground";
                    }
                case 4:
                    {
                        return "4 alert / SPI - on the ground";
                    }
                case 5:
                    {
                        return "5 no alert / SPI - on the ground";
                    }
                case 6:
                    {
                        return "6 reserved";
                    }
                default:
                    {
                        return fs.ToString() + " not assigned";
                    }
            }

        }

        public static int decodeAC13Field(string msg)
        {
            // The M bit (0x40 of byte 3) set means metres and the Q bit (0x10) clear means 100 ft
            // Gray code; only feet in 25 ft steps (M clear, Q set) are decoded, the rest give 0.
            int M_BIT = msg[3] & 0x40;
            int Q_BIT = msg[3] & 0x10;
            if (M_BIT == 0 && Q_BIT != 0)
            {
                // The Q and M bits are dropped and the remaining eleven bits are joined as
                // n*25-1000. With msg[2] = 0x01 and msg[3] = 0x18 it gives (64 | 8) = 72 and
                // 72*25-1000 = 800 ft.
                return (((msg[2] & 0x1F) << 6) | ((msg[3] & 0x80) >> 2) | ((msg[3] & 0x20) >> 1) | (msg[3] & 0xF)) * 25 - 1000;
            }

            return 0;
        }

        private static string decodeTAOC(string binFrame)
        {
            // Four bits starting at bit 44 are returned as a decimal string, 0-15.
            return bin2int(binFrame.Substring(44, 4)).ToString();
        }


        private static string decodeNICa(string binFrame)
        {
            // A single bit is returned as the character "0" or "1", not a number.
            return binFrame.Substring(75, 1);
        }


        private static string identICAO(string strDF, string frameString, bool notImplemented = false, bool autoNewLine = true)
        {

            // ToString("X") gives uppercase hex without padding. An address with a leading zero
            // has fewer than six digits, and aircraftToLog must be written the same way for the
            // log comparisons to match.
            string icao = AdsbBitDecoder.GetICAOAddress(StringToByteArray(frameString)).ToString("X");

            if (myGlobals.LoggingEnabled && icao == myGlobals.aircraftToLog)
            {
                // The flag only appends ",Not Implemented" to the header; both forms begin with
                // the address, the format and the raw frame.
                if (!notImplemented)
                {
                    logger.LogMessageToFile("'" + myGlobals.aircraftToLog + "," + strDF + ",'" + frameString, autoNewLine, true);
                }
                else
                {
                    logger.LogMessageToFile("'" + myGlobals.aircraftToLog + "," + strDF + ",'" + frameString + ",Not Implemented", autoNewLine, true);
                }
            }

            // ICOAFrame and Country are set only when the address is first seen. Later frames
            // never overwrite them.
            if (!MainForm.aircraftList.ContainsKey(icao))
            {
                MainForm.aircraftList[icao] = new Aircraft { Icao = icao };
                MainForm.aircraftList[icao].ICOAFrame = frameString;
                MainForm.aircraftList[icao].Country = getCountryFromIcao(icao);

            }
            // Every decoded frame for the address counts here, including formats that decode
            // nothing else, and the time stamp and last format are updated too.
            MainForm.aircraftList[icao].msgCount++;

            MainForm.aircraftList[icao].timeStamp = DateTime.Now;
            MainForm.aircraftList[icao].Df = strDF;
            return icao;
        }

        /// <summary>
        /// Maps the address to a country by block ranges. The first range that matches wins, so
        /// the wide reserved blocks come last, after the narrow countries inside them. An
        /// unmatched address returns an empty string.
        /// </summary>
        private static string getCountryFromIcao(string iCAO)
        {
            // The hex address from identICAO is parsed back to a number. For example, "40621D" is
            // 0x40621D, which falls in 0x400000-0x43FFFF and returns "United Kingdom".
            int indInt = Convert.ToInt32(iCAO, 16);

            if (indInt >= 0x400000 && indInt <= 0x43FFFF) { return "United Kingdom"; }
            if (indInt >= 0xA00000 && indInt <= 0xAFFFFF) { return "United States"; }
            if (indInt >= 0x4CA000 && indInt <= 0x4CAFFF) { return "Ireland"; }
            if (indInt >= 0x896000 && indInt <= 0x896FFF) { return "United Arab Emirates"; }
            if (indInt >= 0x4D0000 && indInt <= 0x4D03FF) { return "Luxembourg"; }
            if (indInt >= 0x098000 && indInt <= 0x0983FF) { return "Djibouti"; }
            if (indInt >= 0x4A8000 && indInt <= 0x4AFFFF) { return "Sweden"; }
            if (indInt >= 0x730000 && indInt <= 0x737FFF) { return "Iran"; }
            if (indInt >= 0x004000 && indInt <= 0x0043FF) { return "Zimbabwe"; }
            if (indInt >= 0x09A000 && indInt <= 0x09AFFF) { return "Gambia"; }
            if (indInt >= 0x4B0000 && indInt <= 0x4B7FFF) { return "Switzerland"; }
            if (indInt >= 0x738000 && indInt <= 0x73FFFF) { return "Israel"; }
            if (indInt >= 0x006000 && indInt <= 0x006FFF) { return "Mozambique"; }
            if (indInt >= 0x09C000 && indInt <= 0x09CFFF) { return "Burkina Faso"; }
            if (indInt >= 0x4B8000 && indInt <= 0x4BFFFF) { return "Turkey"; }
            if (indInt >= 0x740000 && indInt <= 0x747FFF) { return "Jordan"; }
            if (indInt >= 0x008000 && indInt <= 0x00FFFF) { return "South Africa"; }
            if (indInt >= 0x09E000 && indInt <= 0x09E3FF) { return "Sao Tome"; }
            if (indInt >= 0x4C0000 && indInt <= 0x4C7FFF) { return "Yugoslavia"; }
            if (indInt >= 0x748000 && indInt <= 0x74FFFF) { return "Lebanon"; }
            if (indInt >= 0x010000 && indInt <= 0x017FFF) { return "Egypt"; }
            if (indInt >= 0x0A0000 && indInt <= 0x0A7FFF) { return "Algeria"; }
            if (indInt >= 0x4C8000 && indInt <= 0x4C83FF) { return "Cyprus"; }
            if (indInt >= 0x750000 && indInt <= 0x757FFF) { return "Malaysia"; }
            if (indInt >= 0x018000 && indInt <= 0x01FFFF) { return "Libya"; }
            if (indInt >= 0x0A8000 && indInt <= 0x0A8FFF) { return "Bahamas"; }
            if (indInt >= 0x758000 && indInt <= 0x75FFFF) { return "Philippines"; }
            if (indInt >= 0x020000 && indInt <= 0x027FFF) { return "Morocco"; }
            if (indInt >= 0x0AA000 && indInt <= 0x0AA3FF) { return "Barbados"; }
            if (indInt >= 0x4CC000 && indInt <= 0x4CCFFF) { return "Iceland"; }
            if (indInt >= 0x760000 && indInt <= 0x767FFF) { return "Pakistan"; }
            if (indInt >= 0x028000 && indInt <= 0x02FFFF) { return "Tunisia"; }
            if (indInt >= 0x0AB000 && indInt <= 0x0AB3FF) { return "Belize"; }
            if (indInt >= 0x768000 && indInt <= 0x76FFFF) { return "Singapore"; }
            if (indInt >= 0x030000 && indInt <= 0x0303FF) { return "Botswana"; }
            if (indInt >= 0x0AC000 && indInt <= 0x0ACFFF) { return "Colombia"; }
            if (indInt >= 0x4D2000 && indInt <= 0x4D23FF) { return "Malta"; }
            if (indInt >= 0x770000 && indInt <= 0x777FFF) { return "Sri Lanka"; }
            if (indInt >= 0x032000 && indInt <= 0x032FFF) { return "Burundi"; }
            if (indInt >= 0x0AE000 && indInt <= 0x0AEFFF) { return "Costa Rica"; }
            if (indInt >= 0x4D4000 && indInt <= 0x4D43FF) { return "Monaco"; }
            if (indInt >= 0x778000 && indInt <= 0x77FFFF) { return "Syria"; }
            if (indInt >= 0x034000 && indInt <= 0x034FFF) { return "Cameroon"; }
            if (indInt >= 0x0B0000 && indInt <= 0x0B0FFF) { return "Cuba"; }
            if (indInt >= 0x500000 && indInt <= 0x5003FF) { return "San Marino"; }
            if (indInt >= 0x780000 && indInt <= 0x7BFFFF) { return "China"; }
            if (indInt >= 0x035000 && indInt <= 0x0353FF) { return "Comoros"; }
            if (indInt >= 0x0B2000 && indInt <= 0x0B2FFF) { return "El Salvador"; }
            if (indInt >= 0x7C0000 && indInt <= 0x7FFFFF) { return "Australia"; }
            if (indInt >= 0x036000 && indInt <= 0x036FFF) { return "Congo"; }
            if (indInt >= 0x0B4000 && indInt <= 0x0B4FFF) { return "Guatemala"; }
            if (indInt >= 0x501000 && indInt <= 0x5013FF) { return "Albania"; }
            if (indInt >= 0x800000 && indInt <= 0x83FFFF) { return "India"; }
            if (indInt >= 0x038000 && indInt <= 0x038FFF) { return "Côte D’ivoire"; }
            if (indInt >= 0x0B6000 && indInt <= 0x0B6FFF) { return "Guyana"; }
            if (indInt >= 0x501C00 && indInt <= 0x501FFF) { return "Croatia"; }
            if (indInt >= 0x840000 && indInt <= 0x87FFFF) { return "Japan"; }
            if (indInt >= 0x03E000 && indInt <= 0x03EFFF) { return "Gabon"; }
            if (indInt >= 0x0B8000 && indInt <= 0x0B8FFF) { return "Haiti"; }
            if (indInt >= 0x502C00 && indInt <= 0x502FFF) { return "Latvia"; }
            if (indInt >= 0x880000 && indInt <= 0x887FFF) { return "Thailand"; }
            if (indInt >= 0x040000 && indInt <= 0x040FFF) { return "Ethiopia"; }
            if (indInt >= 0x0BA000 && indInt <= 0x0BAFFF) { return "Honduras"; }
            if (indInt >= 0x503C00 && indInt <= 0x503FFF) { return "Lithuania"; }
            if (indInt >= 0x888000 && indInt <= 0x88FFFF) { return "Viet Nam"; }
            if (indInt >= 0x042000 && indInt <= 0x042FFF) { return "Equatorial Guinea"; }
            if (indInt >= 0x0BC000 && indInt <= 0x0BC3FF) { return "St.Vincent and Grenadines"; }
            if (indInt >= 0x504C00 && indInt <= 0x504FFF) { return "Moldova"; }
            if (indInt >= 0x890000 && indInt <= 0x890FFF) { return "Yemen"; }
            if (indInt >= 0x044000 && indInt <= 0x044FFF) { return "Ghana"; }
            if (indInt >= 0x0BE000 && indInt <= 0x0BEFFF) { return "Jamaica"; }
            if (indInt >= 0x505C00 && indInt <= 0x505FFF) { return "Slovakia"; }
            if (indInt >= 0x894000 && indInt <= 0x894FFF) { return "Bahrain"; }
            if (indInt >= 0x046000 && indInt <= 0x046FFF) { return "Guinea"; }
            if (indInt >= 0x0C0000 && indInt <= 0x0C0FFF) { return "Nicaragua"; }
            if (indInt >= 0x506C00 && indInt <= 0x506FFF) { return "Slovenia"; }
            if (indInt >= 0x895000 && indInt <= 0x8953FF) { return "Brunei"; }
            if (indInt >= 0x048000 && indInt <= 0x0483FF) { return "Guinea-Bissau"; }
            if (indInt >= 0x0C2000 && indInt <= 0x0C2FFF) { return "Panama"; }
            if (indInt >= 0x507C00 && indInt <= 0x507FFF) { return "Uzbekistan"; }
            if (indInt >= 0x04A000 && indInt <= 0x04A3FF) { return "Lesotho"; }
            if (indInt >= 0x0C4000 && indInt <= 0x0C4FFF) { return "Dominican Republic"; }
            if (indInt >= 0x508000 && indInt <= 0x50FFFF) { return "Ukraine"; }
            if (indInt >= 0x897000 && indInt <= 0x8973FF) { return "Solomon Islands"; }
            if (indInt >= 0x04C000 && indInt <= 0x04CFFF) { return "Kenya"; }
            if (indInt >= 0x0C6000 && indInt <= 0x0C6FFF) { return "Trinidad and Tobago"; }
            if (indInt >= 0x510000 && indInt <= 0x5103FF) { return "Belarus"; }
            if (indInt >= 0x898000 && indInt <= 0x898FFF) { return "Papua New Guinea"; }
            if (indInt >= 0x050000 && indInt <= 0x050FFF) { return "Liberia"; }
            if (indInt >= 0x0C8000 && indInt <= 0x0C8FFF) { return "Suriname"; }
            if (indInt >= 0x511000 && indInt <= 0x5113FF) { return "Estonia"; }
            if (indInt >= 0x899000 && indInt <= 0x8993FF) { return "Taiwan (unofficial)"; }
            if (indInt >= 0x054000 && indInt <= 0x054FFF) { return "Madagascar"; }
            if (indInt >= 0x0CA000 && indInt <= 0x0CA3FF) { return "Antigua and Barbuda"; }
            if (indInt >= 0x512000 && indInt <= 0x5123FF) { return "Macedonia"; }
            if (indInt >= 0x8A0000 && indInt <= 0x8A7FFF) { return "Indonesia"; }
            if (indInt >= 0x058000 && indInt <= 0x058FFF) { return "Malawi"; }
            if (indInt >= 0x0CC000 && indInt <= 0x0CC3FF) { return "Grenada"; }
            if (indInt >= 0x513000 && indInt <= 0x5133FF) { return "Bosnia and Herzegovina"; }
            if (indInt >= 0x05A000 && indInt <= 0x05A3FF) { return "Maldives"; }
            if (indInt >= 0x0D0000 && indInt <= 0x0D7FFF) { return "Mexico"; }
            if (indInt >= 0x514000 && indInt <= 0x5143FF) { return "Georgia"; }
            if (indInt >= 0x900000 && indInt <= 0x9003FF) { return "Marshall Islands"; }
            if (indInt >= 0x05C000 && indInt <= 0x05CFFF) { return "Mali"; }
            if (indInt >= 0x0D8000 && indInt <= 0x0DFFFF) { return "Venezuela"; }
            if (indInt >= 0x515000 && indInt <= 0x5153FF) { return "Tajikistan"; }
            if (indInt >= 0x901000 && indInt <= 0x9013FF) { return "Cook Islands"; }
            if (indInt >= 0x05E000 && indInt <= 0x05E3FF) { return "Mauritania"; }
            if (indInt >= 0x100000 && indInt <= 0x1FFFFF) { return "Russia"; }
            if (indInt >= 0x600000 && indInt <= 0x6003FF) { return "Armenia"; }
            if (indInt >= 0x902000 && indInt <= 0x9023FF) { return "Samoa"; }
            if (indInt >= 0x060000 && indInt <= 0x0603FF) { return "Mauritius"; }
            if (indInt >= 0x062000 && indInt <= 0x062FFF) { return "Niger"; }
            if (indInt >= 0x201000 && indInt <= 0x2013FF) { return "Namibia"; }
            if (indInt >= 0x600800 && indInt <= 0x600BFF) { return "Azerbaijan"; }
            if (indInt >= 0x064000 && indInt <= 0x064FFF) { return "Nigeria"; }
            if (indInt >= 0x202000 && indInt <= 0x2023FF) { return "Eritrea"; }
            if (indInt >= 0x601000 && indInt <= 0x6013FF) { return "Kyrgyzstan"; }
            if (indInt >= 0xC00000 && indInt <= 0xC3FFFF) { return "Canada"; }
            if (indInt >= 0x068000 && indInt <= 0x068FFF) { return "Uganda"; }
            if (indInt >= 0x601800 && indInt <= 0x601BFF) { return "Turkmenistan"; }
            if (indInt >= 0xC80000 && indInt <= 0xC87FFF) { return "New Zealand"; }
            if (indInt >= 0x06A000 && indInt <= 0x06A3FF) { return "Qatar"; }
            if (indInt >= 0x300000 && indInt <= 0x33FFFF) { return "Italy"; }
            if (indInt >= 0xC88000 && indInt <= 0xC88FFF) { return "Fiji"; }
            if (indInt >= 0x06C000 && indInt <= 0x06CFFF) { return "Central African Republic"; }
            if (indInt >= 0x340000 && indInt <= 0x37FFFF) { return "Spain"; }
            if (indInt >= 0x680000 && indInt <= 0x6803FF) { return "Bhutan"; }
            if (indInt >= 0xC8A000 && indInt <= 0xC8A3FF) { return "Nauru"; }
            if (indInt >= 0x06E000 && indInt <= 0x06EFFF) { return "Rwanda"; }
            if (indInt >= 0x380000 && indInt <= 0x3BFFFF) { return "France"; }
            if (indInt >= 0x681000 && indInt <= 0x6813FF) { return "Micronesia"; }
            if (indInt >= 0xC8C000 && indInt <= 0xC8C3FF) { return "Saint Lucia"; }
            if (indInt >= 0x070000 && indInt <= 0x070FFF) { return "Senegal"; }
            if (indInt >= 0x3C0000 && indInt <= 0x3FFFFF) { return "Germany"; }
            if (indInt >= 0x682000 && indInt <= 0x6823FF) { return "Mongolia"; }
            if (indInt >= 0xC8D000 && indInt <= 0xC8D3FF) { return "Tonga"; }
            if (indInt >= 0x074000 && indInt <= 0x0743FF) { return "Seychelles"; }
            if (indInt >= 0x683000 && indInt <= 0x6833FF) { return "Kazakhstan"; }
            if (indInt >= 0xC8E000 && indInt <= 0xC8E3FF) { return "Kiribati"; }
            if (indInt >= 0x076000 && indInt <= 0x0763FF) { return "Sierra Leone"; }
            if (indInt >= 0x440000 && indInt <= 0x447FFF) { return "Austria"; }
            if (indInt >= 0x684000 && indInt <= 0x6843FF) { return "Palau"; }
            if (indInt >= 0xC90000 && indInt <= 0xC903FF) { return "Vanuatu"; }
            if (indInt >= 0x078000 && indInt <= 0x078FFF) { return "Somalia"; }
            if (indInt >= 0x448000 && indInt <= 0x44FFFF) { return "Belgium"; }
            if (indInt >= 0x700000 && indInt <= 0x700FFF) { return "Afghanistan"; }
            if (indInt >= 0x07A000 && indInt <= 0x07A3FF) { return "Swaziland"; }
            if (indInt >= 0x450000 && indInt <= 0x457FFF) { return "Bulgaria"; }
            if (indInt >= 0x702000 && indInt <= 0x702FFF) { return "Bangladesh"; }
            if (indInt >= 0xE00000 && indInt <= 0xE3FFFF) { return "Argentina"; }
            if (indInt >= 0x07C000 && indInt <= 0x07CFFF) { return "Sudan"; }
            if (indInt >= 0x458000 && indInt <= 0x45FFFF) { return "Denmark"; }
            if (indInt >= 0x704000 && indInt <= 0x704FFF) { return "Myanmar"; }
            if (indInt >= 0xE40000 && indInt <= 0xE7FFFF) { return "Brazil"; }
            if (indInt >= 0x080000 && indInt <= 0x080FFF) { return "Tanzania"; }
            if (indInt >= 0x460000 && indInt <= 0x467FFF) { return "Finland"; }
            if (indInt >= 0x706000 && indInt <= 0x706FFF) { return "Kuwait"; }
            if (indInt >= 0xE80000 && indInt <= 0xE80FFF) { return "Chile"; }
            if (indInt >= 0x084000 && indInt <= 0x084FFF) { return "Chad"; }
            if (indInt >= 0x468000 && indInt <= 0x46FFFF) { return "Greece"; }
            if (indInt >= 0x708000 && indInt <= 0x708FFF) { return "Laos"; }
            if (indInt >= 0xE84000 && indInt <= 0xE84FFF) { return "Ecuador"; }
            if (indInt >= 0x088000 && indInt <= 0x088FFF) { return "Togo"; }
            if (indInt >= 0x470000 && indInt <= 0x477FFF) { return "Hungary"; }
            if (indInt >= 0x70A000 && indInt <= 0x70AFFF) { return "Nepal"; }
            if (indInt >= 0xE88000 && indInt <= 0xE88FFF) { return "Paraguay"; }
            if (indInt >= 0x08A000 && indInt <= 0x08AFFF) { return "Zambia"; }
            if (indInt >= 0x478000 && indInt <= 0x47FFFF) { return "Norway"; }
            if (indInt >= 0x70C000 && indInt <= 0x70C3FF) { return "Oman"; }
            if (indInt >= 0xE8C000 && indInt <= 0xE8CFFF) { return "Peru";}
            if (indInt >= 0x08C000 && indInt <= 0x08CFFF) { return "D R Congo"; }
            if (indInt >= 0x480000 && indInt <= 0x487FFF) { return "Netherlands"; }
            if (indInt >= 0x70E000 && indInt <= 0x70EFFF) { return "Cambodia"; }
            if (indInt >= 0xE90000 && indInt <= 0xE90FFF) { return "Uruguay"; }
            if (indInt >= 0x090000 && indInt <= 0x090FFF) { return "Angola"; }
            if (indInt >= 0x488000 && indInt <= 0x48FFFF) { return "Poland"; }
            if (indInt >= 0x710000 && indInt <= 0x717FFF) { return "Saudi Arabia"; }
            if (indInt >= 0xE94000 && indInt <= 0xE94FFF) { return "Bolivia"; }
            if (indInt >= 0x094000 && indInt <= 0x0943FF) { return "Benin"; }
            if (indInt >= 0x490000 && indInt <= 0x497FFF) { return "Portugal"; }
            if (indInt >= 0x718000 && indInt <= 0x71FFFF) { return "Korea (South)"; }
            if (indInt >= 0x096000 && indInt <= 0x0963FF) { return "Cape Verde"; }
            if (indInt >= 0x498000 && indInt <= 0x49FFFF) { return "Czech Republic"; }
            if (indInt >= 0x720000 && indInt <= 0x727FFF) { return "Korea (North)"; }
            if (indInt >= 0xF00000 && indInt <= 0xF07FFF) { return "ICAO (1)"; }
            if (indInt >= 0x098000 && indInt <= 0x0983FF) { return "Djibouti"; }
            if (indInt >= 0x4A0000 && indInt <= 0x4A7FFF) { return "Romania"; }
            if (indInt >= 0x728000 && indInt <= 0x72FFFF) { return "Iraq"; }
            // A value such as 0x5FF000 matches none of the country blocks above, so it reaches
            // this wide block and returns "(reserved, EUR/NAT)".
            if (indInt >= 0x500000 && indInt <= 0x5FFFFF) { return "(reserved, EUR/NAT)"; }
            if (indInt >= 0x900000 && indInt <= 0x9FFFFF) { return "(reserved, NAM/PAC)"; }
            if (indInt >= 0x200000 && indInt <= 0x27FFFF) { return "(reserved, AFI)"; }
            if (indInt >= 0x600000 && indInt <= 0x67FFFF) { return "(reserved, MID)"; }
            if (indInt >= 0x280000 && indInt <= 0x2FFFFF) { return "(reserved, SAM)"; }
            if (indInt >= 0x680000 && indInt <= 0x6FFFFF) { return "(reserved, ASIA)"; }
            
            return "";
            
        }

        private static string getSquawk(string strFrame)
        {
            string tmpString = string.Empty;
            int a;

            // Works from the hex frame, not the bit string. The identity bits are spread over
            // bytes 2 and 3, frame bits 16-31, in an interleaved order.
            byte[] ba = StringToByteArray(strFrame);
            // Each of the four values below gathers three scattered bits into one digit from 0 to
            // 7. For example, ba[2] = 0x0A gives 0 | 2 | 1 = 3 here.
            int A1 = ((ba[3] & 0x80) >> 5) | ((ba[2] & 2) | ((ba[2] & 8) >> 3));
            int A2 = ((ba[3] & 2) << 1) | ((ba[3] & 8) >> 2) | ((ba[3] & 32) >> 5);
            int A4 = ((ba[2] & 1) << 2) | ((ba[2] & 4) >> 1) | ((ba[2] & 16) >> 4);

            int B1 = ((ba[3] & 1 ) << 2) | ((ba[3] & 4) >> 1) | ((ba[3] & 16) >> 4);


            // The four digits are weighted as decimal places. With ba[2] = 0x0A and ba[3] = 0 only
            // the first digit is 3, so a = 3000.
            a = A1 * 1000 + A2 * 100 + A4 * 10 + B1;

            // The "0000" format keeps leading zeros, so 7 becomes "0007". Since each digit is at
            // most 7, the text is always four characters.
            tmpString = a.ToString("0000");
            return tmpString;

        }

        public static string ByteArrayToHexString(byte[] ba)
        {
            // BitConverter writes bytes as "0A-1B"; removing the dashes gives "0A1B".
            return BitConverter.ToString(ba).Replace("-", "");
        }

        public static string decodeDF(string df)
        {
            // Formats not listed here, such as "2" or "22", all get the default label.
            switch (df)
            {
                case "0":
                    df = "DF:" + df + " -  Short ACAS";
                    break;
                case "4":
                    df = "DF: " + df + " - Altitude Reply";
                    break;
                case "5":
                    df = "DF:" + df + " -  Identify Reply";
                    break;
                case "11":
                    df = "DF:" + df + " -  All Call Reply";
                    break;
                case "16":
                    df = "DF:" + df + " -  Long ACAS";
                    break;
                case "17":
                    df = "DF:" + df + " -  Extended Squitter";
                    break;
                case "18":
                    df = "DF:" + df + " -  Extended Squitter (CAP1391)";
                    break;
                case "19":
                    df = "DF:" + df + " -  Military Extended Squitter";
                    break;
                case "20":
                    df = "DF:" + df + " - Comm B Altitude Reply";
                    break;
                case "21":
                    df = "DF:" + df + " - Comm B Identify Reply";
                    break;
                default:
                    df = "DF:" + df + " - Comm D Extended Length Msg";
                    break;

            }
            return df;
        }

        public static string getDFCode(string binFrame)
        {
            // The first five bits are the downlink format. For example, a frame starting "10001"
            // gives 17.
            return bin2int(binFrame.Substring(0, 5)).ToString();
        }


        /// <summary>
        /// Converts a byte array to a binary string
        /// </summary>
        public static string ByteArrayToBinaryString(byte[] ba)
        {
            // Builds the string by concatenation, adding eight characters per byte.
            string retString = string.Empty;
            foreach (Byte aByte in ba)
            {
                // PadLeft keeps the leading zeros, so byte 5 becomes "00000101" rather than "101".
                retString += Convert.ToString(aByte, 2).PadLeft(8, '0');
            }
            return retString;

        }

        /// <summary>
        /// Each hex digit becomes exactly four bits, so "8D" gives "10001101". A non-hex character
        /// makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public static string hexStringToBinaryString(string hexstring)
        {
            string binary = string.Empty;
            for (int i = 0; i < hexstring.Length; i++)
            {
                char c = hexstring[i];
                // This could be made faster using a table lookup.
                binary += Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0');
            }

            return binary;
        }

        /// <summary>
        /// Decodes the call sign
        /// </summary>
        public static string getCallSign(string binFrame)
        {
            // The identification message field covers bits 32-87, so a frame needs at least 88
            // bits.
            if (binFrame.Length > 87)
            {
                // The 64-entry table is indexed by a six-bit code. '#' fills codes with no
                // character and '_' stands for a space.
                string baseStr = "#ABCDEFGHIJKLMNOPQRSTUVWXYZ#####_###############0123456789######";

                string me = binFrame.Substring(32, 56);
                // The first eight bits of the message field are the type code and category. The
                // remaining 48 bits hold eight six-bit characters.
                string csStr = me.Substring(8);

                string s1 = string.Empty +
                 baseStr.Substring(bin2int(csStr.Substring(0, 6)), 1) +
                 baseStr.Substring(bin2int(csStr.Substring(6, 6)), 1) +
                 baseStr.Substring(bin2int(csStr.Substring(12, 6)), 1) +
                 baseStr.Substring(bin2int(csStr.Substring(18, 6)), 1) +
                 baseStr.Substring(bin2int(csStr.Substring(24, 6)), 1) +
                 baseStr.Substring(bin2int(csStr.Substring(30, 6)), 1) +
                 baseStr.Substring(bin2int(csStr.Substring(36, 6)), 1) +
                 baseStr.Substring(bin2int(csStr.Substring(42, 6)), 1);

                // Space codes, unmapped codes and literal spaces are all removed, so a padded sign
                // such as "KLM1023_" becomes "KLM1023" and a space inside a sign is lost too.
                return s1.Replace("_", "").Replace("#", "").Replace(" ", "");
            }

            return ("Error");
        }

        internal static string decodeEmitterCat(string binFrame, int tc)
        {
            // The category is three bits, 0-7, so it always indexes inside the eight-entry tables
            // below.
            int ec = bin2int(binFrame.Substring(37, 3));
            if (tc == 4)
            {
                string[] csArray = {"0 No Emitter Category Information Available",
                                    "1 Light (<15500 lbs.)",
                                    "2 Small (15500 to 75000 lbs.)",
                                    "3 Large (75000 to 300000 lbs.)",
                                    "4 High-Vortex Large",
                                    "5 Heavy (>300000 lbs.)",
                                    "6 High Performance (>5 g acceleration and >400 knots)",
                                    "7 Rotorcraft"};

                return csArray[ec];
            }
            else if (tc == 3)
            {
                string[] csArray = {"0 No ADS-B Emitter Category Information",
                                    "1 Glider/sailplane",
                                    "2 Lighter-than-Air",
                                    "3 Parachutist/Skydiver",
                                    "4 Ultralight/hang-glider/paraglider",
                                    "5 Reserved",
                                    "6 Unmanned Aerial Vehicle",
                                    "7 Space/Trans-atmospheric vehicle"};
                return csArray[ec];
            }

            // Type codes other than 3 and 4 have no table and return the raw numbers instead.
            return ("TC: " + tc + " EC: " + ec);
        }


        public static int bin2int(string binString)
        {
            // Parses the string as base 2. Any character other than '0' or '1' throws. The fields
            // read here are at most 17 bits, so the result is never negative.
            return Convert.ToInt32(binString, 2);

        }

        internal static string decodeCA(string binframe)
        {
            // Bits 5-7 give a value 0-7, which always indexes inside the eight-entry table.
            int ca = bin2int(binframe.Substring(5, 3));

            string[] caArray = {"Level 1 (Survillance Only)",
                                "Level 2 (DF0,4,5,11)",
                                "Level 3 (DF0,4,5,11,20,21)",
                                "Level 4 (DF0,4,5,11,20,21,24)",
                                "Level 2+3+4 (DF0,4,5,11,20,21,24,code7 - on ground)",
                                "Level 2+3+4 (DF0,4,5,11,20,21,24,code7 - is airborne)",
                                "Level 2+3+4 (DF0,4,5,11,20,21,24,code7) - ground or airbourn",
                                "Level 7"};
            return caArray[ca];

        }

        internal static string decodeTC(string binFrame)
        {
            // The tests below run in order and the first match returns. Codes 25-27 and 30 are
            // caught before the "tc <= 28" test, so 28 reads "Extended squitter AC status" and 30
            // reads "Reserved"; values above 31 reach "TC error".
            int tc = getTCCode(binFrame);
            string tcStr = Convert.ToString(tc);
            if ((tc >= 1) && (tc <= 4)) { return "TC: " + tcStr + " - Aircraft identification"; }
            if (tc >= 5 && tc <= 8) { return "TC: " + tcStr + " - Surface position"; }
            if (tc >= 9 && tc <= 18) { return "TC: " + tcStr + " - Airborne position (Baro Alt)"; }
            if (tc == 19) { return "TC: " + tcStr + " - Airborne velocities"; }
            if (tc >= 20 && tc <= 22) { return "TC: " + tcStr + " - Airborne position (GNSS Height)"; }
            if (tc <= 23) { return "TC: " + tcStr + " - Test message"; }
            if (tc <= 24) { return "TC: " + tcStr + " - Surface system status"; }
            if ((tc >= 25 && tc <= 27) || tc == 30) { return "TC: " + tcStr + " - Reserved"; }
            if (tc <= 28) { return "TC: " + tcStr + " - Extended squitter AC status"; }
            if (tc <= 29) { return "TC: " + tcStr + " - Target state and status (V.2)"; }
            if (tc <= 31) { return "TC: " + tcStr + " - Aircraft Operation status"; }

            return "TC error";
        }

        internal static int getTCCode(string binFrame)
        {
            // Bits 32-36 are the first five bits of the extended squitter message field.
            return bin2int(binFrame.Substring(32, 5));
        }

        internal static string decodeICAO(string binFrame)
        {
            // Bits 8-31 are the 24-bit address field. It converts to six hex digits with leading
            // zeros kept, unlike the number formatting in identICAO.
            return BinaryStringToHexString(binFrame.Substring(8, 24));
        }

        /// <summary>
        /// Converts a binary string to a hexidecimal string
        /// </summary>
        public static string BinaryStringToHexString(string binary)
        {
            // Capacity is a size hint only; the builder grows if needed.
            System.Text.StringBuilder result =
              new System.Text.StringBuilder(binary.Length / 8 + 1);

            // Pad input string
            if (binary.Length % 8 != 0) binary = binary.PadLeft((binary.Length / 8 + 1) * 8, '0');

            for (int i = 0; i < binary.Length; i += 8)
            {
                string eightBits = binary.Substring(i, 8);
                // Each group of eight bits becomes two uppercase hex digits.
                result.AppendFormat("{0:X2}", Convert.ToByte(eightBits, 2));
            }

            return result.ToString();
        }


        public static string decodeNic(int nicInt)
        {
            // Values 0-11 come from getNIC. Its -1 for an unlisted type code falls to the default
            // "uncoded!".
            switch (nicInt)
            {
                case 0: { return "> 20 NM or Unknown"; }
                case 1: { return "< 20 NM (37.0 km)"; }
                case 2: { return "< 8 NM (14.8 km)"; }
                case 3: { return "< 4 NM (7408 m)"; }
                case 4: { return "< 2 NM (3704 m)"; }
                case 5: { return "< 1.0 NM (1852 m)"; }
                case 6: { return "< 0.6 NM (1111 m)"; }
                case 7: { return "< 0.2 NM (370 m)"; }
                case 8: { return "< 0.1 NM (185 m)"; }
                case 9: { return "< 74 m"; }
                case 10: { return "< 25 m"; }
                case 11: { return "< 7.5 m"; }
                default: { return "uncoded!"; }
            }
        }

        public static byte[] StringToByteArray(string hex)
        {
            // An odd-length string throws. Inside doADSBDecode that exception is swallowed and the
            // frame gives an empty result.
            if (hex.Length % 2 == 1)
                throw new Exception("The binary key cannot have an odd number of digits");

            byte[] arr = new byte[hex.Length >> 1];

            for (int i = 0; i < hex.Length >> 1; ++i)
            {
                // The first digit of each pair is the high nibble. For example, "8D" gives (8 <<
                // 4) + 13 = 141.
                arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + (GetHexVal(hex[(i << 1) + 1])));
            }

            return arr;
        }

        public static int GetHexVal(char hex)
        {
            // Relies on character codes: '0'-'9' (48-57) minus 48 give 0-9, and anything from 58
            // up minus 55 gives 'A' = 10 through 'F' = 15.
            int val = hex;
            //For uppercase A-F letters:
            return val - (val < 58 ? 48 : 55);
        }




        public static double pModulo(double value1, double value2)
        {
            // C# % keeps the sign of the dividend, so adding value2 brings negative inputs into
            // range for a positive divisor. For example, -7 % 60 is -7, which becomes 53.
            double result = value1 % value2;
            if (value1 < 0) { result += value2; }
            return result;

        }

        public static bool isItBDS20(string strFrame)
        {
            bool rtnVal = true;
            byte[] ba = StringToByteArray(strFrame);
            string binString = "";

            // A 112-bit frame is 14 bytes. Shorter input returns false before any bytes beyond the
            // short-frame length are read.
            if (ba.Length < 14)
            {
                return false;
            }

            // The 56-bit MB field of a 112-bit Comm-B reply is bytes 4-10; each byte is joined as
            // two hex digits and the whole read as bits.
            for (int i = 4; i < 11; i++)
            {
                binString += ba[i].ToString("X2");
            }

            binString = hexStringToBinaryString(binString);

            // The first nibble must be 2 and the second 0, meaning the first message byte must be
            // 0x20.
            if (bin2int(binString.Substring(0, 4)) != 2 || bin2int(binString.Substring(4, 4)) != 0)
            {
                rtnVal = false;
            }

            // callsign keeps '#' for unmapped codes, so any such character rejects the frame even
            // if the header byte matched.
            if (callsign(binString).Contains('#'))
            {
                rtnVal = false;
            }


            return rtnVal;
        }

        public static string callsign(string d)
        {
            // The BDS 2,0 marker and eight six-bit characters: 56 bits.
            d = d.Substring(0, 56);
            // d needs at least 56 characters or Substring throws. A first byte other than 00100000
            // returns "" without decoding.
            if (d.Substring(0, 8) == "00100000")
            {
                // Same 64-entry table as getCallSign, but '#' and '_' are kept in the result so
                // isItBDS20 can test for them.
                string chars = "#ABCDEFGHIJKLMNOPQRSTUVWXYZ#####_###############0123456789######";
                string ret = "";
                ret += chars.Substring(bin2int(d.Substring(8, 6)), 1);
                ret += chars.Substring(bin2int(d.Substring(14, 6)), 1);
                ret += chars.Substring(bin2int(d.Substring(20, 6)), 1);
                ret += chars.Substring(bin2int(d.Substring(26, 6)), 1);
                ret += chars.Substring(bin2int(d.Substring(32, 6)), 1);
                ret += chars.Substring(bin2int(d.Substring(38, 6)), 1);
                ret += chars.Substring(bin2int(d.Substring(44, 6)), 1);
                ret += chars.Substring(bin2int(d.Substring(50, 6)), 1);
                return ret;
            }
            return "";
        }

        private static string getMOPSVer(string binFrame)
        {
            // Three bits at 72-74 give the version as a string "0"-"7". doADSBDecode compares this
            // string with "0" to decide on TAOC.
            int vInt =  bin2int(binFrame.Substring(72, 3));
            return vInt.ToString();
        }

        private static string getNACp(string binFrame)
        {
            // Four bits at 76-79 give a value 0-15 as a decimal string.
            int nACp = bin2int(binFrame.Substring(76, 4));
            return nACp.ToString();
        }

        private static string getSILs(string binFrame)
        {
            // Returns the bit at 86 as the character "0" or "1".
            string sILs = binFrame.Substring(86, 1);
            return sILs;
        }

        private static string getSIL(string binFrame)
        {
            
            // Two bits at 82-83 give a value 0-3 as a decimal string.
            int svInt = bin2int(binFrame.Substring(82, 2));
            return svInt.ToString();
        }

        private static string getHRD(string binFrame)
        {
            // Bit 85 at 0 gives "0 True North"; at 1 the text has no leading digit.
            if (bin2int(binFrame.Substring(85, 1)) == 0)
            {
                return "0 True North";
            }

            return "Magnetic North";
        }

        private static string getSDA(string binFrame)
        {
            // Bits 62-63 are compared as text, so each of the four two-character patterns maps to
            // a fixed label.
            string sv = binFrame.Substring(62, 2);
            switch (sv)
            {
                case "00":
                    {
                        return "0 Unknown / No safety effect";
                    }
                case "01":
                    {
                        return "1 Minor";
                    }
                case "10":
                    {
                        return "2 Major";
                    }
                case "11":
                    {
                        return "3 Hazardous";
                    }
            }

            return "";
        }

        private static string decodeICAOModeS(string binFrame)
        {
            string DF = binFrame.Substring(31, 56);
            string AP = binFrame.Substring(87, 24);

            return "";
        }

        private static int getNIC(int tcInt, string nICsb)
        {
            int NIC;
            bool nicSuppBit = false;

            // Only the exact string "1" sets the supplement; any other stored value counts as 0.
            if (nICsb == "1") { nicSuppBit = true; }

            // Type codes 11 and 16 are the only ones where the supplement changes the result: 11
            // gives 8 or 9, and 16 gives 2 or 3. Codes not listed, such as 19, give -1.
            switch (tcInt)
            {
                case 0:
                case 18:
                case 22:
                    { NIC = 0; break; }
                case 17: { NIC = 1; break; }
                case 16:
                    {
                        if (nicSuppBit)
                        {
                            NIC = 3;
                        }
                        else
                        {
                            NIC = 2;
                        }
                        break;
                    }
                case 15: { NIC = 4; break; }
                case 14: { NIC = 5; break; }
                case 13: { NIC = 6; break; }
                case 12: { NIC = 7; break; }
                case 11:
                    {
                        if (nicSuppBit)
                        {
                            NIC = 9;
                        }
                        else
                        {
                            NIC = 8;
                        }
                        break;
                    }
                case 10:
                case 21: { NIC = 10; break; }

                case 9:
                case 20: { NIC = 11; break; }
                default: { NIC = -1; break; }
            }
            return NIC;
        }

        private static int getSubCode(string binFrame)
        {
            // Reads three bits starting at bit 38 and returns them as a number 0-7.
            int returnInt = bin2int(binFrame.Substring(38, 3));

           return returnInt;

        }

        /// <summary>
        /// Format the altitude field
        /// </summary>
        private static string decodeAltitude(string binFrame)
        {
            // Bits 40-51 are the 12-bit altitude field. Its eighth bit (frame bit 47) is Q, and
            // the other eleven bits are joined into one number.
            string a = binFrame.Substring(40, 12);
            string Q = a.Substring(7, 1);
            a = a.Substring(0, 7) + (a.Substring(8));
            int n = bin2int(a);
            int delta = 0;
            int a1, a2, a4;
            int b1, b2, b4;
            int c1, c2, c4;
            int d2, d4;
            int x;
            int alt;

            // With Q at 0 the bits are regrouped into an eight-bit and a three-bit Gray code,
            // converted with grayToBin, and combined in 500 ft and 100 ft steps. The text shows
            // alt * 0.3048, labelled as untested.
            if (Q == "0")
            {
                delta = 100;
                x = bin2int(a);
                c1 = (x & 2048) >> 11;
                c2 = (x & 1024) >> 10;
                c4 = (x & 512) >> 9;
                a1 = (x & 256) >> 8;
                a2 = (x & 128) >> 7;
                a4 = (x & 64) >> 6;
                b1 = (x & 32) >> 5;
                b2 = (x & 8) >> 3;
                d2 = (x & 4) >> 2;
                d4 = (x & 2) >> 1;
                b4 = (x & 1);
                //Convert from Gray code (ES 1090 p42)
                int hundreds = grayToBin(d2 << 7 | b4 << 6 | c2 << 5 | a1 << 4 | a4 << 3 | b1 << 2 | b2 << 1 | d4, 8);
                int fivehundreds = grayToBin((c1 << 2 | c4 << 1 | a2), 3) - 1;
                // The three-bit group is turned into a 100 ft step, with 6 mapped to 4. When the
                // 500 ft count is odd the step is reversed as 4 - step.
                if (fivehundreds == 6)
                    fivehundreds = 4;
                if (hundreds % 2 != 0)
                    fivehundreds = 4 - fivehundreds;
                // For example, 10 in the 500 ft group and step 2 give 5000 + 200 - 1200 = 4000.
                alt = (hundreds * 500 + fivehundreds * 100 - 1200);
                return "Untested Alt Q 0 Code: " + (alt * 0.3048).ToString();
            }
            delta = 25;
            // With Q at 1 each count is 25 ft above -1000 ft. Field "110000111000" leaves
            // "11000011000" = 1560, and 1560*25-1000 = 38000, shown as "38,000ft Q: 1 (25ft
            // Resolution)" where the group separator depends on the current culture.
            n = (n * delta - 1000);

            return n.ToString("N0") + "ft Q: " + Q + " (" + delta.ToString() + "ft Resolution)";
        }

        ///gray-to-binary-conversion 
        private static int grayToBin(int gray, int bitlength)
        {
            // Works from the top bit down: each binary bit is the Gray bit XOR the binary bit
            // above it. Gray 110 with length 3 gives 100, which is 4.
            int bin = 0;
            for (int i = bitlength - 1; i >= 0; i--)
            {
                bin |= ((1 << (i + 1) & bin) >> 1) ^ (1 << i & gray);
            }
            return bin;
        }

        /// <summary>
        /// NIC supplement-B
        /// </summary>
        private static string getNICsb(string binFrame)
        {
            // The NIC supplement is the single bit at 39, returned as "0" or "1".
            return binFrame.Substring(39,1);
        }

        public static string getGeocodeAir(string binFrame, string icao)
        {
            try
            {

                // Bit 53 selects the odd or even slot, and bits 54-87 hold 17 latitude bits
                // followed by 17 longitude bits. Each slot keeps only its latest frame.
                string oddOrEvenBit = binFrame.Substring(53, 1);
                if (oddOrEvenBit == "1")
                {
                    MainForm.aircraftList[icao].PosFrameOdd = binFrame.Substring(54, 34);
                    // Bit 52 is kept as the frame's time flag; the time stamp below decides which
                    // frame, odd or even, the final position is taken from.
                    MainForm.aircraftList[icao].PosFrame1TimeOdd = binFrame.Substring(52, 1);
                    MainForm.aircraftList[icao].PosFrame1TimeStamp = DateTime.Now;

                }
                else
                {
                    MainForm.aircraftList[icao].PosFrameEven = binFrame.Substring(54, 34);
                    MainForm.aircraftList[icao].PosFrame2TimeEven = binFrame.Substring(52, 1);
                    MainForm.aircraftList[icao].PosFrame2TimeStamp = DateTime.Now;
                }
                // Both slots must be filled, so the first position frame for an aircraft always
                // returns "".
                if (MainForm.aircraftList[icao].PosFrameEven != null && MainForm.aircraftList[icao].PosFrameOdd != null)
                {
                    // The gap is taken as an absolute number of seconds, whichever frame came
                    // first.
                    double nPosFTimeD0;

                    if (MainForm.aircraftList[icao].PosFrame2TimeStamp < MainForm.aircraftList[icao].PosFrame1TimeStamp)
                    {
                        TimeSpan PosFTimeD0 = MainForm.aircraftList[icao].PosFrame1TimeStamp - MainForm.aircraftList[icao].PosFrame2TimeStamp;
                        nPosFTimeD0 = PosFTimeD0.TotalSeconds;
                    }
                    else
                    {
                        TimeSpan PosFTimeD0 = MainForm.aircraftList[icao].PosFrame2TimeStamp - MainForm.aircraftList[icao].PosFrame1TimeStamp;
                        nPosFTimeD0 = PosFTimeD0.TotalSeconds;
                    }

                    // Pairs more than 14 seconds apart are not combined. The stale slot must be
                    // refreshed by a new frame before a fix appears.
                    if (MainForm.aircraftList[icao].PosFrameEven.Length == 34 && MainForm.aircraftList[icao].PosFrameOdd.Length == 34 && nPosFTimeD0 <= 14)
                    {
                        // Dividing by 131072 (2^17) turns each 17-bit count into a fraction in [0,
                        // 1), rounded to four places. For example, 65536 gives 0.5.
                        double nPfLatCprEven = Math.Round(bin2int(MainForm.aircraftList[icao].PosFrameEven.Substring(0, 17)) / 131072.0, 4);
                        double nPfLonCprEven = Math.Round(bin2int(MainForm.aircraftList[icao].PosFrameEven.Substring(17, 17)) / 131072.0, 4);
                        double nPfLatCprOdd = Math.Round(bin2int(MainForm.aircraftList[icao].PosFrameOdd.Substring(0, 17)) / 131072.0, 4);
                        double nPfLonCprOdd = Math.Round(bin2int(MainForm.aircraftList[icao].PosFrameOdd.Substring(17, 17)) / 131072.0, 4);

                        // Even latitude zones are 360/60 = 6 degrees wide and odd zones 360/59
                        // degrees.
                        double nPfdLatD0 = 6;
                        double nPfdLatD1 = (double)360 / 59;

                        // Compute latitude index 'j'
                        double j = Math.Floor(((59 * nPfLatCprEven - 60 * nPfLatCprOdd) + 0.5));


                        // Compute latitude
                        float nLatitudeEven = doubleToFloat(nPfdLatD0 * (pModulo(j, 60) + nPfLatCprEven));
                        // Continuing the example, even is 6 * 53.7 = 322.2 and odd is 360/59 *
                        // 52.8, about 322.17. Both are later moved below zero.
                        float nLatitudeOdd = doubleToFloat(nPfdLatD1 * (pModulo(j, 59) + nPfLatCprOdd));

                        // Check that both are in the same latitude zone
                        if (cprNL(nLatitudeEven) != cprNL(nLatitudeOdd)) { return ""; }

                        // Values of 270 and above are southern latitudes: the 322.2 above becomes
                        // -37.8.
                        if (nLatitudeEven >= 270) { nLatitudeEven -= 360; }

                        if (nLatitudeOdd >= 270) { nLatitudeOdd -= 360; }

                        // Check that both are in the same latitude zone, again?
                        if (cprNL(nLatitudeEven) != cprNL(nLatitudeOdd)) { return ""; }

                        // Perform the longitude computation with the more recent
                        // of the two messages
                        double PfDlonD0;
                        double m;
                        double ReturnPoslon;
                        double ReturnPoslat;

                        // The frame received later gives the result; when both have the same time
                        // stamp the odd frame is used.
                        if (MainForm.aircraftList[icao].PosFrame2TimeStamp > MainForm.aircraftList[icao].PosFrame1TimeStamp)
                        {
                            PfDlonD0 = _cprN(nLatitudeEven, 0);
                            // m is the longitude zone index, rounded to the nearest whole number.
                            // The zone count ni comes from _cprN, which is never below 1, and the
                            // even frame's fraction places the longitude inside the zone.
                            m = Math.Floor((nPfLonCprEven * (cprNL(nLatitudeEven) - 1)) - (nPfLonCprOdd * cprNL(nLatitudeEven)) + 0.5);
                            ReturnPoslon = 360 / PfDlonD0 * (pModulo(m, PfDlonD0) + nPfLonCprEven);
                            ReturnPoslat = nLatitudeEven;
                        }

                        else
                        {
                            // The odd branch subtracts one from the zone count through the is_odd
                            // argument, matching the 59-zone latitude grid.
                            PfDlonD0 = _cprN(nLatitudeOdd, 1);
                            m = Math.Floor((nPfLonCprEven * (cprNL(nLatitudeOdd) - 1)) - (nPfLonCprOdd * cprNL(nLatitudeOdd)) + 0.5);
                            ReturnPoslon = (360 / PfDlonD0) * (pModulo(m, PfDlonD0) + nPfLonCprOdd);
                            ReturnPoslat = nLatitudeOdd;
                        }

                        // Longitudes above 180 are moved to the western half, so 350 becomes -10.
                        if (ReturnPoslon > 180) { ReturnPoslon -= 360; }

                        // When the settings ask for it, the first airborne fix becomes the
                        // reference used by surface decoding. airSetDone stops later fixes from
                        // moving it.
                        if (myGlobals.sourceRefLatLon == 1 && !myGlobals.airSetDone)
                        {
                            myGlobals.lat_ref = Math.Round(ReturnPoslat, 5);
                            myGlobals.lon_ref = Math.Round(ReturnPoslon, 5);
                            myGlobals.airSetDone = true;
                        }
                        // The text is "lat,lon" rounded to five places, written with the current
                        // culture's number format.
                        return Math.Round(ReturnPoslat, 5).ToString() + "," + Math.Round(ReturnPoslon, 5).ToString();

                    }

                }

                return "";
            }
            catch (Exception)
            {

            }

            return "";
        }

        public static string getGeocodeGround(string binFrame, string icao)
        {
            try
            {
                // A reference of exactly 0 on either axis is treated as unset, so a station on the
                // equator or the zero meridian gets this message instead of a position.
                if (myGlobals.lat_ref == 0 || myGlobals.lon_ref == 0)
                {
                    return "Invalid Lat/lon ref in settings";
                }

                string oddOrEvenBit = binFrame.Substring(53, 1);


                // Surface frames use the same odd and even slots as airborne ones, so an airborne
                // frame and a surface frame for one aircraft can be paired with each other.
                if (oddOrEvenBit == "1")
                {
                    MainForm.aircraftList[icao].PosFrameOdd = binFrame.Substring(54, 34);
                    MainForm.aircraftList[icao].PosFrame1TimeOdd = binFrame.Substring(52, 1);
                    MainForm.aircraftList[icao].PosFrame1TimeStamp = DateTime.Now;

                }
                else
                {
                    MainForm.aircraftList[icao].PosFrameEven = binFrame.Substring(54, 34);
                    MainForm.aircraftList[icao].PosFrame2TimeEven = binFrame.Substring(52, 1);
                    MainForm.aircraftList[icao].PosFrame2TimeStamp = DateTime.Now;
                }



                if (MainForm.aircraftList[icao].PosFrameEven != null && MainForm.aircraftList[icao].PosFrameOdd != null)
                {

                    double nPosFTimeD0 = MainForm.aircraftList[icao].PosFrame2TimeStamp < MainForm.aircraftList[icao].PosFrame1TimeStamp
                        ? (MainForm.aircraftList[icao].PosFrame1TimeStamp - MainForm.aircraftList[icao].PosFrame2TimeStamp).TotalSeconds
                        : (MainForm.aircraftList[icao].PosFrame2TimeStamp - MainForm.aircraftList[icao].PosFrame1TimeStamp).TotalSeconds;

        
                    if (MainForm.aircraftList[icao].PosFrameEven.Length == 34 && MainForm.aircraftList[icao].PosFrameOdd.Length == 34 && nPosFTimeD0 <= 14)
                    {
                        double nPfLatCprEven = Math.Round(bin2int(MainForm.aircraftList[icao].PosFrameEven.Substring(0, 17)) / 131072.0, 4);
                        double nPfLonCprEven = Math.Round(bin2int(MainForm.aircraftList[icao].PosFrameEven.Substring(17, 17)) / 131072.0, 4);
                        double nPfLatCprOdd = Math.Round(bin2int(MainForm.aircraftList[icao].PosFrameOdd.Substring(0, 17)) / 131072.0, 4);
                        double nPfLonCprOdd = Math.Round(bin2int(MainForm.aircraftList[icao].PosFrameOdd.Substring(17, 17)) / 131072.0, 4);

                        // Surface zones are a quarter of the airborne ones: 90/60 = 1.5 degrees
                        // even and 90/59 odd.
                        double nPfdLatD0 = 1.5;
                        double nPfdLatD1 = (double)90 / 59;

                        // Compute latitude index 'j'
                        double j = Math.Floor(((59 * nPfLatCprEven - 60 * nPfLatCprOdd) + 0.5));
                        // Compute latitude

                        float nLatitudeEven = doubleToFloat(nPfdLatD0 * (pModulo(j, 60) + nPfLatCprEven));
                        float nLatitudeOdd = doubleToFloat(nPfdLatD1 * (pModulo(j, 59) + nPfLatCprOdd));
                        float nLatitudeEven90 = nLatitudeEven - 90;
                        float nLatitudeOdd90 = nLatitudeOdd - 90;

                        // The surface result only covers 0-90 degrees, so a reference in the
                        // southern hemisphere moves both latitudes down by 90. For example, 52.1
                        // becomes -37.9.
                        if (myGlobals.lat_ref < 0)
                            nLatitudeEven = nLatitudeEven90;
                        if (myGlobals.lat_ref < 0)
                            nLatitudeOdd = nLatitudeOdd90;

                        // Check that both are in the same latitude zone
                        if (cprNL(nLatitudeEven) != cprNL(nLatitudeOdd)) { return ""; }

                        if (nLatitudeEven >= 270) { nLatitudeEven -= 360; }

                        if (nLatitudeOdd >= 270) { nLatitudeOdd -= 360; }

                        // Check that both are in the same latitude zone, again?
                        if (cprNL(nLatitudeEven) != cprNL(nLatitudeOdd)) { return ""; }
                        // Perform the longitude computation with the more recent
                        // of the two messages
                        double nPfdLonD0;
                        double m;
                        double ReturnPoslon;
                        double ReturnPoslat;

                        if (MainForm.aircraftList[icao].PosFrame2TimeStamp > MainForm.aircraftList[icao].PosFrame1TimeStamp)
                        {
                            nPfdLonD0 = _cprN(nLatitudeEven, 0);
                            m = Math.Floor((nPfLonCprEven * (cprNL(nLatitudeEven) - 1)) - (nPfLonCprOdd * cprNL(nLatitudeEven)) + 0.5);
                            // The 90-degree span replaces the airborne 360, leaving the longitude
                            // ambiguous between four quarters of the globe.
                            ReturnPoslon = (90 / nPfdLonD0) * (pModulo(m, nPfdLonD0) + nPfLonCprEven);
                            ReturnPoslat = nLatitudeEven;
                        }

                        else
                        {
                            nPfdLonD0 = _cprN(nLatitudeOdd, 1);
                            m = Math.Floor((nPfLonCprEven * (cprNL(nLatitudeOdd) - 1)) - (nPfLonCprOdd * cprNL(nLatitudeOdd)) + 0.5);
                            ReturnPoslon = (90 / nPfdLonD0) * (pModulo(m, nPfdLonD0) + nPfLonCprOdd);
                            ReturnPoslat = nLatitudeOdd;
                        }

                        //Resolve 4 quadrants
                        double[] Poscand = new double[4];
                        Poscand[0] = ReturnPoslon;
                        Poscand[1] = ReturnPoslon + 90;
                        Poscand[2] = ReturnPoslon + 180;
                        Poscand[3] = ReturnPoslon + 270;

                        for (int i = 0; i < 4; i++)
                        {
                            Poscand[i] = (pModulo(Poscand[i] + 180, 360) - 180);
                        }


                        double[] AbsDiff = new double[4];

                        for (int i = 0; i < 4; i++)
                        {
                            AbsDiff[i] = Math.Abs(myGlobals.lon_ref - Poscand[i]);
                        }


                        double min = AbsDiff[0];
                        int minLoc = 0;

                        for (int i = 1; i < 4; i++)
                        {
                            // The candidate closest to the reference longitude wins. For reference
                            // 100 the differences are 90, 0, 270 and 180, so 100 is chosen; on a
                            // tie the earlier candidate stays.
                            if (min > AbsDiff[i]) { min = AbsDiff[i]; minLoc = i; }
                        }

                        ReturnPoslon = Poscand[minLoc];

                        return Math.Round(ReturnPoslat, 5).ToString() + "," + Math.Round(ReturnPoslon, 5).ToString();

                    }

                }

                return "";
            }
            catch (Exception)
            {

            }

            return "";
        }


        /// <summary>
        /// Decodes one surface frame against the reference position alone, without the stored odd
        /// and even slots, so it needs no earlier frame.
        /// </summary>
        public static string getGeocodeGroundSingleMessage(string binFrame, string icao)
        {
            try
            {
                // Retrieves the CPR format T-bit
                // 1 (odd) or 0 (even)
                string oddOrEvenBit = binFrame.Substring(53, 1);

                // Normalize LAT and LON values for modulus operations
                double LAT = Math.Round(bin2int(binFrame.Substring(54, 17)) / 131072.0, 4);
                // Latitude and longitude counts are bits 54-70 and 71-87, each scaled to a
                // fraction by 2^17.
                double LON = Math.Round(bin2int(binFrame.Substring(71, 17)) / 131072.0, 4);

                // Depending on whether this is an odd frame...
                int isOddFrame = 0;
                double Dlat = 0;

                if (oddOrEvenBit == "1")
                {
                    Dlat = (90 / 59.0);
                    isOddFrame = 1;

                }
                else
                {
                    Dlat = 1.5;
                }

                //My Home Latitude
                double mhlat = myGlobals.lat_ref;

                // Calculate the Latitude Index to be used in the calculation
                double j = Math.Floor(mhlat / Dlat) + Math.Floor(0.5 + (pModulo(mhlat, Dlat) / Dlat) - LAT);

                // Calculate Relative Latitude
                double relLat = Dlat * (j + LAT);

                // Calculate the Delta Longitude to be used in the calculation
                // Takes into account if this is an odd frame or not
                double Nl = cprNL(relLat) - (isOddFrame);
                double Dlon = 0;

                // A zone count of zero or less, as cprNL minus the odd flag can give near the
                // poles, falls back to a single 90-degree zone.
                if (Nl > 0)
                {
                    Dlon = 90 / Nl;
                }
                else
                {
                    Dlon = 90;
                }


                //My Home Longitude
                double mhlon = myGlobals.lon_ref;

                // The zone index comes from the reference longitude in the same way as j does from
                // the reference latitude, choosing the zone that puts the result nearest the
                // reference.
                double m = Math.Floor(mhlon / Dlon);
                double tempmult = Math.Floor(0.5 + pModulo(mhlon, Dlon) / Dlon - LON);
                m = m + tempmult;

                double Puselon = (Dlon * (m + LON));


                // Round values off to 5 decimal places
                relLat = Math.Round(relLat, 5);
                Puselon = Math.Round(Puselon, 5);
                return relLat.ToString() + "," + Puselon.ToString();
            }
            catch (Exception)
            {

            }

            return "";
        }

        public static float doubleToFloat(double input)
        {
            float result = (float)input;

            // Out-of-range values are clamped to the largest finite float instead of infinity. NaN
            // is returned unchanged.
            if (float.IsPositiveInfinity(result))
                return float.MaxValue;
            else if (float.IsNegativeInfinity(result))
                return float.MinValue;
            else
                return result;
        }


        public static double _cprN(double lat, int is_odd)
        {
            // Subtracting the odd flag reduces the zone count for odd frames, with a floor of 1.
            // At 60 degrees cprNL gives 29, so an odd frame uses 28.
            double nl = (cprNL(lat) - is_odd);
            if (nl > 1) { return nl; }
            return 1;
        }

        private static double cprNL(double lat)
        {
            try
            {
                // NZ is the number of latitude zones between the equator and a pole, so the
                // equator-side zone size is 90/15 = 6 degrees.
                int NZ = 15;

                //Effect of Latitude On Longitude Zone Number

                double a = 1 - Math.Cos(Math.PI / (2 * NZ));
                double b = Math.Pow(Math.Cos((Math.PI / 180.0) * Math.Abs(lat)), 2);

                double qq = (1 - (a / b));

                double c = 2 * Math.PI;
                // At latitude 60, a is about 0.00548 and b is 0.25, so qq is about 0.97809. Acos
                // of that is about 0.2097, and 2*pi divided by it is 29.96, which floors to 29.
                double nx = Math.Floor(c / Math.Acos(qq));

                return (nx);
            }
            catch (Exception)
            {
                return (1);
            }
        }


        private static string getSurveillanceStatus(string binFrame)
        {
            // Bits 37-38 are the surveillance status. Each of the four patterns has a label, and
            // the default would echo the raw bits.
            string strRtrnVal = binFrame.Substring(37, 2);
            switch (strRtrnVal)
            {
                case "00":
                    { return "0 No condition information"; }
                case "01":
                    { return "1 Permanent alert"; }
                case "10":
                    { return "2 Temporary alert"; }
                case "11":
                    { return "3 SPI condition"; }
                default: { return (strRtrnVal); }
            }

        }

        private static string getMovement(string binFrame)
        {
            // Seven-bit movement code in bands; codes 125-127 fall through to the "Unsupported"
            // text.
            int aInt = bin2int(binFrame.Substring(37, 7));

            // For example, code 50 falls in 39-93 and returns "15kt - 70kt Gnd". The codes 2-8
            // band starts at 0.125 kt.
            if (aInt == 0) { return "No Info Available"; }
            if (aInt == 1) { return "Aircraft Stopped 0 knots"; }
            if (aInt > 1 && aInt < 9) { return "0.125kt - 1kt Gnd"; }
            if (aInt > 8 && aInt < 13) { return "1kt - 2kt Gnd"; }
            if (aInt > 12 && aInt < 39) { return "2kt - 15kt Gnd"; }
            if (aInt > 38 && aInt < 94) { return "15kt - 70kt Gnd"; }
            if (aInt > 93 && aInt < 109) { return "70kt - 100kt Gnd"; }
            if (aInt > 108 && aInt < 124) { return "100kt - 175kt Gnd"; }
            if (aInt == 124) { return "+175kt Gnd"; }

            return " Unsupported ground speed code " + aInt.ToString();
        }

    }
}
