// Stand-in for the BMS pack: the values it answers from. They come from a values file
// (stubs/pack.values shows the format), re-read when the file changes; what the program writes
// is kept in memory and overrides the file's value until the file changes again.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BmsSim
{
    public class Values
    {
        private readonly string path;
        private DateTime stamp;
        private Dictionary<string, string> file = new Dictionary<string, string>();
        private readonly Dictionary<string, string> written = new Dictionary<string, string>();

        public Values(string path)
        {
            this.path = path;
            Reload();
        }

        private void Reload()
        {
            DateTime now = File.GetLastWriteTimeUtc(path);
            if (now == stamp) return;
            var read = new Dictionary<string, string>();
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Split('#')[0];
                int eq = line.IndexOf('=');
                if (eq > 0) read[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            file = read;
            written.Clear();
            stamp = now;
        }

        public string Get(string key, string fallback = "")
        {
            lock (this)
            {
                Reload();
                string v;
                return written.TryGetValue(key, out v) || file.TryGetValue(key, out v) ? v : fallback;
            }
        }

        public void Set(string key, string value)
        {
            lock (this) { Reload(); written[key] = value; }
        }

        /// <summary>Forgets what the program wrote to the matching keys: they read from the file again.</summary>
        public void Forget(Func<string, bool> match)
        {
            lock (this) { foreach (string key in written.Keys.Where(match).ToList()) written.Remove(key); }
        }

        public double Double(string key) { return double.Parse(Get(key, "0"), CultureInfo.InvariantCulture); }

        public int Int(string key) { return (int)Math.Round(Double(key)); }

        public int[] List(string key)
        {
            return Get(key).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s.Trim())).ToArray();
        }
    }
}
