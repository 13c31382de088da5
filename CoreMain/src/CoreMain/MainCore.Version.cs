using System;
using System.Diagnostics;
using System.Net.Http;
using CoreSharedResources.Dialogs;

namespace CoreMain
{
    /// <summary>
    /// The check for a newer version of the program. The vendor's addresses that the program
    /// names are not called as they stand: the setting "versionserver" (in the crash reporter's
    /// registry key) gives the server that answers them, this machine when it is unset. When no
    /// server answers there is no new version.
    /// </summary>
    public partial class MainCore
    {
        private const string DefaultServer = "http://localhost";

        /// <summary>
        /// The address with its scheme and host replaced by the server that the setting names.
        /// </summary>
        public string PointAtServer(string url, string settingName)
        {
            string server = null;
            try
            {
                server = GetRegistryForSkickaKrashfil().Read(settingName);
            }
            catch (PlatformNotSupportedException)
            {
            }
            if (string.IsNullOrEmpty(server))
            {
                server = DefaultServer;
            }
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                return url;
            }
            return server.TrimEnd('/') + uri.PathAndQuery;
        }

        /// <summary>
        /// The version that the version file at the address holds, or null when there is no
        /// answer or no version.
        /// </summary>
        public Version GetWebVersion(string url)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    client.Timeout = TimeSpan.FromSeconds(5);
                    string text = client.GetStringAsync(PointAtServer(url, "versionserver")).GetAwaiter().GetResult();
                    Version version;
                    if (Version.TryParse(text.Trim(), out version))
                    {
                        return version;
                    }
                }
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is System.Threading.Tasks.TaskCanceledException || ex is InvalidOperationException || ex is UriFormatException)
            {
            }
            return null;
        }

        public bool CheckIfNewVersionExist(Version currentVersion, Version webVersion)
        {
            return webVersion > currentVersion;
        }

        /// <summary>
        /// Opens the page where the new version is fetched.
        /// </summary>
        public void GetNewVersion(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo(PointAtServer(url, "versionserver")) { UseShellExecute = true });
            }
            catch (Exception ex) when (ex is System.ComponentModel.Win32Exception || ex is InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Compares the program's version with the one at versionUrl and offers the download
        /// page when a newer one exists; with showMessage the user is also told when there is
        /// none.
        /// </summary>
        public void CheckNewVersion(string currentVersion, string versionUrl, string downloadUrl, bool showMessage)
        {
            Version current;
            Version.TryParse(currentVersion, out current);
            Version webVersion = GetWebVersion(versionUrl);
            if (CheckIfNewVersionExist(current, webVersion))
            {
                if (QuickMessage.Show("Det finns en ny version av programmet. Vill du hämta den nu?", "Ny version", QuickMessage.Type.YesNo, QuickMessage.Image.Question) == QuickMessage.ReturnValue.Yes)
                {
                    GetNewVersion(downloadUrl);
                }
            }
            else if (showMessage)
            {
                QuickMessage.Show("Du har den senaste versionen av programmet.", "Ny version", QuickMessage.Type.OK, QuickMessage.Image.Information);
            }
        }
    }
}
