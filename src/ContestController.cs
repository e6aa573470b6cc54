/*
 * Runs a weekly leaderboard contest. On start it picks the current challenge, works out the
 * contest end date and week index from a fixed start date and PlayerPrefs, then counts down and
 * fills a scrolling list of ContestElement cells from a PlayFab statistic. Each stored score
 * carries the contest index as a prefix (index times baseNumber), so one statistic serves every
 * contest and the list shows only rows of the current index. Start leads to setContestDates, which
 * starts UpdateTimer and calls CheckChallengesDates, then CheckIdDifferences, then SetUpPlayers.
 * Points that cannot reach the server wait in the contestInternalScore preference until both the
 * player cell and the list have included them.
 */
using PlayFab.ClientModels;
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;

public class ContestController : MonoBehaviour
{
    #region Editor Variables
    [SerializeField]
    private GameObject UserCell;

    [SerializeField]
    private Scrollbar ContestScrollBar;

    [SerializeField]
    private GameObject ScrollContainer;

    [SerializeField]
    private float TimeToMove = 0.5f;

    [SerializeField]
    private AnimationCurve TimeCurve;

    [SerializeField]
    private ContestElement LocalPlayerCell;

    [SerializeField]
    private GameObject NoInternetWindow;

    [SerializeField]
    private GameObject LoginWindow;

    [SerializeField]
    private GameObject WaitWindow;

    [SerializeField]
    private Text labelTimer;

    [SerializeField]
    private ContestRemainder RemainderWindow;

    [SerializeField]
    private Image ChallengeImage;

    [SerializeField]
    private Text ChallengeText;

    [SerializeField]
    private Sprite[] ChallengeSprites;
    #endregion

    /// <summary>
    /// TypesChallenges, DesTags and ImgIndexes are read in parallel by index in CreateChallenges,
    /// so each needs at least as many entries as Challenges, which has ten.
    /// </summary>
    private WinCondition.conditionType[] TypesChallenges =
    {
        WinCondition.conditionType.voodie,
        WinCondition.conditionType.prisoner,
        WinCondition.conditionType.lego,
        WinCondition.conditionType.jail,
        WinCondition.conditionType.pup1,
        WinCondition.conditionType.ball,
        WinCondition.conditionType.bubble,
        WinCondition.conditionType.pup2,
        WinCondition.conditionType.pup3,
        WinCondition.conditionType.star
    };

    private string[] DesTags =
    {
        "conVoodies",
        "conPlushies",
        "conPincushions",
        "conSafey_pins",
        "conArrows",
        "conYarn",
        "conRopes",
        "conBombs",
        "conFireworks",
        "conStars"
    };

    private int[] ImgIndexes =
    {
        0, 1, 2, 3, 4, 5, 6, 7, 8, 9
    };

    /// <summary>
    /// Maximum number of leaderboard rows requested by setListOfPlayers.
    /// </summary>
    private int NumberOfPlayers = 20;

    /// <summary>
    /// Set by getLocalUsername before any list is built; setListOfPlayers uses it to label the
    /// local player's row.
    /// </summary>
    public string LocalUserName = string.Empty;

    /// <summary>
    /// Fallback names: index 0 is used for a local player whose full name is null, and index i for
    /// the i-th leaderboard row whose display name is null.
    /// </summary>
    private string[] DefaultUserName =
    {
        "John S. Nowden",
        "Alfred Bantam",
        "Angela Cruz",
        "Roman Hernandez",
        "Seth Hill",
        "Nora Rivera",
        "Lisa Bennet",
        "Ian Flemming",
        "Erik Shaw",
        "Timothy Meyer",
        "Gaston Bonfil",
        "Agatha Ruiz",
        "Andrea Salazar",
        "George Bello",
        "Lila Burke",
        "Vanessa Johnson",
        " Sandra Hanson",
        "Ricardo Santos",
        "Salvador Guerrero",
        "Jordan Becker"
    };

