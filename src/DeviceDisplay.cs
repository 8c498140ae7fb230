/*
 * Lists the attached devices through the native library. It reads the device count once, then asks
 * for each device's name by index. Each name is wrapped in an object whose ToString returns that
 * name, so a list control can show it directly.
 */
using System;
using TransponderReport;

namespace TransponderReport
{
    public class DeviceDisplay
    {
        public UInt32 Index { get; private set; }
        public string Name { get; set; }

        public static DeviceDisplay[] GetActiveDevices()
        {
            var numberOfDevices = NativeMethods.rtlsdr_get_device_count();
            // The array is sized from that single count; a count of zero yields an empty array.
            var results = new DeviceDisplay[numberOfDevices];

            for (UInt32 i = 0; i < numberOfDevices; i++)
            {
                // The loop variable is the zero-based index passed to the name query and stored as
                // Index.
                var deviceName = NativeMethods.rtlsdr_get_device_name(i);
                results[i] = new DeviceDisplay
                {
                    Index = i,
                    Name = deviceName
                };
            }

            return results;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
