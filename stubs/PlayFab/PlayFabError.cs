// Stand-in for the PlayFab client SDK's error (a game's server): what the stand-in server answers on a failed call.
using System.Collections.Generic;
using System.Text;

namespace PlayFab
{
    public enum PlayFabErrorCode
    {
        NotAuthenticated,
        InvalidFacebookToken,
        AccountNotFound,
        ItemNotFound,
        NoRemainingUses
    }

    public class PlayFabError
    {
        public int HttpCode;
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;

        public string GenerateErrorReport()
        {
            var report = new StringBuilder(ErrorMessage);
            if (ErrorDetails != null)
                foreach (var detail in ErrorDetails)
                    foreach (string message in detail.Value)
                        report.Append("\n").Append(detail.Key).Append(": ").Append(message);
            return report.ToString();
        }
    }
}
