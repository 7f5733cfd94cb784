/*
 * Runs as a settings server or as its client. The server registers an ExampleServer, whose one
 * in-memory ExampleSettings answers every settings request, and then blocks for good. The client
 * writes the given key=value pairs, reads the same keys back, prints them and disconnects.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ixvera.IFace.Colori;

// `server` serves settings kept in memory; `client [host] key=value ...` stores the pairs there,
// reads them back and prints them.
class Program
{
    static int Main(string[] args)
    {
        // Thread.Sleep(Timeout.Infinite) never returns, so in server mode control never reaches
        // the client checks below.
        if (args.Length > 0 && args[0] == "server")
        {
            ServerConnector.RegisterServer(new ExampleServer());
            Console.WriteLine("Serving; stop with Ctrl+C.");
            Thread.Sleep(Timeout.Infinite);
        }
        if (args.Length == 0 || args[0] != "client")
        {
            Console.Error.WriteLine("usage: server | client [host] key=value ...");
            return 2;
        }
        // A second argument without '=' is the host: "client box a=1" gives first 2 and connects
        // to box, while "client a=1" gives first 1 and the default connection.
        int first = args.Length > 1 && !args[1].Contains('=') ? 2 : 1;
        IServer server = first == 2 ? ServerConnector.Connect(args[1]) : ServerConnector.Connect();
        ISettings settings = server.GetSettingsServer("example");
        var items = new List<SettingItem>();
        var keys = new List<string>();
        for (int i = first; i < args.Length; i++)
        {
            // Splitting into at most two parts keeps any later '=' in the value: "a=b=c" stores
            // key a with "b=c", and a bare "a" stores an empty string.
            string[] pair = args[i].Split('=', 2);
            items.Add(new SettingItem { Key = pair[0], Values = new List<string> { pair.Length > 1 ? pair[1] : "" } });
            keys.Add(pair[0]);
        }
        settings.SetSetting(items);
        foreach (SettingItem item in settings.GetSetting(keys))
        {
            Console.WriteLine(item.Key + "=" + string.Join(",", item.Values));
        }
        ServerConnector.Disconnect(server);
        return 0;
    }
}

class ExampleSettings : ISettings
{
    /// <summary>
    /// Holds the list each key was last set to and is also the lock for reads and writes; a key
    /// repeated in one SetSetting call keeps its later value.
    /// </summary>
    private readonly Dictionary<string, List<string>> mValues = new Dictionary<string, List<string>>();

    public List<SettingItem> GetSetting(List<string> keys)
    {
        lock (mValues)
        {
            // Answers in the order the keys were asked for; a key never set comes back with an
            // empty list instead of being left out.
            return keys.ConvertAll(k => new SettingItem { Key = k, Values = mValues.TryGetValue(k, out var v) ? v : new List<string>() });
        }
    }

    public void SetSetting(List<SettingItem> items)
    {
        lock (mValues)
        {
            items.ForEach(item => mValues[item.Key] = item.Values);
        }
    }

    public PossibleValues GetPossibleValues(string key) { throw new NotSupportedException(); }
}

class ExampleServer : IServer
{
    private readonly ExampleSettings mSettings = new ExampleSettings();

    /// <summary>
    /// Every name gets the same store, and the other members throw NotSupportedException.
    /// </summary>
    public ISettings GetSettingsServer(string name) { return mSettings; }
    public IConfiguration OpenConfiguration(string name, bool readOnly, bool transactional) { throw new NotSupportedException(); }
    public void Subscribe(ISubscriber subscriber) { throw new NotSupportedException(); }
    public void Unsubscribe(ISubscriber subscriber) { throw new NotSupportedException(); }
    public void CreateBackup(string directory, IActionReply actionReply) { throw new NotSupportedException(); }
    public void RestoreBackup(string directory, bool calibration, IActionReply actionReply) { throw new NotSupportedException(); }
    public void RestoreDefault(Continent continent) { throw new NotSupportedException(); }
    public bool CreateReport(string file, List<CmSetNameMapping> cmSetNameMappings) { throw new NotSupportedException(); }
}