    /// <summary>
    /// Loop condition of UpdateTimer; nothing in this class clears it, so the countdown ends only
    /// through StopAllCoroutines.
    /// </summary>
    private bool runningTimer = true;

    /// <summary>
    /// Score offset per contest: a stored value of ContestIndex * baseNumber + points belongs to
    /// that contest. For example, index 3 with 450 points is stored as 3000450, and 3000450 /
    /// 1000000 gives 3 back.
    /// </summary>
    private int baseNumber = 1000000;

    private List<GameObject> ListOfPlayersObjects = new List<GameObject>();

    /// <summary>
    /// Set when the saved end date had already passed; CheckChallengesDates then adopts the
    /// computed index instead of starting at contest 1.
    /// </summary>
    private bool isPlayerGettingLate;

    /// <summary>
    /// Remaining time to the contest end, decremented once per second by UpdateTimer rather than
    /// recomputed from the clock.
    /// </summary>
    private TimeSpan contestTimeSpan;

    /// <summary>
    /// True on the first contest setup, so CheckPlacement does not open the placement reminder.
    /// </summary>
    private bool firstTimePlacementCheck;

    /// <summary>
    /// Fixed contest start set in Start; every week index and the first end date are measured from
    /// it.
    /// </summary>
    private DateTime ContestInitalDate;

    /// <summary>
    /// Static, so all instances share it; CreateChallenges fills it and it is indexed by
    /// ContestIndex % 10.
    /// </summary>
    private static Challenge[] Challenges = new Challenge[10];

    public struct Challenge
    {
        public WinCondition.conditionType Type;
        public string DescriptionTextTag;
        public int ImageIndex;

        public Challenge(WinCondition.conditionType Type, string DescriptionTextTag , int ImageIndex)
        {
            this.Type = Type;
            this.DescriptionTextTag = DescriptionTextTag;
            this.ImageIndex = ImageIndex;
        }
    }

    /// <summary>
    /// Becomes true only after Start finds the start date passed and both logins active; while it
    /// is false, OpenContest shows the wait window.
    /// </summary>
    private bool canAccessTheWindow;



    /// <summary>
    /// Each flag is set once its view (the pinned player cell or the list) has included the pending
    /// contestInternalScore. ResetInternalScore uploads only when both are set, so neither view
    /// misses the points.
    /// </summary>
    private bool IsinternalScoreSetInThePlayerCell;
    private bool IsinternalScoreSetInThePlayerList;

    
    void Start()
    {
        ContestInitalDate = new DateTime(2018, 12,10, 0, 0 ,0);
        DateTime currentDate = DateTime.Now ;
        // The difference is negative once the fixed start lies in the past; while the start is
        // still ahead, nothing is set up and canAccessTheWindow stays false.
        TimeSpan ContestDiferenceTimeSpant = ContestInitalDate - currentDate;
        // Must run before the Challenges lookups below, which would otherwise read default
        // entries.
        CreateChallenges();

        // Before the first contest has been joined, challenge 1 is used; after that, the saved
        // ContestIndex picks it, wrapping every ten contests.
        if (PlayerPrefs.GetInt("FirtsChallenge") == 0)
        {
            GameControll.instance.typeOfChallenge = Challenges[1].Type;
        }
        else
        {
            GameControll.instance.typeOfChallenge = Challenges[PlayerPrefs.GetInt("ContestIndex") % 10].Type;
        }

        if (ContestDiferenceTimeSpant < TimeSpan.Zero)
        {
           
            // Contest setup needs both the Facebook and PlayFab sessions; without them this object
            // is deactivated.
            if (FB.IsLoggedIn && PlayFabClientAPI.IsClientLoggedIn())
            {
                PlayerPrefs.SetInt("FirtsChallenge", 1);
                
                setContestDates();
                canAccessTheWindow = true;
            }
            else
            {
                gameObject.SetActive(false);
            }           
        }
        
    }

