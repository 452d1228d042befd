// Stand-in for the time-event server: a folder (Strings.URL_TIMEEVENT) whose events.txt lists
// events with their period and rewards ("id yyyy-MM-dd yyyy-MM-dd compIdx:compCnt,..."). An
// event open now is handed out once; given.txt records it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

public static class TimeEventServer
{
    public static List<DataServerEvent> TakeOpenEvents(string address)
    {
        string folder = new Uri(address).LocalPath;
        string givenFile = Path.Combine(folder, "given.txt");
        var given = new HashSet<string>(File.Exists(givenFile) ? File.ReadAllLines(givenFile) : new string[0]);
        var open = new List<DataServerEvent>();
        DateTime now = DateTime.Now;

        foreach (string line in File.ReadAllLines(Path.Combine(folder, "events.txt")))
        {
            string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 4 || given.Contains(parts[0])) continue;
            DateTime start = DateTime.ParseExact(parts[1], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            DateTime end = DateTime.ParseExact(parts[2], "yyyy-MM-dd", CultureInfo.InvariantCulture).AddDays(1);
            if (now < start || now >= end) continue;

            var rewards = new List<DataServerEvent.Reward>();
            foreach (string item in parts[3].Split(','))
            {
                string[] pair = item.Split(':');
                rewards.Add(new DataServerEvent.Reward { compIdx = int.Parse(pair[0]), compCnt = int.Parse(pair[1]) });
            }
            open.Add(new DataServerEvent { eventId = parts[0], compList = rewards.ToArray() });
            File.AppendAllLines(givenFile, new[] { parts[0] });
        }
        return open;
    }
}
