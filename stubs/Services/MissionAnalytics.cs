// Stand-in for the analytics service that TDGManager reports level missions to: the reports are
// kept in order and printed, and nothing is sent anywhere.
using System;
using System.Collections.Generic;

namespace AnalyticsService
{
    public static class MissionAnalytics
    {
        public static readonly List<string> Reports = new List<string>();

        public static void Begin(string mission) { Report("begin " + mission); }
        public static void Completed(string mission) { Report("completed " + mission); }
        public static void Failed(string mission, string cause) { Report("failed " + mission + ": " + cause); }

        static void Report(string line)
        {
            Reports.Add(line);
            Console.WriteLine("analytics: " + line);
        }
    }
}