    public void CheckChallengesDates()
    {
        // InternalIndex holds the contest number computed from the clock; it starts at 1 if it was
        // never written.
        if (!PlayerPrefs.HasKey("InternalIndex"))
        {
            PlayerPrefs.SetInt("InternalIndex", 1);
        }

        // No saved ContestIndex and the end date has not passed: this is the first contest, so it
        // starts at 1 and the cloud score is reset through SetUpPlayers(true).
        if (!PlayerPrefs.HasKey("ContestIndex") && !isPlayerGettingLate)
        {
            firstTimePlacementCheck = true;
            PlayerPrefs.SetInt("ContestIndex", 1);
            GiftsManager.Instance.isItContestReset = true;
            SetUpPlayers(true);
        }
        else if(!PlayerPrefs.HasKey("ContestIndex") && isPlayerGettingLate)
        {
            // No saved index but the end date had passed: CheckIdDifferences adopts the computed
            // index, still without a placement reminder.
            firstTimePlacementCheck = true;
            CheckIdDifferences();
        }
        else
        {
            
            // Returning player: a change of index opens the placement reminder for the contest
            // just finished.
            firstTimePlacementCheck = false;
            CheckIdDifferences();
        }
    }

    public void CheckIdDifferences()
    {
        // A saved index that differs from the computed one means a new contest began since the
        // last run. The computed index is adopted, its challenge shown and the cloud score reset
        // to the new baseline.
        if (PlayerPrefs.GetInt("ContestIndex") != PlayerPrefs.GetInt("InternalIndex"))
        {
            PlayerPrefs.SetInt("ContestIndex", PlayerPrefs.GetInt("InternalIndex"));
            GameControll.instance.typeOfChallenge = Challenges[PlayerPrefs.GetInt("ContestIndex") % 10].Type;
            SetUpChallengeUI(PlayerPrefs.GetInt("ContestIndex") % 10);
            GiftsManager.Instance.isItContestReset = true;
            SetUpPlayers(true);
        }
        else
        {
            // Same contest: the cloud score is kept and only the standings are loaded.
            GameControll.instance.typeOfChallenge = Challenges[PlayerPrefs.GetInt("ContestIndex") % 10].Type;
            SetUpChallengeUI(PlayerPrefs.GetInt("ContestIndex")%10);
            GiftsManager.Instance.isItContestReset = false;
            SetUpPlayers(false);
        }
    }

    public void setContestDates()
    {
        int contestDays = 7;

        // The end date is computed once per contest and kept in ContestTimer as DateTime.ToBinary
        // text; an isEndDateSet of 0 asks for a new one.
        if (PlayerPrefs.GetInt("isEndDateSet") == 0)
        {
            DateTime s;

            // The very first contest ends seven days after the fixed start; later ones roll
            // forward from the saved end date through SetInitailDate.
            if (PlayerPrefs.GetInt("setInitalContestDate") == 0)
            {
                s = ContestInitalDate;
                PlayerPrefs.SetInt("setInitalContestDate", 1);
            }
            else
            {
                s = SetInitailDate();
            }

            TimeSpan serverTime = new TimeSpan(contestDays, 0, 0, 0);
            DateTime newContestDate = s.Add(serverTime);

            PlayerPrefs.SetString("ContestTimer", newContestDate.ToBinary().ToString());
            PlayerPrefs.SetInt("isEndDateSet", 1);
        }

        // ContestTimer holds a value here, because the branch above writes it whenever
        // isEndDateSet was 0, and isEndDateSet is set to 1 only after that write.
        long temp = Convert.ToInt64(PlayerPrefs.GetString("ContestTimer"));

        DateTime endDate = DateTime.FromBinary(temp);
        contestTimeSpan = endDate - System.DateTime.Now;

        // Week index from the fixed start. For example, 20 elapsed days gives ((20 - 7) / 7) + 2 =
        // 1 + 2 = 3; integer division truncates toward zero.
        TimeSpan localTime = System.DateTime.Now - ContestInitalDate;
        int baseInde = ((localTime.Days - contestDays) / contestDays) + 2;

        // End date already passed: the end date flag and pending score are cleared, the new week
        // index is stored, and the method recurses so the branch above computes a fresh end date.
        if (contestTimeSpan < TimeSpan.Zero)
        {
            isPlayerGettingLate = true;
            PlayerPrefs.SetInt("InternalIndex", baseInde);
            PlayerPrefs.SetInt("isEndDateSet",0);
            PlayerPrefs.SetInt("contestInternalScore", 0);
            setContestDates();

        }
        else
        {
            // Still running: the countdown starts and the standings load for the current index.
            PlayerPrefs.SetInt("InternalIndex", baseInde);
            StartCoroutine(UpdateTimer());
            CheckChallengesDates();
        }
    }

