/*
 * Builds a machine identifier as an MD5 hex string. The hash covers the sorted physical addresses
 * of all non-loopback network interfaces plus the processor count, the OS bitness and the
 * PROCESSOR_IDENTIFIER environment variable.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace mdc
{
    //*******************************************************************************************************************
    //Hardware-ID dieses PCs: Hash über die Adressen der Netzwerkkarten und den Prozessor
    //*******************************************************************************************************************
    public static class FingerPrint
    {
        public static string Value()
        {
            // Sorting makes the result independent of the order in which the interfaces are
            // listed, but adding or removing an adapter changes it.
            string adressen = string.Join(";", NetworkInterface.GetAllNetworkInterfaces()
                .Where(karte => karte.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(karte => karte.GetPhysicalAddress().ToString())
                .OrderBy(adresse => adresse));
            string prozessor = Environment.ProcessorCount + ";" + Environment.Is64BitOperatingSystem + ";" + Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER");

            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(adressen + "|" + prozessor));
                // BitConverter writes dash-separated byte pairs; dropping the dashes leaves 32
                // uppercase hex characters for the 16-byte hash.
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }
    }
}
