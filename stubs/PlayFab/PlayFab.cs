// Stand-in for PlayFab's client SDK and its server: logins with a custom id, and the title's data
// and publisher data read from <data folder>/<TitleId>.json, whose "TitleData" and
// "PublisherData" objects map keys to values (a value that is not a string is returned as JSON).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabSettings
    {
        public static string TitleId;
        /// <summary>The stand-in server's setting: the folder that holds each title's JSON file.</summary>
        public static string DataFolder = ".";
    }

    public class PlayFabError
    {
        public string ErrorMessage;
    }

    public static class PlayFabClientAPI
    {
        private static readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
        private static string loggedInTitle;

        public static bool IsClientLoggedIn() { return loggedInTitle != null && loggedInTitle == PlayFabSettings.TitleId; }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (title(errorCallback) == null) return;
            string key = PlayFabSettings.TitleId + "/" + request.CustomId;
            bool created = false;
            if (!accounts.ContainsKey(key))
            {
                if (!request.CreateAccount || string.IsNullOrEmpty(request.CustomId)) { fail(errorCallback, "User not found"); return; }
                accounts[key] = (accounts.Count + 1).ToString("X16");
                created = true;
            }
            loggedInTitle = PlayFabSettings.TitleId;
            // The result callback runs before this method returns; PlayFab's SDK calls back only
            // after the web request comes back, in a later frame.
            resultCallback(new LoginResult { PlayFabId = accounts[key], NewlyCreated = created });
        }

        public static void GetPublisherData(GetPublisherDataRequest request, Action<GetPublisherDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var data = loggedIn(errorCallback, "PublisherData");
            if (data != null) resultCallback(new GetPublisherDataResult { Data = data.Where(p => request.Keys.Contains(p.Key)).ToDictionary(p => p.Key, p => p.Value) });
        }

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            var data = loggedIn(errorCallback, "TitleData");
            // The request carries no Keys here, so every title data key is returned; PlayFab's
            // request can name keys to get only those.
            if (data != null) resultCallback(new GetTitleDataResult { Data = data });
        }

        private static Dictionary<string, string> loggedIn(Action<PlayFabError> errorCallback, string section)
        {
            var file = title(errorCallback);
            if (file == null) return null;
            if (!IsClientLoggedIn()) { fail(errorCallback, "Must be logged in to call this method"); return null; }
            var values = file[section] as JObject ?? new JObject();
            return values.Properties().ToDictionary(p => p.Name, p => p.Value.Type == JTokenType.String ? (string)p.Value : p.Value.ToString(Newtonsoft.Json.Formatting.None));
        }

        private static JObject title(Action<PlayFabError> errorCallback)
        {
            if (string.IsNullOrEmpty(PlayFabSettings.TitleId)) { fail(errorCallback, "You must set your titleId before making an api call"); return null; }
            string path = Path.Combine(PlayFabSettings.DataFolder, PlayFabSettings.TitleId + ".json");
            if (!File.Exists(path)) { fail(errorCallback, "Invalid title id: " + PlayFabSettings.TitleId); return null; }
            return JObject.Parse(File.ReadAllText(path));
        }

        private static void fail(Action<PlayFabError> errorCallback, string message) { errorCallback(new PlayFabError { ErrorMessage = message }); }
    }
}

namespace PlayFab.ClientModels
{
    public class LoginWithCustomIDRequest { public bool CreateAccount; public string CustomId; }
    public class LoginResult { public string PlayFabId; public bool NewlyCreated; }
    public class GetPublisherDataRequest { public List<string> Keys; }
    public class GetPublisherDataResult { public Dictionary<string, string> Data; }
    public class GetTitleDataRequest { }
    public class GetTitleDataResult { public Dictionary<string, string> Data; }
}