    private IEnumerator UpdateTimer()
    {
        TimeSpan oneSecondTimespan = new TimeSpan(0, 0, 0, 1);
        while (runningTimer)
        {
            contestTimeSpan = contestTimeSpan.Subtract(oneSecondTimespan);

            // Under one day the label shows hh:mm:ss, so 5 h 3 m 9 s shows as 05:03:09; otherwise
            // it shows whole days followed by the localized "days" text.
            if (contestTimeSpan.Days < 1)
                labelTimer.text = string.Format("{0:00}:{1:00}:{2:00}", contestTimeSpan.Hours, contestTimeSpan.Minutes, contestTimeSpan.Seconds);
            else
                labelTimer.text = contestTimeSpan.Days + " "+ GameControll.instance.dataBase.getInGameText("days");

            // Once the span goes negative, playingReset stops coroutines, including this one, and
            // sets up the next contest.
            if (contestTimeSpan < TimeSpan.Zero)
            {
                playingReset();
            }

            yield return new WaitForSeconds(1);
        }
    }

    public DateTime SetInitailDate()
    {
        DateTime s;
        long temp = Convert.ToInt64(PlayerPrefs.GetString("ContestTimer"));
        DateTime savedContestdate = DateTime.FromBinary(temp);
        // Requires ContestTimer to be set. Moves the saved end date forward by the whole weeks it
        // lies behind now. For example, an end 16 days ago gives Days = -16 and 16 / 7 = 2, so 14
        // days are added; setContestDates then adds 7 more, ending 5 days from now.
        TimeSpan formerdate = savedContestdate - System.DateTime.Now;
        int daysToAdd = (formerdate.Days * -1 / 7) * 7;
        // A saved date in the future, or less than a week behind, gives 0 or a negative count and
        // is returned unchanged.
        if (daysToAdd > 0)
        {
            TimeSpan serverTime = new TimeSpan(daysToAdd, 0, 0, 0);

            s = savedContestdate.Add(serverTime);
        }
        else
        {
            s = savedContestdate;
        }

        return s;

    }

    public void playingReset()
    {
        // Stops the running countdown before setContestDates starts a new one, so only the new
        // countdown remains.
        StopAllCoroutines();
        TimeSpan localTime = System.DateTime.Now - ContestInitalDate;
        // Same week-index formula as in setContestDates.
        int baseInde = ((localTime.Days - 7) / 7) + 2;
        gameObject.GetComponent<WindowAnimation>().HideWindow();
        // Removes the last contest's cells before a new list is built.
        cleanUI();
        // Clearing isEndDateSet makes setContestDates compute a new end date; the pending score of
        // the finished contest is dropped.
        PlayerPrefs.SetInt("isEndDateSet",0);
        PlayerPrefs.SetInt("contestInternalScore", 0);
        PlayerPrefs.SetInt("InternalIndex", baseInde);
        setContestDates();
    }

