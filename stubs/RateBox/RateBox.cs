// Stand-in for the RateBox plugin (namespace PaperPlaneTools): the rate-us dialog. Show prints a line; the dialog is
// never rated here.
using UnityEngine;

namespace PaperPlaneTools
{
    public class RateBox
    {
        public class RateBoxStatistics { public bool DialogIsRated; }

        static RateBox instance;
        public static RateBox Instance { get { return instance ?? (instance = new RateBox()); } }

        public RateBoxStatistics Statistics { get; } = new RateBoxStatistics();

        public void Show() { Debug.Log("[RateBox] show the rate dialog"); }
    }
}
