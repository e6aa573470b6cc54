/*
 * Builds, inside the constructor, every fixed table the DataBase component reads: the template
 * sizing constants, the achievement targets and coin rewards, the default win, lose and frequency
 * condition tables, 1050 empty fallback level tables, and the English tutorial, tip, in-game and
 * GUI texts. Nothing shown here reads saved data or other objects. The constructor only fills
 * fields, so all of these exist before any Unity callback of the component runs. The language
 * fields are extra references to the English tables, not copies, and so are the active-language
 * fields set at the end. A change made to one of these Hashtables therefore shows through every
 * field that shares it.
 */
using System.Collections;
using UnityEngine;

// The data part of DataBase: the template constants, the achievement values, the condition tables that a level
// starts from, the fallback level tables and the texts that the other parts read. The texts are English; every
// language table points at the same English table.
public partial class DataBase : MonoBehaviour
{

    /// <summary>
    /// Each table is filled with Hashtable.Add, which throws ArgumentException when the key is
    /// already present. A key added twice stops the constructor partway and leaves every later
    /// field unset, so a changed value must edit its existing Add line rather than add a second
    /// one. Values are stored as object, so the ints are boxed and readers must unbox them as int.
    /// With booleanIsCondition at 1000, a frequency of 3 and an initial count of 12 give 3 * 1000 +
    /// 12 = 3012. A count of 1000 or more would run into the frequency part. A template holds at
    /// most 5 + 50 = 55 rows.
    /// </summary>
    public DataBase()
    {
        //---TEMPLATES---//
        // rows 0-4 of a template are its header (getTemplateData reads rows 0-3, loadSpawners row 4); the tower starts at row 5
        reservedRows = 5;
        // the tallest tower a template may hold (castToInt keeps at most maxGridHeight tower rows)
        maxGridHeight = 50;
        // a meta cell holds frequency * booleanIsCondition + initial count, so an initial count may go up to 999
        booleanIsCondition = 1000;


        //---ACHIEVEMENTS---//
        // achievements 0 to 51; the reach values are the ones that the achivement methods count up to
        achivementAvailable = 52;
        // The two arrays must stay in step with achivementAvailable: each holds 52 entries,
        // indices 0 to 51. Index n pairs with the texts Achivement_{n+1} and Achivement_{n+1}_t.
        // For example, index 19 has reach 300 and reward 60, and its text is Achivement_20,
        // "Collect 300 stars". Inserting or removing a value in only one array shifts every later
        // achievement onto the wrong target or reward.
        achivementReachValue = new int[] {
            50, 100, 250, 200, 450, 100, 250, 500, 5, 10,       // 0-9: levels 50/100/250, voodies 200/450, plushies 100/250/500, airplane 5, driller 10
            15, 4, 1, 1, 10, 5, 5, 2, 3, 300,                   // 10-19: wand 15, 4 power ups, buy lives, invite, send 10 lives, share 5, 5 friends, 2 friends, 3 friends, stars 300
            100, 7, 5, 1, 10, 20, 10, 10, 30, 30,               // 20-29: stars 100, wheel 7, level 5, wheel 1, levels 10/20, voodies 10, plushies 10, stars 30, level 30
            1, 1, 1, 1, 1, 40, 60, 50, 75, 75,                  // 30-39: first wand/driller/unicorn/TNT/airplane, level 40, stars 60, voodies 50/75, level 75
            90, 100, 300, 120, 400, 1, 500, 150, 600, 700,      // 40-49: stars 90, voodies 100, level 300, stars 120, level 400, secret, level 500, stars 150, levels 600/700
            800, 900                                            // 50-51: levels 800/900
        };
        // coins given for each achievement
        achivementRewards = new int[] {
            25, 40, 50, 40, 60, 30, 45, 60, 20, 25,
            30, 20, 10, 10, 20, 20, 25, 25, 40, 60,
            25, 20, 10, 10, 10, 15, 10, 10, 10, 15,
            10, 10, 10, 10, 10, 20, 15, 20, 25, 30,
            20, 30, 60, 30, 70, 10, 80, 40, 90, 100,
            110, 120
        };


        //---CONDITIONS---//
        // win conditions: -1 is "not a goal of this level" (resetConditions); loadWinConditions sets the level's values
        winConditions = new Hashtable();
        // The table holds 46 keys: color1 to color7, then one key per piece kind. A key a level
        // never sets keeps -1, so readers must tell -1 apart from a real goal value. A goal name
        // missing from this table reads as null from the Hashtable indexer rather than -1, so
        // every goal name other code asks for needs an entry here.
        winConditions.Add("color1", -1);
        winConditions.Add("color2", -1);
        winConditions.Add("color3", -1);
        winConditions.Add("color4", -1);
        winConditions.Add("color5", -1);
        winConditions.Add("color6", -1);
        winConditions.Add("color7", -1);
        winConditions.Add("bubbles", -1);
        winConditions.Add("balls", -1);
        winConditions.Add("ices", -1);
        winConditions.Add("jails", -1);
        winConditions.Add("legos", -1);
        winConditions.Add("colorLegos", -1);
        winConditions.Add("prisoners", -1);
        winConditions.Add("moneyBoxs", -1);
        // pup1, pup2 and pup3 use the same key strings here as in frecuencyConditions and
        // frecuencyInterval. One name therefore finds a piece kind's goal, frequency and interval
        // across the tables.
        winConditions.Add("pup1", -1);
        winConditions.Add("pup2", -1);
        winConditions.Add("pup3", -1);
        winConditions.Add("chars", -1);
        winConditions.Add("bbombs", -1);
        winConditions.Add("bchameleons", -1);
        winConditions.Add("randBlocks", -1);
        winConditions.Add("randObjects", -1);
        winConditions.Add("toasters", -1);
        winConditions.Add("voodieJails", -1);
        winConditions.Add("poolColors", -1);
        winConditions.Add("sewingMachines", -1);
        winConditions.Add("sandClocks", -1);
        winConditions.Add("secuencers", -1);
        winConditions.Add("magnets", -1);
        winConditions.Add("matchers", -1);
        winConditions.Add("ballons", -1);
        winConditions.Add("laserManuals", -1);
        winConditions.Add("randomSecuencers", -1);
        winConditions.Add("voodieBallons", -1);
        winConditions.Add("randBObjects", -1);
        winConditions.Add("flyingVoodies", -1);
        winConditions.Add("rewards", -1);
        winConditions.Add("moles", -1);
        winConditions.Add("clams", -1);
        winConditions.Add("targets", -1);
        winConditions.Add("jellys", -1);
        winConditions.Add("ufos", -1);
        winConditions.Add("curtains", -1);
        winConditions.Add("honeyCombs", -1);
        // Hashtable enumeration does not follow insertion order. Code that lists the goals by
        // iterating this table gets them in no fixed order, whatever order the Add calls use.
        winConditions.Add("lightSeries", -1);

        // lose conditions: the level is lost when one of them reaches 0. The moves are set by TowerControll
        // when a level starts; the three chances start at 1, as TowerControll sets them
        looseConditions = new Hashtable();
        // bbombs and voodieBallons also appear in winConditions. The two are separate Hashtables,
        // so the win value and the lose value under the same name are kept independently, and
        // setting one leaves the other as it was.
        looseConditions.Add("moves", -1);
        looseConditions.Add("bbombs", 1);
        looseConditions.Add("pool8s", 1);
        looseConditions.Add("voodieBallons", 1);

        // frequencies: every how many destroyed blocks a piece is added (0 = never)
        frecuencyConditions = new Hashtable();
        // The table has 24 keys, all 0, so a level that sets no frequency adds none of these
        // pieces. With a frequency of 4, twelve destroyed blocks would add three pieces of that
        // kind. Every key here also has a key of the same name in frecuencyInterval.
        frecuencyConditions.Add("balls", 0);
        frecuencyConditions.Add("clams", 0);
        frecuencyConditions.Add("targets", 0);
        frecuencyConditions.Add("ufos", 0);
        frecuencyConditions.Add("prisoners", 0);
        frecuencyConditions.Add("moneyBoxs", 0);
        frecuencyConditions.Add("bbombs", 0);
        frecuencyConditions.Add("bchameleons", 0);
        frecuencyConditions.Add("randBlocks", 0);
        frecuencyConditions.Add("randObjects", 0);
        frecuencyConditions.Add("voodieJails", 0);
        frecuencyConditions.Add("sewingMachines", 0);
        frecuencyConditions.Add("sandClocks", 0);
        frecuencyConditions.Add("secuencers", 0);
        frecuencyConditions.Add("randomSecuencers", 0);
        frecuencyConditions.Add("magnets", 0);
        frecuencyConditions.Add("matchers", 0);
        frecuencyConditions.Add("poolColors", 0);
        frecuencyConditions.Add("pool8s", 0);
        frecuencyConditions.Add("randBObjects", 0);
        frecuencyConditions.Add("pup1", 0);
        frecuencyConditions.Add("pup2", 0);
        frecuencyConditions.Add("pup3", 0);
        frecuencyConditions.Add("rewards", 0);

        // arcade intervals: every how many destroyed blocks a frequency changes (0 = it never changes)
        frecuencyInterval = new Hashtable();
        // The table has 25 keys: the 24 frequency names plus curtains. Because all start at 0, a
        // frequency stays fixed through the level unless an interval is set. With an interval of
        // 50, the frequency would change after 50, 100 and 150 destroyed blocks.
        frecuencyInterval.Add("balls", 0);
        frecuencyInterval.Add("prisoners", 0);
        frecuencyInterval.Add("moneyBoxs", 0);
        frecuencyInterval.Add("bbombs", 0);
        frecuencyInterval.Add("bchameleons", 0);
        frecuencyInterval.Add("randBlocks", 0);
        frecuencyInterval.Add("randObjects", 0);
        frecuencyInterval.Add("voodieJails", 0);
        frecuencyInterval.Add("poolColors", 0);
        frecuencyInterval.Add("pool8s", 0);
        frecuencyInterval.Add("sewingMachines", 0);
        frecuencyInterval.Add("sandClocks", 0);
        frecuencyInterval.Add("secuencers", 0);
        frecuencyInterval.Add("magnets", 0);
        frecuencyInterval.Add("matchers", 0);
        frecuencyInterval.Add("randomSecuencers", 0);
        frecuencyInterval.Add("randBObjects", 0);
        frecuencyInterval.Add("pup1", 0);
        frecuencyInterval.Add("pup2", 0);
        frecuencyInterval.Add("pup3", 0);
        frecuencyInterval.Add("rewards", 0);
        frecuencyInterval.Add("clams", 0);
        frecuencyInterval.Add("targets", 0);
        frecuencyInterval.Add("ufos", 0);
        frecuencyInterval.Add("curtains", 0);


        //---LEVELS WITHOUT A TEMPLATE---//
        // read only when no template was found: one table per level of the map (42 worlds of 25 levels), indexed by
        // level - 1, with no piece of any kind and the tower height that overrideData writes
        string[] levelKeys = new string[] {
            "bubbles", "curtains", "balls", "moles", "clams", "targets", "jellys", "ufos", "honeyCombs", "lightSeries",
            "ices", "jails", "legos", "colorLegos", "ballons", "voodieBallons", "laserManuals", "prisoners", "moneyBoxs", "bbombs",
            "bchameleons", "randBlocks", "randObjects", "toasters", "voodieJails", "sewingMachines", "sandClocks", "secuencers", "randomSecuencers",
            "magnets", "matchers", "poolColors", "pool8s", "randBObjects", "flyingVoodies", "pup1", "pup2", "pup3", "rewards"
        };
        // 42 worlds times 25 levels gives 1050 tables in each array. Level 1 reads index 0 and
        // level 1050 reads index 1049, so a level number below 1 or above 1050 falls outside both
        // arrays.
        int mapLevels = 42 * 25;
        // The zero is boxed once into this object, and that same reference is stored under every
        // key of every table. Sharing it is harmless because a boxed int cannot be changed in
        // place. Storing a new value through one table's indexer replaces only that table's entry.
        object none = 0;
        // Both arrays have the same length, so one level index reaches the defend table and the
        // conquer table of the same level.
        levelsDefendData = new Hashtable[mapLevels];
        levelsConquerData = new Hashtable[mapLevels];
        for (int i = 0; i < mapLevels; i++)
        {
            // Each level gets its own Hashtable, so editing one level's table leaves the other
            // 1049 untouched. Once the inner loop and the ren entry run, each defend table holds
            // 40 entries: the 39 names in levelKeys plus ren.
            levelsDefendData[i] = new Hashtable();
            for (int k = 0; k < levelKeys.Length; k++)
            {
                // levelKeys must not repeat a name or contain ren. A second Add of the same key
                // into one table throws and stops the constructor.
                levelsDefendData[i].Add(levelKeys[k], none);
            }
            levelsDefendData[i].Add("ren", none);

            // The conquer tables get only ren, which is the one key they share with the defend
            // tables. Any other piece name looked up in a conquer table returns null from the
            // Hashtable indexer, not 0.
            levelsConquerData[i] = new Hashtable();
            levelsConquerData[i].Add("ren", none);
        }


        //---TUTORIALS---//
        tutorialsDialogENG = new Hashtable();
        // Tutorial keys pair a topic with a step number; freeze1 asks for the power up and freeze2
        // says what it does. A key asked for but not added returns null, so a new tutorial step
        // needs its own Add here.
        tutorialsDialogENG.Add("select1", "Tap 2 or more blocks of the same color to clear them!");
        tutorialsDialogENG.Add("select2", "Tap a group of blocks of the same color to clear them!");
        tutorialsDialogENG.Add("drag1", "Drag left or right to turn the tower.");
        tutorialsDialogENG.Add("drain1", "Every move uses stamina. Keep an eye on this bar!");
        tutorialsDialogENG.Add("health1", "This bar shows the health of your tower.");
        tutorialsDialogENG.Add("coin1", "Here you see the coins you collect.");
        tutorialsDialogENG.Add("time1", "Here you see the time you have played.");
        tutorialsDialogENG.Add("compass1", "The portraits show where the characters are on the tower.");
        tutorialsDialogENG.Add("freeze1", "Use the freeze power up!");
        tutorialsDialogENG.Add("freeze2", "Freeze stops the characters for a while.");
        tutorialsDialogENG.Add("reverse1", "Use the reverse power up!");
        tutorialsDialogENG.Add("reverse2", "Reverse sends the characters the other way.");
        tutorialsDialogENG.Add("push1", "Use the push power up!");
        tutorialsDialogENG.Add("push2", "Push moves the characters down.");
        tutorialsDialogENG.Add("slow1", "Use the slow power up!");
        tutorialsDialogENG.Add("slow2", "Slow makes the characters move slower.");
        tutorialsDialogENG.Add("swap1", "Use the swap power up!");
        tutorialsDialogENG.Add("swap2", "Swap changes the colors of the blocks.");
        tutorialsDialogENG.Add("chain1", "Use the chain power up!");
        tutorialsDialogENG.Add("chain2", "Chain clears the blocks in a chain.");
        tutorialsDialogENG.Add("archer1", "A new character: the archer!");
        tutorialsDialogENG.Add("goblin1", "A new character: the goblin!");
        tutorialsDialogENG.Add("fauno1", "A new character: the faun!");
        tutorialsDialogENG.Add("spider1", "A new character: the spider!");
        tutorialsDialogENG.Add("fauno2", "Watch out for the faun!");
        tutorialsDialogENG.Add("spider2", "Watch out for the spider!");
        tutorialsDialogENG.Add("nochar1", "You have no characters left!");
        tutorialsDialogENG.Add("nochar2", "Get more characters to play this level.");
        tutorialsDialogENG.Add("map1", "This is the map.");
        tutorialsDialogENG.Add("map2", "Tap a level to play it.");

        // the tutorial texts by key are the dialog texts
        tutorialsDataENG = tutorialsDialogENG;

        // filled from GameTutorial by updateLang
        tutorialWoolyDialogENG = new Hashtable();


        //---LOADING TIPS---//
        optionsENG = new string[] {
            "Tap 2 or more pillows of the same color to blast them!",
            "Drag left or right to turn the tower.",
            "Match 5 pillows in a row to get arrows.",
            "Match 9 pillows to get a bomb.",
            "Match 11 or more pillows to get a fireworks box.",
            "Match two power ups to combine them into a bigger one.",
            "Complete the goals before you run out of moves.",
            "Spin the wheel every day to win gifts."
        };


        //---IN GAME TEXTS---//
        inGameTextENG = new Hashtable();
        // The empty key is present so that looking up an empty key returns the empty string
        // instead of null.
        inGameTextENG.Add("", "");
        inGameTextENG.Add("AchivementTitle", "Achievements");
        inGameTextENG.Add("AddFiveMoves", "Get 5 more moves and keep playing!");
        inGameTextENG.Add("AddFiveMoves8", "Get another chance and keep playing!");
        inGameTextENG.Add("AddFiveMovesB", "Get another chance to stop the balloons!");
        inGameTextENG.Add("AddFiveMovesV", "Get 5 more moves and push the voodies back!");
        inGameTextENG.Add("BBomb", "A bomb pillow went off!");
        inGameTextENG.Add("CompletedLevelSub", "Level completed!");
        inGameTextENG.Add("DLC_ns", "New levels");
        inGameTextENG.Add("DLC_tutorial", "Tap here to play the extra levels!");
        inGameTextENG.Add("Endless_b", "Endless");
        inGameTextENG.Add("Gift_b", "Spin the wheel and win a gift!");
        inGameTextENG.Add("KeepPlaying", "Keep playing");
        inGameTextENG.Add("LeadClas", "Ranking");
        inGameTextENG.Add("LeadInvite", "Invite");
        inGameTextENG.Add("LeadLevel", "Level");
        inGameTextENG.Add("NoMoves", "Out of moves!");
        inGameTextENG.Add("RateCal", "Rate us");
        inGameTextENG.Add("RateFun", "Are you enjoying the game?");
        inGameTextENG.Add("RateN", "No");
        inGameTextENG.Add("RateY", "Yes");
        inGameTextENG.Add("ShareC", "Look how far I got! Come and play with me.");
        inGameTextENG.Add("St_Rookie", "Rookie pack");
        inGameTextENG.Add("St_Amateur", "Amateur pack");
        inGameTextENG.Add("St_Pro", "Pro pack");
        inGameTextENG.Add("St_King", "King pack");
        inGameTextENG.Add("St_Bundle1", "Small bundle");
        inGameTextENG.Add("St_Bundle2", "Medium bundle");
        inGameTextENG.Add("St_Bundle3", "Big bundle");
        inGameTextENG.Add("St_Bundle4", "Mega bundle");
        inGameTextENG.Add("Victories_reward", "Reward");
        inGameTextENG.Add("Victories_subtitle", "Achievements completed");
        inGameTextENG.Add("acept", "Accept");
        inGameTextENG.Add("adventure_nb", "Adventure");
        inGameTextENG.Add("buy_ns", "Buy now");
        inGameTextENG.Add("c_15", "Unlimited lives for 15 minutes!");
        inGameTextENG.Add("c_Coins", "Coins");
        inGameTextENG.Add("c_bombsArrow", "Start the level with a bomb and arrows on the tower.");
        inGameTextENG.Add("c_driller", "Blasts a whole column of the tower.");
        inGameTextENG.Add("c_moves", "Start the level with 5 extra moves.");
        inGameTextENG.Add("c_row", "Blasts a whole row of the tower.");
        inGameTextENG.Add("c_shield", "Get a second chance when you are about to lose.");
        inGameTextENG.Add("c_vacuum", "Blasts any pillow or hazard you tap.");
        inGameTextENG.Add("cards_a", "Postcards");
        inGameTextENG.Add("cards_nb", "Continue");
        inGameTextENG.Add("cards_st", "Share this postcard with your friends!");
        inGameTextENG.Add("claim", "Claim");
        inGameTextENG.Add("collect_A", "Collect the gifts in the event levels to win coins!");
        inGameTextENG.Add("collect_B", "Collect the gifts in the event levels to win a prize!");
        inGameTextENG.Add("conArmored", "Break the most armored boxes");
        inGameTextENG.Add("conArrows", "Make the most arrows");
        inGameTextENG.Add("conBombs", "Make the most bombs");
        inGameTextENG.Add("conFireworks", "Make the most fireworks boxes");
        inGameTextENG.Add("conLogin", "Log in to continue.");
        inGameTextENG.Add("conPillow_makers", "Break the most pillow makers");
        inGameTextENG.Add("conPincushions", "Clear the most pincushions");
        inGameTextENG.Add("conPlacement", "Your place");
        inGameTextENG.Add("conPlushies", "Rescue the most plushies");
        inGameTextENG.Add("conRemainder", "The contest is on! Play levels to climb the ranking.");
        inGameTextENG.Add("conRopes", "Cut the most ropes");
        inGameTextENG.Add("conSafey_pins", "Open the most safety pins");
        inGameTextENG.Add("conStars", "Collect the most stars");
        inGameTextENG.Add("conUnstitched", "Stop the most unstitched pillows");
        inGameTextENG.Add("conVoodies", "Stop the most voodies");
        inGameTextENG.Add("conWait", "Connecting, please wait...");
        inGameTextENG.Add("conYarn", "Blast the most yarn balls");
        inGameTextENG.Add("conect", "Connect");
        inGameTextENG.Add("conect2", "Connect");
        inGameTextENG.Add("conquer", "Conquer!");
        inGameTextENG.Add("contests_nb", "Contests");
        inGameTextENG.Add("continue", "Continue");
        inGameTextENG.Add("days", "days");
        inGameTextENG.Add("defeat", "Defeat");
        inGameTextENG.Add("defend", "Defend!");
        inGameTextENG.Add("double", "Double it!");
        inGameTextENG.Add("endlessObjective", "Collect as many coins as you can!");
        inGameTextENG.Add("errorConect", "Connection error. Please try again.");
        inGameTextENG.Add("fr", "Friends");
        inGameTextENG.Add("freeCoins", "Free coins");
        inGameTextENG.Add("friendLives", "Ask your friends for lives");
        inGameTextENG.Add("getFollow25", "Follow us and get 25 coins!");
        inGameTextENG.Add("getGif2", "Connect and get 25 coins!");
        inGameTextENG.Add("getGift", "Get a gift");
        inGameTextENG.Add("getGift2", "Connect and get free coins!");
        inGameTextENG.Add("hScoreLabel", "High score");
        inGameTextENG.Add("help_opt", "Help");
        inGameTextENG.Add("hr", "h");
        inGameTextENG.Add("inbox", "Inbox");
        inGameTextENG.Add("invasion", "The voodies reached the top!");
        inGameTextENG.Add("invite", "Invite");
        inGameTextENG.Add("inviteFriends", "Invite friends");
        inGameTextENG.Add("join", "Join me and let's play together!");
        inGameTextENG.Add("join2", "Play with me");
        inGameTextENG.Add("keepEndless", "Keep your coins or watch a video to double them!");
        inGameTextENG.Add("lastLvl", "Last level");
        inGameTextENG.Add("loyaltyClaim", "Come back every day to claim your reward.");
        inGameTextENG.Add("loyaltyDay", "Day");
        inGameTextENG.Add("loyaltyPlay", "Play every day to win better prizes!");
        inGameTextENG.Add("loyaltyProgress", "Loyalty level");
        inGameTextENG.Add("loyaltyRanking", "Loyalty rewards");
        inGameTextENG.Add("loyaltyToday", "Today");
        inGameTextENG.Add("map", "Map");
        inGameTextENG.Add("maps_nb", "Maps");
        inGameTextENG.Add("mn", "min");
        inGameTextENG.Add("moves", "Moves");
        inGameTextENG.Add("n_store", "Store");
        inGameTextENG.Add("nameDrill", "Driller");
        inGameTextENG.Add("nameTNT", "TNT");
        inGameTextENG.Add("newEndless", "Endless mode is open! Play as long as you can and collect coins.");
        inGameTextENG.Add("newTurn", "A new spin of the wheel is waiting for you!");
        inGameTextENG.Add("next", "Next");
        inGameTextENG.Add("noConect", "No connection");
        inGameTextENG.Add("noConect2", "You are not connected.");
        inGameTextENG.Add("noConect3", "Log out");
        inGameTextENG.Add("objectives", "Goals");
        inGameTextENG.Add("options_nb", "Options");
        inGameTextENG.Add("pause", "Pause");
        inGameTextENG.Add("place", "Place");
        inGameTextENG.Add("playFriends", "Play with friends");
        inGameTextENG.Add("playMore", "Play more levels to fill the star jar");
        inGameTextENG.Add("policy", "By playing you accept our privacy policy.");
        inGameTextENG.Add("policyBtn", "Privacy policy");
        inGameTextENG.Add("pool8", "You hit the 8 ball!");
        inGameTextENG.Add("prizeUnlocked", "Prize unlocked!");
        inGameTextENG.Add("pu2", "The airplane blasts a whole row of the tower.");
        inGameTextENG.Add("pu3", "The driller blasts a whole column of the tower.");
        inGameTextENG.Add("pu4", "The TNT blasts a whole area of the tower.");
        inGameTextENG.Add("pu5", "Blasts every pillow of the same color.");
        inGameTextENG.Add("pu6", "Tap any pillow or hazard to blast it.");
        inGameTextENG.Add("pu7", "The unicorn blasts every pillow of the same color.");
        inGameTextENG.Add("r_bombsArrows", "Bombs and arrows");
        inGameTextENG.Add("r_coins", "Coins");
        inGameTextENG.Add("r_driller", "Driller");
        inGameTextENG.Add("r_lives", "Unlimited lives");
        inGameTextENG.Add("r_moves", "+5 moves");
        inGameTextENG.Add("r_plane", "Airplane");
        inGameTextENG.Add("r_shield", "Shield");
        inGameTextENG.Add("r_vacuum", "Magic wand");
        inGameTextENG.Add("receive", "Receive");
        inGameTextENG.Add("replay", "Replay");
        inGameTextENG.Add("return", "Come back in");
        inGameTextENG.Add("return2", "for a new spin");
        inGameTextENG.Add("rewardStar", "Open the jar to get your reward!");
        inGameTextENG.Add("seeVideo2", "Watch a video to spin again!");
        inGameTextENG.Add("seeVideo3", "Watch a video to get more moves");
        inGameTextENG.Add("seeVideo4", "Watch a video to spin the wheel!");
        inGameTextENG.Add("selectAll", "Select all");
        inGameTextENG.Add("send", "Send");
        inGameTextENG.Add("share", "Share");
        inGameTextENG.Add("shareFB", "Share");
        inGameTextENG.Add("spinAvailablePlural", "spins left");
        inGameTextENG.Add("spinAvailableSingular", "spin left");
        inGameTextENG.Add("starsJar", "Star jar");
        inGameTextENG.Add("status", "Level");
        inGameTextENG.Add("sure", "Are you sure?");
        inGameTextENG.Add("tapSkip", "Tap to skip");
        inGameTextENG.Add("tutorialBooster1", "Boosters help you win!");
        inGameTextENG.Add("tutorialBooster2", "Pick one before you start the level.");
        inGameTextENG.Add("tutorialContest1", "Take part in contests and win prizes!");
        inGameTextENG.Add("tutorialRoulete1", "Spin the wheel every day to win gifts!");
        inGameTextENG.Add("tutorialShop1", "Get coins and power ups in the store!");
        inGameTextENG.Add("tutorialStar1", "Win stars to fill the star jar!");
        inGameTextENG.Add("tutorialStar2", "The star jar is full! Tap it to open it.");
        inGameTextENG.Add("unicorn", "Unicorn");
        inGameTextENG.Add("upgradeWheel", "Upgrade the wheel");
        inGameTextENG.Add("vacuumClnr", "Magic wand");
        inGameTextENG.Add("victories_nb", "Victories");
        inGameTextENG.Add("victory", "Victory!");
        inGameTextENG.Add("voodieBallons", "A voodie balloon reached the top!");
        inGameTextENG.Add("yes", "Yes");
        inGameTextENG.Add("you", "You");
        inGameTextENG.Add("yourReward", "Your reward");

        // achievement n (index n - 1): description and title ("_t")
        inGameTextENG.Add("Achivement_1", "Reach level 50");
        // The 52 description-and-title pairs cover Achivement_1 through Achivement_52, one per
        // entry of the achievement arrays. A key built from an array index of 52 or more finds no
        // text.
        inGameTextENG.Add("Achivement_1_t", "Level 50");
        inGameTextENG.Add("Achivement_2", "Reach level 100");
        inGameTextENG.Add("Achivement_2_t", "Level 100");
        inGameTextENG.Add("Achivement_3", "Reach level 250");
        inGameTextENG.Add("Achivement_3_t", "Level 250");
        inGameTextENG.Add("Achivement_4", "Stop 200 voodies");
        inGameTextENG.Add("Achivement_4_t", "Voodie stopper II");
        inGameTextENG.Add("Achivement_5", "Stop 450 voodies");
        inGameTextENG.Add("Achivement_5_t", "Voodie stopper III");
        inGameTextENG.Add("Achivement_6", "Rescue 100 plushies");
        inGameTextENG.Add("Achivement_6_t", "Plushie rescuer II");
        inGameTextENG.Add("Achivement_7", "Rescue 250 plushies");
        inGameTextENG.Add("Achivement_7_t", "Plushie rescuer III");
        inGameTextENG.Add("Achivement_8", "Rescue 500 plushies");
        inGameTextENG.Add("Achivement_8_t", "Plushie rescuer IV");
        inGameTextENG.Add("Achivement_9", "Use the airplane 5 times");
        inGameTextENG.Add("Achivement_9_t", "Pilot");
        inGameTextENG.Add("Achivement_10", "Use the driller 10 times");
        inGameTextENG.Add("Achivement_10_t", "Driller");
        inGameTextENG.Add("Achivement_11", "Use the magic wand 15 times");
        inGameTextENG.Add("Achivement_11_t", "Wizard");
        inGameTextENG.Add("Achivement_12", "Use 4 power ups in one level");
        inGameTextENG.Add("Achivement_12_t", "Power player");
        inGameTextENG.Add("Achivement_13", "Buy lives");
        inGameTextENG.Add("Achivement_13_t", "Full of life");
        inGameTextENG.Add("Achivement_14", "Invite a friend");
        inGameTextENG.Add("Achivement_14_t", "Invitation");
        inGameTextENG.Add("Achivement_15", "Send 10 lives to your friends");
        inGameTextENG.Add("Achivement_15_t", "Good friend");
        inGameTextENG.Add("Achivement_16", "Share your score 5 times");
        inGameTextENG.Add("Achivement_16_t", "Sharer");
        inGameTextENG.Add("Achivement_17", "Play with 5 friends");
        inGameTextENG.Add("Achivement_17_t", "Team");
        inGameTextENG.Add("Achivement_18", "Have 2 friends past level 70");
        inGameTextENG.Add("Achivement_18_t", "Good company");
        inGameTextENG.Add("Achivement_19", "Have 3 friends past level 150");
        inGameTextENG.Add("Achivement_19_t", "Great company");
        inGameTextENG.Add("Achivement_20", "Collect 300 stars");
        inGameTextENG.Add("Achivement_20_t", "300 stars");
        inGameTextENG.Add("Achivement_21", "Collect 100 stars");
        inGameTextENG.Add("Achivement_21_t", "100 stars");
        inGameTextENG.Add("Achivement_22", "Spin the wheel 7 times");
        inGameTextENG.Add("Achivement_22_t", "Lucky spinner");
        inGameTextENG.Add("Achivement_23", "Reach level 5");
        inGameTextENG.Add("Achivement_23_t", "Level 5");
        inGameTextENG.Add("Achivement_24", "Spin the wheel for the first time");
        inGameTextENG.Add("Achivement_24_t", "First spin");
        inGameTextENG.Add("Achivement_25", "Reach level 10");
        inGameTextENG.Add("Achivement_25_t", "Level 10");
        inGameTextENG.Add("Achivement_26", "Reach level 20");
        inGameTextENG.Add("Achivement_26_t", "Level 20");
        inGameTextENG.Add("Achivement_27", "Stop 10 voodies");
        inGameTextENG.Add("Achivement_27_t", "Voodie stopper");
        inGameTextENG.Add("Achivement_28", "Rescue 10 plushies");
        inGameTextENG.Add("Achivement_28_t", "Plushie rescuer");
        inGameTextENG.Add("Achivement_29", "Collect 30 stars");
        inGameTextENG.Add("Achivement_29_t", "30 stars");
        inGameTextENG.Add("Achivement_30", "Reach level 30");
        inGameTextENG.Add("Achivement_30_t", "Level 30");
        inGameTextENG.Add("Achivement_31", "Use the magic wand for the first time");
        inGameTextENG.Add("Achivement_31_t", "First wand");
        inGameTextENG.Add("Achivement_32", "Use the driller for the first time");
        inGameTextENG.Add("Achivement_32_t", "First driller");
        inGameTextENG.Add("Achivement_33", "Use the unicorn for the first time");
        inGameTextENG.Add("Achivement_33_t", "First unicorn");
        inGameTextENG.Add("Achivement_34", "Use the TNT for the first time");
        inGameTextENG.Add("Achivement_34_t", "First TNT");
        inGameTextENG.Add("Achivement_35", "Use the airplane for the first time");
        inGameTextENG.Add("Achivement_35_t", "First flight");
        inGameTextENG.Add("Achivement_36", "Reach level 40");
        inGameTextENG.Add("Achivement_36_t", "Level 40");
        inGameTextENG.Add("Achivement_37", "Collect 60 stars");
        inGameTextENG.Add("Achivement_37_t", "60 stars");
        inGameTextENG.Add("Achivement_38", "Stop 50 voodies");
        inGameTextENG.Add("Achivement_38_t", "50 voodies");
        inGameTextENG.Add("Achivement_39", "Stop 75 voodies");
        inGameTextENG.Add("Achivement_39_t", "75 voodies");
        inGameTextENG.Add("Achivement_40", "Reach level 75");
        inGameTextENG.Add("Achivement_40_t", "Level 75");
        inGameTextENG.Add("Achivement_41", "Collect 90 stars");
        inGameTextENG.Add("Achivement_41_t", "90 stars");
        inGameTextENG.Add("Achivement_42", "Stop 100 voodies");
        inGameTextENG.Add("Achivement_42_t", "100 voodies");
        inGameTextENG.Add("Achivement_43", "Reach level 300");
        inGameTextENG.Add("Achivement_43_t", "Level 300");
        inGameTextENG.Add("Achivement_44", "Collect 120 stars");
        inGameTextENG.Add("Achivement_44_t", "120 stars");
        inGameTextENG.Add("Achivement_45", "Reach level 400");
        inGameTextENG.Add("Achivement_45_t", "Level 400");
        // Achivement_46 is array index 45. Its reach value is 1 and its reward 10, and its text
        // does not name its goal.
        inGameTextENG.Add("Achivement_46", "Keep playing to discover this achievement");
        inGameTextENG.Add("Achivement_46_t", "Secret");
        inGameTextENG.Add("Achivement_47", "Reach level 500");
        inGameTextENG.Add("Achivement_47_t", "Level 500");
        inGameTextENG.Add("Achivement_48", "Collect 150 stars");
        inGameTextENG.Add("Achivement_48_t", "150 stars");
        inGameTextENG.Add("Achivement_49", "Reach level 600");
        inGameTextENG.Add("Achivement_49_t", "Level 600");
        inGameTextENG.Add("Achivement_50", "Reach level 700");
        inGameTextENG.Add("Achivement_50_t", "Level 700");
        inGameTextENG.Add("Achivement_51", "Reach level 800");
        inGameTextENG.Add("Achivement_51_t", "Level 800");
        inGameTextENG.Add("Achivement_52", "Reach level 900");
        inGameTextENG.Add("Achivement_52_t", "Level 900");


        //---GUI TEXTS---//
        GUI_Texts_ENG = new Hashtable();
        // The GUI texts are a separate table from inGameTextENG. Both contain continue and days
        // with the same English words, but a change made in one table does not reach the other.
        GUI_Texts_ENG.Add("ajustes", "Settings");
        GUI_Texts_ENG.Add("claimDLC", "Claim");
        GUI_Texts_ENG.Add("completo", "Completed!");
        GUI_Texts_ENG.Add("comprar", "Buy");
        GUI_Texts_ENG.Add("comprarmon", "Buy coins");
        GUI_Texts_ENG.Add("comprarvid", "Buy lives");
        GUI_Texts_ENG.Add("continue", "Continue");
        GUI_Texts_ENG.Add("days", "days");
        GUI_Texts_ENG.Add("diasEvento", "days left");
        GUI_Texts_ENG.Add("enviarVida", "Send lives");
        GUI_Texts_ENG.Add("eventReminder", "Ends in ");
        GUI_Texts_ENG.Add("eventWin", "Win prizes in the special event!");
        GUI_Texts_ENG.Add("exitApp", "Exit game");
        GUI_Texts_ENG.Add("iniciar", "Start with:");
        GUI_Texts_ENG.Add("jugar", "Play");
        GUI_Texts_ENG.Add("levels", "Levels");
        GUI_Texts_ENG.Add("mejorcompra", "Best deal");
        GUI_Texts_ENG.Add("miravideos", "Watch a video and get free coins");
        GUI_Texts_ENG.Add("monedas", "coins");
        GUI_Texts_ENG.Add("mundos", "Worlds");
        GUI_Texts_ENG.Add("nameMail", "Name");
        GUI_Texts_ENG.Add("nivel", "Level");
        GUI_Texts_ENG.Add("notif1", "You have a new life! Come back and play.");
        GUI_Texts_ENG.Add("notif2", "Your lives are full! Come back and play.");
        GUI_Texts_ENG.Add("objetivos", "Goals");
        GUI_Texts_ENG.Add("oferta", "Offer");
        GUI_Texts_ENG.Add("recalamarReg", "Claim");
        GUI_Texts_ENG.Add("regresarMapa", "Back to map");
        GUI_Texts_ENG.Add("textDLC", "New levels are waiting for you!");
        GUI_Texts_ENG.Add("tiempovida", "Next life in:");
        GUI_Texts_ENG.Add("vervideos", "Watch");
        GUI_Texts_ENG.Add("vidasilimitadas", "Unlimited lives");
        GUI_Texts_ENG.Add("videoAd", "Watch video");


        //---LANGUAGES---//
        // no translations: every language reads the English tables
        inGameTextRU = inGameTextENG;
        // These lines assign references, not copies: every inGameText language field is the same
        // object as inGameTextENG. An Add or change made through any of these ten fields shows in
        // all of them. The lines must run after inGameTextENG is built, or the fields would hold
        // null.
        inGameTextFR = inGameTextENG;
        inGameTextPR = inGameTextENG;
        inGameTextIT = inGameTextENG;
        inGameTextDE = inGameTextENG;
        inGameTextZH = inGameTextENG;
        inGameTextHI = inGameTextENG;
        inGameTextJAP = inGameTextENG;
        inGameTextCOR = inGameTextENG;

        // The same sharing holds for the GUI tables. The last four field names have no underscore
        // before the language code (GUI_TextsZH, GUI_TextsHI, GUI_TextsJAP, GUI_TextsCOR), so code
        // reaching them must use those exact names.
        GUI_Texts_RU = GUI_Texts_ENG;
        GUI_Texts_FR = GUI_Texts_ENG;
        GUI_Texts_PR = GUI_Texts_ENG;
        GUI_Texts_IT = GUI_Texts_ENG;
        GUI_Texts_DE = GUI_Texts_ENG;
        GUI_TextsZH = GUI_Texts_ENG;
        GUI_TextsHI = GUI_Texts_ENG;
        GUI_TextsJAP = GUI_Texts_ENG;
        GUI_TextsCOR = GUI_Texts_ENG;

        // the tables in use until Awake or updateLang picks a language (a Spanish system keeps these)
        tutorialsData = tutorialsDataENG;
        // The active fields are set last because each copies the reference an English field holds
        // at this moment. Assigned earlier, they would hold null. tutorialsData and
        // tutorialsDialog end up as the same table, since tutorialsDataENG was pointed at
        // tutorialsDialogENG above.
        tutorialsDialog = tutorialsDialogENG;
        // options points at the eight tips, so an index into it must stay below options.Length,
        // which is 8 here.
        options = optionsENG;
        inGameText = inGameTextENG;
        // After this line, every active field and every language field points at an English table.
        // Whichever of these fields Awake or updateLang later picks, the same strings come back
        // until some field is given another object.
        GUI_Texts = GUI_Texts_ENG;
    }
}
