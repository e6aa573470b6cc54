// Stand-in for the PlayFab client SDK (a game's server): plain, answers from what the programs on this machine sent
// it. Its players (id, Facebook id and name, statistics, inventory) are kept one file each in a folder that every data
// folder on this machine shares: the setting GAME_SERVER_PATH (environment), by default under the user's local data
// folder. Logged out at the start; LoginWithFacebook finds or makes the player of the Facebook stand-in's signed-in
// user. Every other player in the folder is a friend. Leaderboards rank the stored statistics; the cloud script
// "sendLive" puts into each target's inventory an item annotated with the sender's id, "revokeLive" takes one back
// out of the caller's. Logged out, every call ends in the error callback. Callbacks run synchronously.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        static string current;   // the signed-in player's id

        public static bool IsClientLoggedIn() { return current != null; }

        public static void ForgetAllCredentials() { current = null; }

        /// <summary>
        /// customData is ignored by every call of this stub; the SDK hands it back on the result's
        /// or the error's CustomData.
        /// </summary>
        public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            var token = Facebook.Unity.AccessToken.CurrentAccessToken;
            if (token == null || token.TokenString != request.AccessToken)
            {
                Fail(errorCallback, 400, PlayFabErrorCode.InvalidFacebookToken, "Invalid Facebook access token");
                return;
            }
            Player player = Players().FirstOrDefault(p => p.FacebookId == token.UserId);
            bool created = player == null;
            if (created && request.CreateAccount != true)
            {
                Fail(errorCallback, 400, PlayFabErrorCode.AccountNotFound, "User not found");
                return;
            }
            if (created) player = new Player { PlayFabId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant(), FacebookId = token.UserId };
            player.Name = Facebook.Unity.FB.UserName;
            Save(player);
            current = player.PlayFabId;
            resultCallback?.Invoke(new LoginResult { PlayFabId = player.PlayFabId, NewlyCreated = created });
        }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(errorCallback)) return;
            // The count defaults to 10 as in PlayFab, but PlayFab's limit of 100 entries is not
            // checked here.
            var board = Ranking(request.StatisticName).Take(request.MaxResultsCount ?? 10).ToList();
            resultCallback?.Invoke(new GetLeaderboardResult { Leaderboard = board });
        }

        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request,
            Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(errorCallback)) return;
            string player = string.IsNullOrEmpty(request.PlayFabId) ? current : request.PlayFabId;
            var ranking = Ranking(request.StatisticName);
            int index = ranking.FindIndex(e => e.PlayFabId == player);
            if (index < 0)
            {
                // A player without a value is listed last, at 0.
                ranking.Add(Entry(Load(player), 0, ranking.Count));
                index = ranking.Count - 1;
            }
            int count = Math.Min(request.MaxResultsCount ?? 10, ranking.Count);
            int start = Math.Max(0, Math.Min(index - count / 2, ranking.Count - count));
            resultCallback?.Invoke(new GetLeaderboardResult { Leaderboard = ranking.GetRange(start, count) });
        }

        public static void GetFriendLeaderboard(GetFriendLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(errorCallback)) return;
            var board = Ranking(request.StatisticName).Skip(request.StartPosition).Take(request.MaxResultsCount ?? 10).ToList();
            resultCallback?.Invoke(new GetLeaderboardResult { Leaderboard = board });
        }

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(errorCallback)) return;
            Player player = Load(string.IsNullOrEmpty(request.PlayFabId) ? current : request.PlayFabId);
            if (player == null)
            {
                Fail(errorCallback, 400, PlayFabErrorCode.AccountNotFound, "Account not found: " + request.PlayFabId);
                return;
            }
            var info = new UserAccountInfo { PlayFabId = player.PlayFabId,
                FacebookInfo = new UserFacebookInfo { FullName = player.Name, FacebookId = player.FacebookId } };
            resultCallback?.Invoke(new GetAccountInfoResult { AccountInfo = info });
        }

        public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(errorCallback)) return;
            // IncludeFacebookFriends and IncludeSteamFriends are ignored here; in PlayFab they
            // decide whether friends from those networks are listed.
            var friends = Players().Where(p => p.PlayFabId != current).Select(p => new FriendInfo { FriendPlayFabId = p.PlayFabId,
                FacebookInfo = new UserFacebookInfo { FacebookId = p.FacebookId, FullName = p.Name } }).ToList();
            resultCallback?.Invoke(new GetFriendsListResult { Friends = friends });
        }

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(errorCallback)) return;
            resultCallback?.Invoke(new GetUserInventoryResult { Inventory = Load(current).Inventory });
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request,
            Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(errorCallback)) return;
            Player player = Load(current);
            foreach (StatisticUpdate update in request.Statistics ?? new List<StatisticUpdate>())
                player.Statistics[update.StatisticName] = update.Value;
            Save(player);
            resultCallback?.Invoke(new UpdatePlayerStatisticsResult());
        }

        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(errorCallback)) return;
            JsonElement parameters = JsonSerializer.SerializeToElement(request.FunctionParameter);
            // Only these two names do anything here and GeneratePlayStreamEvent is ignored;
            // PlayFab runs the title's uploaded script of that name.
            if (request.FunctionName == "sendLive")
            {
                foreach (JsonElement to in parameters.GetProperty("toPlayers").EnumerateArray())
                {
                    Player target = Load(to.GetString());
                    if (target == null) continue;
                    target.Inventory.Add(new ItemInstance { ItemInstanceId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant(),
                        Annotation = current, RemainingUses = 1 });
                    Save(target);
                }
            }
            else if (request.FunctionName == "revokeLive")
            {
                Player player = Load(current);
                player.Inventory.RemoveAll(i => i.ItemInstanceId == parameters.GetProperty("instanceId").GetString());
                Save(player);
            }
            resultCallback?.Invoke(new ExecuteCloudScriptResult { FunctionName = request.FunctionName });
        }

        public static void ConsumeItem(ConsumeItemRequest request, Action<ConsumeItemResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(errorCallback)) return;
            Player player = Load(current);
            ItemInstance item = player.Inventory.Find(i => i.ItemInstanceId == request.ItemInstanceId);
            if (item == null)
            {
                Fail(errorCallback, 400, PlayFabErrorCode.ItemNotFound, "Item not found: " + request.ItemInstanceId);
                return;
            }
            int left = (item.RemainingUses ?? 1) - request.ConsumeCount;
            if (left < 0)
            {
                Fail(errorCallback, 400, PlayFabErrorCode.NoRemainingUses, "Not enough uses left: " + request.ItemInstanceId);
                return;
            }
            item.RemainingUses = left;
            if (left == 0) player.Inventory.Remove(item);
            Save(player);
            resultCallback?.Invoke(new ConsumeItemResult { ItemInstanceId = item.ItemInstanceId, RemainingUses = left });
        }

        static bool Begin(Action<PlayFabError> errorCallback)
        {
            if (current != null) return true;
            // Here the error callback gets a 401; the SDK instead throws a PlayFabException from
            // the call itself, without sending a request.
            Fail(errorCallback, 401, PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
            return false;
        }

        static void Fail(Action<PlayFabError> errorCallback, int http, PlayFabErrorCode code, string message)
        {
            errorCallback?.Invoke(new PlayFabError { HttpCode = http, Error = code, ErrorMessage = message });
        }

        // The values of a statistic, highest first (ties in the order of the players' ids). The friends' leaderboard is
        // the same: everyone here is a friend.
        static List<PlayerLeaderboardEntry> Ranking(string statistic)
        {
            var ranking = new List<PlayerLeaderboardEntry>();
            foreach (Player p in Players().Where(p => statistic != null && p.Statistics.ContainsKey(statistic))
                .OrderByDescending(p => p.Statistics[statistic]))
                ranking.Add(Entry(p, p.Statistics[statistic], ranking.Count));
            return ranking;
        }

        static PlayerLeaderboardEntry Entry(Player player, int value, int position)
        {
            return new PlayerLeaderboardEntry { PlayFabId = player?.PlayFabId, DisplayName = player?.Name, StatValue = value, Position = position };
        }

        // The players' folder, shared by the data folders on this machine.
        class Player
        {
            public string PlayFabId, FacebookId, Name;
            public Dictionary<string, int> Statistics = new Dictionary<string, int>();
            public List<ItemInstance> Inventory = new List<ItemInstance>();
        }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("GAME_SERVER_PATH");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TowerPuzzle", "server");
                return Directory.CreateDirectory(folder).FullName;
            }
        }

        static IEnumerable<Player> Players()
        {
            return Directory.GetFiles(Folder, "*.json").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(Path.GetFileNameWithoutExtension(f))).Where(p => p != null).ToList();
        }

        static Player Load(string id)
        {
            string file = Path.Combine(Folder, id + ".json");
            return id != null && File.Exists(file) ? JsonSerializer.Deserialize<Player>(File.ReadAllText(file), options) : null;
        }

        // written whole and then moved in place, so that another program on this machine never reads half a file
        static void Save(Player player)
        {
            string file = Path.Combine(Folder, player.PlayFabId + ".json");
            string part = file + "." + Environment.ProcessId + ".tmp";
            File.WriteAllText(part, JsonSerializer.Serialize(player, options));
            File.Move(part, file, true);
        }
    }
}
