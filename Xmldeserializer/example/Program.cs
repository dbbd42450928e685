namespace Xml_deserializer.Example
{
    using System;
    using System.Globalization;

    /// <summary>
    /// A trip, saved to and read back from an XML file.
    /// </summary>
    public class Trip
    {
        public string Name { get; set; }

        public double Distance { get; set; }
    }

    /// <summary>
    /// Saves a trip made from the command line (file, name, distance) with Xml.Serialize, reads it back with
    /// Xml.Deserialize and prints what came back.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("Usage: FILE NAME DISTANCE");
                return 2;
            }
            Trip trip = new Trip { Name = args[1], Distance = double.Parse(args[2], CultureInfo.InvariantCulture) };
            Console.WriteLine("Serialize: " + Xml.Serialize(trip, args[0]));
            Trip read = Xml.Deserialize<Trip>(args[0]);
            if (read == null)
            {
                Console.WriteLine("Deserialize: null (the file could not be written or read)");
                return 1;
            }
            Console.WriteLine("Deserialize: " + read.Name + ", " + read.Distance.ToString(CultureInfo.InvariantCulture));
            return 0;
        }
    }
}
