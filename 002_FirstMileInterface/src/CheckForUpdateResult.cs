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
            var data = ParseMultiLineKeyValues(values);
            if (data.TryGetValue("UPDATEAVAILABLE", out string raw) && int.TryParse(raw, out int available))
            {
                results.UpdateAvailable = available == 1;
            }
            if (data.TryGetValue("VERSION", out raw))
            {
                results.Version = raw;
            }
            return results;
        }
    }
    /// <summary>
    /// Reply to an update check that may also install the update.
    /// </summary>
    public class CheckForUpdatesResult : DataContainer
    {
        /// <summary>
        /// Whether a newer version can be installed.
        /// </summary>
        public bool UpdateAvailable { get; private set; }
        /// <summary>
        /// Version reported by the update service.
        /// </summary>
        public string Version { get; private set; }
        /// <summary>
        /// Whether the update was installed.
        /// </summary>
        public bool Installed { get; private set; }

        public static CheckForUpdatesResult TryParse(string values)
        {
            var check = CheckForUpdateResult.TryParse(values);
            var results = new CheckForUpdatesResult { UpdateAvailable = check.UpdateAvailable, Version = check.Version };
            if (ParseMultiLineKeyValues(values).TryGetValue("INSTALLED", out string raw) && int.TryParse(raw, out int installed))
            {
                results.Installed = installed == 1;
            }
            return results;
        }
    }
}