    public void cleanUI()
    {
        // Destroys every cell this controller instantiated and empties the list; an empty list is
        // left as is.
        if (ListOfPlayersObjects.Count != 0)
        {
            for (int i = 0; i < ListOfPlayersObjects.Count; i++)
            {
                Destroy(ListOfPlayersObjects[i]);
            }
            ListOfPlayersObjects.Clear();
        }
    }

    public void SetUpPlayers(bool isItReset)
    {
        // On a new contest, the placement reminder for the previous one is shown first, using the
        // ContestPlacement saved from the last list.
        if (isItReset)
        {
            CheckPlacement();
        }

        // Waits for the account name so LocalUserName is set before the list labels the local row.
        // After that, the full list and the single-row player query run side by side.
        getLocalUsername(name =>
        {
            SetUpUIElementes(isItReset);
            PlayFabClientAPI.GetLeaderboardAroundPlayer(new GetLeaderboardAroundPlayerRequest()
            {
                PlayFabId = PlayFabManager._instance.PlayFabId,
                MaxResultsCount = 1,
                StatisticName = "lvl_testtournament"
            },

            result =>
            {

                // Existing contest: the shown points are the cloud value plus any pending local
                // points, minus the contest prefix. For example, 3000450 + 20 with index 3 shows
                // 470.
                if (!isItReset)
                {
                    int score = result.Leaderboard[0].StatValue;

                    if (PlayerPrefs.GetInt("contestInternalScore") != 0)
                    {
                        score = score + PlayerPrefs.GetInt("contestInternalScore");
                        IsinternalScoreSetInThePlayerCell = true;
                        ResetInternalScore();
                    }
                    LocalPlayerCell.FillElement(result.Leaderboard[0].Position, name, score- (PlayerPrefs.GetInt("ContestIndex") * baseNumber));
                    // Both this callback and setListOfPlayers write ContestPlacement; whichever
                    // finishes last decides the stored value.
                    PlayerPrefs.SetInt("ContestPlacement", result.Leaderboard[0].Position);
                }
                else
                {
                    // New contest: the cloud score was just reset, so the cell shows 0 points
                    // while still flagging pending points for upload.
                    if (PlayerPrefs.GetInt("contestInternalScore") != 0)
                    {
                        IsinternalScoreSetInThePlayerCell = true;
                        ResetInternalScore();
                    }

                    LocalPlayerCell.FillElement(result.Leaderboard[0].Position, name, 0);
                }

            }, FailureCallback);

        });
    }

    public void CheckPlacement()
    {
        if (!firstTimePlacementCheck)
        {
            // OpenRemainder reads ContestPlacement, so it must run before the value is zeroed.
            RemainderWindow.OpenRemainder();
            PlayerPrefs.SetInt("ContestPlacement", 0);
        }
    }

    public void getLocalUsername(Action<string> name)
    {
        string username = string.Empty;

        PlayFabClientAPI.GetAccountInfo(new GetAccountInfoRequest
        {
            PlayFabId = PlayFabManager._instance.PlayFabId
        }, result =>

        {
            // Falls back to the first default name when the Facebook full name is null; the
            // callback runs only after LocalUserName is stored.
            if (result.AccountInfo.FacebookInfo.FullName != null)
            {
                username = result.AccountInfo.FacebookInfo.FullName;
            }
            else
            {
                username = DefaultUserName[0];
            }
                LocalUserName = username;
                name(username);
        }, FailureCallback);
    }

    public void SetUpUIElementes(bool withReset)
    {
        // With a reset, the cloud score is first set to the contest baseline, and that value is
        // forced for the local row. Otherwise 0 tells setListOfPlayers to use the server values.
        if (withReset)
        {
            ResetScore(cloudScore =>
            {
                setListOfPlayers(cloudScore);
            });
        }
        else
        {
            setListOfPlayers(0);
        }
    }

