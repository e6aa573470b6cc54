-- The window stack that StackSQL reads and writes: one row a map window, named by the window's tag.
-- sqlite3 stackwin.sqlite < stackwin.sql
-- The readers take the columns by position (SELECT *), so the order is fixed:
--   0 Tag, 1 Prioridad, 2 ONCE, 3 Subprioridad, 4 Available, 5 Lvl, 6 Time, 7 REQUISITE.
-- Lvl: '0', or the levels (comma-separated) at which the window wakes up; Roulette and Endless hold the single
--   level that unlocks their button (read with int.Parse).
-- Time: '0', or 'start-end', two dates split on '-' and read with DateTime.Parse.
-- Queue order: Prioridad, then Subprioridad, each group numbered 1, 2, 3 ... with no gaps (getNextWin walks them
--   one by one). LifeWindow, StarBottle and Daily_reward7 open a group (Subprioridad 1): ManagerWindow jumps to them
--   with SubPrioridadWin = ONCE - 1.
-- Every window starts unavailable: the code makes each one available (YesAvailable, or a Lvl/Time match).
-- ONCE 1: the window leaves the queue once shown. REQUISITE 1: the window takes part in the queue.

CREATE TABLE WindowStack (
  Tag TEXT PRIMARY KEY,
  Prioridad INTEGER NOT NULL,
  ONCE INTEGER NOT NULL DEFAULT 1,
  Subprioridad INTEGER NOT NULL,
  Available INTEGER NOT NULL DEFAULT 0,
  Lvl TEXT NOT NULL DEFAULT '0',
  Time TEXT NOT NULL DEFAULT '0',
  REQUISITE INTEGER NOT NULL DEFAULT 1
);

-- 1: back on the map after a won level (PlayerPrefs backflvl 1, which the first of them to use it clears): the world
-- gift at level 12 and at the end of each 25-level world (MapGifts), the store promotion levels, the rating request
-- levels (MoveOnPath's defaults), then the next level's window as the portrait walks to it (LoadLevel), and the endless
-- mode, unlocked after the last playable level.
INSERT INTO WindowStack VALUES ('Get_giftlvl', 1, 1, 1, 0, '12,25,50,75,100,125,150,175,200,225,250,275,300,325,350,375,400,425,450,475,500,525,550,575,600,625,650,675,700,725,750,775,800,825,850,875,900,925,950,975,1000,1025,1050', '0', 1);
INSERT INTO WindowStack VALUES ('Store', 1, 1, 2, 0, '7,14,21,48,62,109,160', '0', 1);
INSERT INTO WindowStack VALUES ('RateUs', 1, 1, 3, 0, '70,160', '0', 1);
INSERT INTO WindowStack VALUES ('LevelWindow', 1, 1, 4, 0, '0', '0', 1);
INSERT INTO WindowStack VALUES ('Endless', 1, 1, 5, 0, '1050', '0', 1);

-- 2: the star bottle.
INSERT INTO WindowStack VALUES ('StarBottle', 2, 1, 1, 0, '0', '0', 1);

-- 3: out of lives (FirstTime, ManagerWindow).
INSERT INTO WindowStack VALUES ('LifeWindow', 3, 1, 1, 0, '0', '0', 1);

-- 4: the daily reward, then the roulette, whose button unlocks at level 9 (ShowButtonUI, RouletteEvents).
INSERT INTO WindowStack VALUES ('Daily_reward7', 4, 1, 1, 0, '0', '0', 1);
INSERT INTO WindowStack VALUES ('Roulette', 4, 1, 2, 0, '9', '0', 1);

-- 5: offers: the one-day offer (ShowWinOffer), the season sale (CloseWindowSale keeps its own dates), a deep-link reward.
INSERT INTO WindowStack VALUES ('WindowOffer', 5, 1, 1, 0, '0', '0', 1);
INSERT INTO WindowStack VALUES ('SeasonSale', 5, 1, 2, 0, '0', '0', 1);
INSERT INTO WindowStack VALUES ('DeepLink', 5, 1, 3, 0, '0', '0', 1);

-- 6: the special event and its reminder, in the date windows that ShowEvent checks.
INSERT INTO WindowStack VALUES ('SE_win', 6, 1, 1, 0, '0', '2018/08/30 12:00:00-2018/09/03 12:00:00', 1);
INSERT INTO WindowStack VALUES ('SE_win2', 6, 1, 2, 0, '0', '2018/09/02 12:00:00-2018/09/03 12:00:00', 1);
