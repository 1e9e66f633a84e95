// Stand-in for the MAT install-tracking SDK (a tracking service; none is reachable here): it says
// what it was asked.
using System;

namespace MATSDK
{
    public static class MATBinding
    {
        static string advertiser;

        public static void Init(string advertiserId, string conversionKey)
        {
            advertiser = advertiserId;
            Console.WriteLine("MAT: init for " + advertiserId);
        }

        public static void MeasureSession() => Console.WriteLine("MAT: session measured for " + (advertiser ?? "no advertiser"));
    }
}