    public void setListOfPlayers(int localNewScore)
    {
        PlayFabClientAPI.GetLeaderboard(new GetLeaderboardRequest
        {
            MaxResultsCount = NumberOfPlayers,
            StatisticName = "lvl_testtournament"

        },

        result =>
        {

            // Per row: 1 if it is the local player or no points are pending, 0 otherwise. Used
            // after the loop to see whether the local player was among the fetched rows.
            int[] wasItOurPlayerList = new int[result.Leaderboard.Count];

            // Maps names to scores for the rows shown, used for re-sorting when the local score
            // was adjusted; the local key gets "01" appended so it can be found again.
            // Dictionary.Add throws if two shown rows end up with the same key.
            Dictionary<string, int> ListOfPLayers = new Dictionary<string, int>();

            bool isPlayerPicked = false;

            bool isLocalPlayerSorted = false;

            // Counts only rows of the current contest, giving their 0-based placement.
            int positionCounter = 0;

            for (int i = 0; i < result.Leaderboard.Count; i++)
            {
                isLocalPlayerSorted = false;
                string user = result.Leaderboard[i].DisplayName;
                int score;



                // A nonzero localNewScore replaces the leaderboard value for the local row only.
                if (localNewScore != 0 && result.Leaderboard[i].PlayFabId == PlayFabManager._instance.PlayFabId)
                {
                    score = localNewScore;
                }
                else
                {
                    score = result.Leaderboard[i].StatValue;
                }



                // Pending local points are added to the local row, which marks the list for
                // re-sorting.
                if (PlayerPrefs.GetInt("contestInternalScore") != 0 && result.Leaderboard[i].PlayFabId == PlayFabManager._instance.PlayFabId)
                {
                    score = score + PlayerPrefs.GetInt("contestInternalScore"); ;
                    IsinternalScoreSetInThePlayerList = true;
                    isPlayerPicked = true;
                    ResetInternalScore();
                }

                if(PlayerPrefs.GetInt("contestInternalScore") != 0 && result.Leaderboard[i].PlayFabId != PlayFabManager._instance.PlayFabId)
                {
                    wasItOurPlayerList[i] = 0;
                }
                else
                {
                    wasItOurPlayerList[i] = 1;
                }

                // Only rows whose prefix matches the current contest are shown. With index 3, a
                // value of 2000900 (prefix 2) is skipped and 3000450 (prefix 3) is shown as 450.
                if (PlayerPrefs.GetInt("ContestIndex") == (score / baseNumber))
                {
                    GameObject UserCellObject = Instantiate(UserCell);

                    ContestElement UserCellScript = UserCellObject.GetComponent<ContestElement>();

                    UserCellObject.transform.SetParent(ScrollContainer.transform, false);

                    ListOfPlayersObjects.Add(UserCellObject);


                    // The local row also refreshes the pinned player cell and saves its placement
                    // for the reminder.
                    if (result.Leaderboard[i].PlayFabId == PlayFabManager._instance.PlayFabId)
                    {
                        isLocalPlayerSorted = true;
                        UserCellScript.isItLocalPlayer = true;
                        user = LocalUserName;
                        LocalPlayerCell.FillElement(positionCounter, user, score-(PlayerPrefs.GetInt("ContestIndex") * baseNumber));
                        PlayerPrefs.SetInt("ContestPlacement", positionCounter);
                    }

                    // Null display names get the default name at the same leaderboard index.
                    if (user != null)
                    {
                        UserCellScript.FillElement(positionCounter, user, score-(PlayerPrefs.GetInt("ContestIndex") * baseNumber));
                    }
                    else
                    {
                        
                        user = DefaultUserName[i];
                        UserCellScript.FillElement(positionCounter, user, score-(PlayerPrefs.GetInt("ContestIndex") * baseNumber));
                    }

                    if (isLocalPlayerSorted)
                    {
                        ListOfPLayers.Add(user+"01", score);
                    }
                    else
                    {
                        ListOfPLayers.Add(user, score);
                    }
                    positionCounter++;
                }
            }

            // Adding pending points may change the order, so all cells are rebuilt in descending
            // score order and placements are recounted from 0.
            if (isPlayerPicked)
            {
                cleanUI();
                int i = -1;
                foreach (var x in ListOfPLayers.OrderByDescending(p => p.Value))
                {
                    i = i + 1;
                    GameObject UserCellObject = Instantiate(UserCell);

                    ContestElement UserCellScript = UserCellObject.GetComponent<ContestElement>();

                    UserCellObject.transform.SetParent(ScrollContainer.transform, false);

                    ListOfPlayersObjects.Add(UserCellObject);

                    // The "01" suffix marks the local row and is stripped before display.
                    string sub = x.Key.Substring(x.Key.Length - 2);

                    if (sub == "01")
                    {
                        string userString = x.Key.Substring(0, x.Key.Length - 2);


                        UserCellScript.FillElement(i, userString, x.Value - (PlayerPrefs.GetInt("ContestIndex") * baseNumber));

                        LocalPlayerCell.FillElement(i, userString, x.Value - (PlayerPrefs.GetInt("ContestIndex") * baseNumber));
                        PlayerPrefs.SetInt("ContestPlacement", i);
                    }
                    else
                    {
                        UserCellScript.FillElement(i, x.Key, x.Value - (PlayerPrefs.GetInt("ContestIndex") * baseNumber));
                    }
                }
            }

            bool isLocalPlayerSortedOut = false;

            // Stops at the first row marked 1; when points are pending, this means the local
            // player was in the fetched rows.
            for (int i=0;i<wasItOurPlayerList.Length;i++)
            {
                if(wasItOurPlayerList[i] == 0)
                {
                    isLocalPlayerSortedOut = false;
                }
                else
                {
                    isLocalPlayerSortedOut = true;
                    break;
                }
            }

            // Points are pending but the local player was not fetched, or the leaderboard was
            // empty. The list side is marked done so ResetInternalScore can still upload them.
            if (!isLocalPlayerSortedOut && PlayerPrefs.GetInt("contestInternalScore") != 0)
            {
                IsinternalScoreSetInThePlayerList = true;
                ResetInternalScore();
            }


        },FailureCallback);
    }

