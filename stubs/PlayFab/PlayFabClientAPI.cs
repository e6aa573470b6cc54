// Stand-in for the PlayFab client SDK (a game's server): plain, answers from what the program sent it.
// Statistics sent by UpdatePlayerStatistics are stored (for the player PlayFabId) and the leaderboards rank them;
// nothing else is there unless a test puts it in the public state. Logged out by default: every call then ends in
// the error callback. Callbacks run synchronously. Every request is recorded in Requests.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        public static bool LoggedIn;
        public static string PlayFabId = "";
        public static string FacebookFullName;
        public static string FacebookId;
        public static Dictionary<string, string> DisplayNames = new Dictionary<string, string>();
        public static List<FriendInfo> Friends = new List<FriendInfo>();
        public static List<ItemInstance> Inventory = new List<ItemInstance>();
        // statistic name -> player id -> value
        public static Dictionary<string, Dictionary<string, int>> Statistics = new Dictionary<string, Dictionary<string, int>>();
        public static readonly List<object> Requests = new List<object>();

        public static bool IsClientLoggedIn() { return LoggedIn; }

        public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(request, errorCallback)) return;
            var board = Ranking(request.StatisticName, null).Take(request.MaxResultsCount ?? 10).ToList();
            resultCallback?.Invoke(new GetLeaderboardResult { Leaderboard = board });
        }

        public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request,
            Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(request, errorCallback)) return;
            string player = request.PlayFabId ?? PlayFabId;
            var ranking = Ranking(request.StatisticName, null);
            int index = ranking.FindIndex(e => e.PlayFabId == player);
            if (index < 0)
            {
                // A player without a value is listed last, at 0.
                ranking.Add(Entry(player, 0, ranking.Count));
                index = ranking.Count - 1;
            }
            int count = Math.Min(request.MaxResultsCount ?? 10, ranking.Count);
            int start = Math.Max(0, Math.Min(index - count / 2, ranking.Count - count));
            resultCallback?.Invoke(new GetLeaderboardResult { Leaderboard = ranking.GetRange(start, count) });
        }

        public static void GetFriendLeaderboard(GetFriendLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(request, errorCallback)) return;
            var players = new HashSet<string>(Friends.Select(f => f.FriendPlayFabId)) { PlayFabId };
            var board = Ranking(request.StatisticName, players).Skip(request.StartPosition)
                .Take(request.MaxResultsCount ?? 10).ToList();
            resultCallback?.Invoke(new GetLeaderboardResult { Leaderboard = board });
        }

        public static void GetAccountInfo(GetAccountInfoRequest request, Action<GetAccountInfoResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(request, errorCallback)) return;
            var info = new UserAccountInfo { PlayFabId = request.PlayFabId ?? PlayFabId,
                FacebookInfo = new UserFacebookInfo { FullName = FacebookFullName, FacebookId = FacebookId } };
            resultCallback?.Invoke(new GetAccountInfoResult { AccountInfo = info });
        }

        public static void GetFriendsList(GetFriendsListRequest request, Action<GetFriendsListResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(request, errorCallback)) return;
            resultCallback?.Invoke(new GetFriendsListResult { Friends = Friends.ToList() });
        }

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(request, errorCallback)) return;
            resultCallback?.Invoke(new GetUserInventoryResult { Inventory = Inventory.ToList() });
        }

        public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request,
            Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(request, errorCallback)) return;
            foreach (StatisticUpdate update in request.Statistics ?? new List<StatisticUpdate>())
            {
                if (!Statistics.TryGetValue(update.StatisticName, out var values))
                    Statistics[update.StatisticName] = values = new Dictionary<string, int>();
                values[PlayFabId] = update.Value;
            }
            resultCallback?.Invoke(new UpdatePlayerStatisticsResult());
        }

        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(request, errorCallback)) return;
            resultCallback?.Invoke(new ExecuteCloudScriptResult { FunctionName = request.FunctionName });
        }

        public static void ConsumeItem(ConsumeItemRequest request, Action<ConsumeItemResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData = null)
        {
            if (!Begin(request, errorCallback)) return;
            ItemInstance item = Inventory.Find(i => i.ItemInstanceId == request.ItemInstanceId);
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
            if (left == 0) Inventory.Remove(item);
            resultCallback?.Invoke(new ConsumeItemResult { ItemInstanceId = item.ItemInstanceId, RemainingUses = left });
        }

        static bool Begin(object request, Action<PlayFabError> errorCallback)
        {
            Requests.Add(request);
            if (LoggedIn) return true;
            Fail(errorCallback, 401, PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
            return false;
        }

        static void Fail(Action<PlayFabError> errorCallback, int http, PlayFabErrorCode code, string message)
        {
            errorCallback?.Invoke(new PlayFabError { HttpCode = http, Error = code, ErrorMessage = message });
        }

        // The stored values of a statistic, highest first (ties keep the order they were stored in).
        static List<PlayerLeaderboardEntry> Ranking(string statistic, HashSet<string> only)
        {
            var ranking = new List<PlayerLeaderboardEntry>();
            if (statistic == null || !Statistics.TryGetValue(statistic, out var values)) return ranking;
            foreach (var pair in values.Where(p => only == null || only.Contains(p.Key)).OrderByDescending(p => p.Value))
                ranking.Add(Entry(pair.Key, pair.Value, ranking.Count));
            return ranking;
        }

        static PlayerLeaderboardEntry Entry(string player, int value, int position)
        {
            DisplayNames.TryGetValue(player ?? "", out string name);
            return new PlayerLeaderboardEntry { PlayFabId = player, DisplayName = name, StatValue = value, Position = position };
        }
    }
}
