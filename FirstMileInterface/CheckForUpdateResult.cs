using System.Collections.Generic;

namespace FirstMileInterface
{
    /// <summary>
    /// Typed view of the key=value reply to an update check. Every property stays at its default
    /// when its key is missing or its value does not parse.
    /// </summary>
    public class CheckForUpdateResult : DataContainer
    {
        /// <summary>
        /// Whether a newer version can be installed.
        /// </summary>
        public bool UpdateAvailable { get; private set; }
        /// <summary>
        /// Version reported by the update service.
        /// </summary>
        public string Version { get; private set; }

        public static CheckForUpdateResult TryParse(string values)
        {
            var results = new CheckForUpdateResult();
            results.Read(ParseMultiLineKeyValues(values));
            return results;
        }
        protected void Read(Dictionary<string, string> data)
        {
            if (data.TryGetValue("UPDATEAVAILABLE", out string raw) && int.TryParse(raw, out int available))
            {
                this.UpdateAvailable = available == 1;
            }
            if (data.TryGetValue("VERSION", out raw))
            {
                this.Version = raw;
            }
        }
    }
    /// <summary>
    /// Reply to an update check that may also install the update.
    /// </summary>
    public class CheckForUpdatesResult : CheckForUpdateResult
    {
        /// <summary>
        /// Whether the update was installed.
        /// </summary>
        public bool Installed { get; private set; }

        public static new CheckForUpdatesResult TryParse(string values)
        {
            var results = new CheckForUpdatesResult();
            var data = ParseMultiLineKeyValues(values);
            results.Read(data);
            if (data.TryGetValue("INSTALLED", out string raw) && int.TryParse(raw, out int installed))
            {
                results.Installed = installed == 1;
            }
            return results;
        }
    }
}
