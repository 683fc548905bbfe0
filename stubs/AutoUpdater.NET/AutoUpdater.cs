// Stand-in for Autoupdater.NET.Official (namespace AutoUpdaterDotNET): fetches the update info, lets the
// program parse it and tells the user in a MessageBox when a newer version is offered; it installs nothing.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;

namespace AutoUpdaterDotNET
{
    public delegate void ParseUpdateInfoHandler(ParseUpdateInfoEventArgs args);

    public class UpdateInfoEventArgs
    {
        public string CurrentVersion { get; set; }

        public string ChangelogURL { get; set; }

        public string DownloadURL { get; set; }
    }

    public class ParseUpdateInfoEventArgs
    {
        public string RemoteData { get; set; }

        public UpdateInfoEventArgs UpdateInfo { get; set; }
    }

    public static class AutoUpdater
    {
        public static Version InstalledVersion { get; set; }

        public static event ParseUpdateInfoHandler ParseUpdateInfoEvent;

        public static void Start(string url)
        {
            Task.Run(async () =>
            {
                string remoteData;
                try
                {
                    using var client = new HttpClient();
                    remoteData = await client.GetStringAsync(url);
                }
                catch (Exception)
                {
                    return;
                }

                var args = new ParseUpdateInfoEventArgs { RemoteData = remoteData };
                // With no handler, nothing is shown here; the real AutoUpdater.NET then parses the
                // data as its own XML.
                ParseUpdateInfoEvent?.Invoke(args);

                // A null InstalledVersion counts as older than any offered version here; the real
                // library then uses the running assembly's version.
                if (args.UpdateInfo != null && new Version(args.UpdateInfo.CurrentVersion) > InstalledVersion)
                    MessageBox.Show("Version " + args.UpdateInfo.CurrentVersion + " ist verfügbar:\n" + args.UpdateInfo.DownloadURL, "Update");
            });
        }
    }
}