    public void ResetInternalScore()
    {
        // Uploads pending points only once both views have counted them. The preference is zeroed
        // before the upload so a second call cannot send them again, and UpdateContestScore puts
        // them back on failure.
        if(PlayerPrefs.GetInt("contestInternalScore") != 0 && IsinternalScoreSetInThePlayerCell && IsinternalScoreSetInThePlayerList)
        {
            
            int pendingScore = PlayerPrefs.GetInt("contestInternalScore");
            PlayerPrefs.SetInt("contestInternalScore", 0);
            UpdateContestScore(pendingScore);
        }
    }

    public void ResetScore(Action<int> cloudScore)
    {
        // The contest baseline is its prefix with no points, so index 4 gives 4000000. The
        // statistic is overwritten with it, and the value is passed on only after success.
        int initalScore = PlayerPrefs.GetInt("ContestIndex") * baseNumber;
        var request = new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = "lvl_testtournament", Version = 2, Value = initalScore } }
        };

        PlayFabClientAPI.UpdatePlayerStatistics(request, result =>
        {
            cloudScore(initalScore);
        }, error =>
        {
            FailureCallback(error);
        });
    }

    public static void UpdateContestScore(int score)
    {
        // Adds points by reading the player's current statistic and writing back the sum; for
        // example, 3000450 plus 30 writes 3000480.
        if (FB.IsLoggedIn && PlayFabClientAPI.IsClientLoggedIn())
        {

            // If the read fails, the onError action also keeps the points in contestInternalScore.
            getUserActualScore(cloudScore =>
            {
                int newScore = score + cloudScore;

                var request = new UpdatePlayerStatisticsRequest
                {
                    Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = "lvl_testtournament", Version = 2, Value = newScore } }
                };

                PlayFabClientAPI.UpdatePlayerStatistics(request, result =>
                {
                }, error =>
                {
                    // A failed write keeps the points in contestInternalScore for a later upload.
                    PlayerPrefs.SetInt("contestInternalScore", PlayerPrefs.GetInt("contestInternalScore") + score);
                    Debug.Log(error.GenerateErrorReport());
                });
            }, () => PlayerPrefs.SetInt("contestInternalScore", PlayerPrefs.GetInt("contestInternalScore") + score));
        }
        else
        {
            // Without both logins, the points wait in contestInternalScore.
            PlayerPrefs.SetInt("contestInternalScore" , PlayerPrefs.GetInt("contestInternalScore") + score);
        }
    }

    public static void getUserActualScore(Action<int> cloudScore, Action onError)
    {
        int score = 0;
        GetLeaderboardAroundPlayerRequest request = new GetLeaderboardAroundPlayerRequest()
        {
            PlayFabId = PlayFabManager._instance.PlayFabId,
            MaxResultsCount = 1,
            StatisticName = "lvl_testtournament"
        };

        PlayFabClientAPI.GetLeaderboardAroundPlayer(request,
        result =>
        {

            // Uses the single row around the player; a null entry counts as 0.
            if (result.Leaderboard[0] != null)
            {
                score = result.Leaderboard[0].StatValue;
            }
            else
            {
                score = 0;
            }

            cloudScore(score);

        }, error =>
        {
            // Failures go to onError rather than FailureCallback, so no window is changed.
            onError();
            Debug.Log(error.GenerateErrorReport());
        });
    }

    public void OpenContest()
    {
        // Not logged in shows the login window; logged in but before the contest is set up shows
        // the wait window.
        if (FB.IsLoggedIn && PlayFabClientAPI.IsClientLoggedIn())
        {
            if (canAccessTheWindow)
            {
                gameObject.GetComponent<WindowAnimation>().ShowWindow();
                StartCoroutine(AdjustScrollPos());
            }
            else
            {
                WaitWindow.GetComponent<WindowAnimation>().ShowWindow();
            }
        }
        else
        {
            LoginWindow.GetComponent<WindowAnimation>().ShowWindow();
        }
    }

    private IEnumerator AdjustScrollPos()
    {
        // After a one-second pause, moves the scrollbar from 0 to 1 along TimeCurve over
        // TimeToMove seconds; with 0.5, each frame adds twice the frame time to i.
        yield return new WaitForSeconds(1);
        float i = 0;
        while (i < 1)
        {
            i += Time.deltaTime / TimeToMove;
            ContestScrollBar.value = Mathf.Lerp(0, 1, TimeCurve.Evaluate(i));
            yield return null;
        }
    }

    private void SetUpChallengeUI(int challengeNumber)
    {
        // challengeNumber must be 0 to 9; callers pass ContestIndex % 10.
        ChallengeImage.sprite = ChallengeSprites[Challenges[challengeNumber].ImageIndex];
        ChallengeText.text = GameControll.instance.dataBase.getInGameText(Challenges[challengeNumber].DescriptionTextTag);
    }

    private void CreateChallenges()
    {
        for(int i=0; i<Challenges.Length; i++)
        {
            Challenge newChallenge = new Challenge(TypesChallenges[i], DesTags[i], ImgIndexes[i]);
            Challenges[i] = newChallenge;
        }
    }

    private void FailureCallback(PlayFab.PlayFabError error)
    {
        // Shared error path for instance requests: hides the contest window, shows the no-internet
        // window and logs the report.
        gameObject.GetComponent<WindowAnimation>().HideWindow();
        NoInternetWindow.GetComponent<WindowAnimation>().ShowWindow();
        Debug.LogWarning("Something went wrong with your API call. Here's some debug information:");
        Debug.LogError(error.GenerateErrorReport());
    }


}
