/*
 * Places the remaining pieces on the tower: the add method of each piece attaches a fresh piece to
 * one block, in the same steps as the placers of TowerControll.Obstacles (prefab loaded from Resources
 * once, block set up through its setWinCondition method, piece created at the block mesh, its
 * cell and hits filled in, parented to the block, counter used up). The add...Random methods run
 * once when the tower is built and keep placing pieces on random free blocks until the counter
 * read from the level template is used up; spawnObstacleConditions places more on the refilled
 * rows during play. The pieces that other code visits between moves are recorded in their lists:
 * the blocks that carry them, or the pieces themselves for bubbles, flying voodies and block
 * eaters.
 * addCondition turns a template cell code (front = code / 10, back = code % 10) into a piece:
 * front is the piece's WinCondition.conditionType, so 9 is the bomb block (99 and 98 are kept for
 * static blocks) and 11, 14 and 32 (random block, voodie jail, reward) are the pieces whose block
 * colour the template leaves random. back is the block colour (1-based) that CreateCilinder has
 * already given the block; the colour-keyed pieces take it as the colour that hits them, the
 * pieces that hide their block take it as their number (hits, sequence order, picture, cake
 * colour, laser direction).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class TowerControll : MonoBehaviour
{
	#region Template codes

	/// <summary>
	/// Places the piece of template code front * 10 + back on the block at ro, co. CreateCilinder
	/// calls it for the tower cells, and a flying voodie for the piece it drops where it stands.
	/// A front with no piece of its own (bomb, star, voodie) places nothing.
	/// </summary>
	public void addCondition(int front, int back, int ro, int co)
	{
		// A code with front 10 or more and back 9 makes CreateCilinder leave the cell without a
		// block, so the piece gets a plain one first.
		if (blockGrid[ro, co] == null)
		{
			spawnBlock(ro, co);
		}

		switch ((WinCondition.conditionType)front)
		{
			case WinCondition.conditionType.bubble:
				if (getBubble(ro, co) == null)
				{
					addBubble(ro, co);
				}
				break;
			case WinCondition.conditionType.ball:
				addBall(ro, co, back);
				break;
			case WinCondition.conditionType.ice:
				addIce(ro, co, false);
				break;
			case WinCondition.conditionType.jail:
				addJail(ro, co, back);
				break;
			case WinCondition.conditionType.lego:
				addLego(ro, co, back);
				break;
			case WinCondition.conditionType.colorLego:
				addColorLego(ro, co, back);
				break;
			case WinCondition.conditionType.prisoner:
				addPrisoner(ro, co);
				break;
			case WinCondition.conditionType.moneyBox:
				addMoneyBox(ro, co, back);
				break;
			case WinCondition.conditionType.bbomb:
				// The bomb and the chameleon stay playable blocks, so back is only their colour.
				addBbomb(ro, co, 1);
				break;
			case WinCondition.conditionType.bchameleon:
				addBchameleon(ro, co, 1);
				break;
			case WinCondition.conditionType.randBlock:
				addRandBlock(ro, co, back);
				break;
			case WinCondition.conditionType.randObject:
				addRandObject(ro, co, back);
				break;
			case WinCondition.conditionType.toaster:
				addToaster(ro, co);
				break;
			case WinCondition.conditionType.voodieJail:
				addVoodieJail(ro, co, back);
				break;
			case WinCondition.conditionType.poolColor:
				addPoolColor(ro, co, back);
				break;
			case WinCondition.conditionType.pool8:
				addPool8(ro, co);
				break;
			case WinCondition.conditionType.iceGenerator:
				addIceGenerator(ro, co);
				break;
			case WinCondition.conditionType.sewingMachine:
				addSewingMachine(ro, co);
				break;
			case WinCondition.conditionType.sandClock:
				addSandClock(ro, co);
				break;
			case WinCondition.conditionType.secuencer:
				addSecuencer(ro, co, back);
				break;
			case WinCondition.conditionType.randomSecuencer:
				addRandomSecuencer(ro, co, back);
				break;
			case WinCondition.conditionType.magnet:
				addMagnet(ro, co);
				break;
			case WinCondition.conditionType.matcher:
				addMatcher(ro, co, back);
				break;
			case WinCondition.conditionType.ballon:
				addBallon(ro, co);
				break;
			case WinCondition.conditionType.ballonGenerator:
				addBallonGenerator(ro, co);
				break;
			case WinCondition.conditionType.laserAuto:
				// back 2 picks the vertical laser, any other value the horizontal one.
				addLaserAuto(ro, co, back == 2);
				break;
			case WinCondition.conditionType.laserManual:
				addLaserManual(ro, co, back == 2);
				break;
			case WinCondition.conditionType.voodieBallon:
				addVoodieBallon(ro, co);
				break;
			case WinCondition.conditionType.voodieBallonGenerator:
				addVoodieBallonGenerator(ro, co);
				break;
			case WinCondition.conditionType.randBObject:
				addRandBObject(ro, co, back);
				break;
			case WinCondition.conditionType.flyingVoodie:
				addFlyingVoodie(ro, co);
				break;
			case WinCondition.conditionType.reward:
				addReward(ro, co, back);
				break;
			case WinCondition.conditionType.blockGenerator:
				addBlockGenerator(ro, co, back);
				break;
			case WinCondition.conditionType.mole:
				addMole(ro, co);
				break;
			case WinCondition.conditionType.clam:
				addClam(ro, co, back);
				break;
			case WinCondition.conditionType.target:
				addTarget(ro, co, back);
				break;
			case WinCondition.conditionType.jelly:
				addJelly(ro, co, false);
				break;
			case WinCondition.conditionType.ufo:
				addUfo(ro, co);
				break;
			case WinCondition.conditionType.curtain:
				addCurtain(ro, co);
				break;
			case WinCondition.conditionType.honeyComb:
				addHoneyComb(ro, co, back);
				break;
			case WinCondition.conditionType.lightSerie:
				addLightSerie(ro, co, back);
				break;
			case WinCondition.conditionType.pup1:
				addPup1(ro, co, false);
				break;
			case WinCondition.conditionType.pup2:
				addPup2(ro, co, false);
				break;
			case WinCondition.conditionType.pup3:
				addPup3(ro, co, false);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Common steps of the add methods: the piece is created at the block mesh's position and
	/// rotation, gets its cell and hits, and is parented to the block so it moves with it.
	/// </summary>
	WinCondition attachCondition(Transform prefab, int ro, int co, int hits)
	{
		Block block = blockGrid[ro, co].GetComponent<Block>();
		block.winConditionInstance = Instantiate(prefab, block.blockMesh.position, block.blockMesh.rotation);
		WinCondition condition = block.winConditionInstance.GetComponent<WinCondition>();
		condition.ren = ro;
		condition.col = co;
		condition.hits = hits;
		block.winConditionInstance.parent = blockGrid[ro, co].transform;
		return condition;
	}

	/// <summary>
	/// Same cell test as the random placers of TowerControll.Obstacles: no piece, no power-up, not static.
	/// </summary>
	bool isFreeForCondition(int r, int c)
	{
		Block block = blockGrid[r, c].GetComponent<Block>();
		return block.winConditionInstance == null && block.powerUpInstance == null && block.staticBlock == false;
	}

	#endregion

	#region Pieces with hits

	/// <summary>
	/// Yarn ball that needs the given number of hits; it shows one needle less than its hits. A
	/// hits value of 0 is treated as 1.
	/// </summary>
	void addBall(int ro, int co, int hits)
	{
		if (ballPrefab == null)
		{
			ballPrefab = Resources.Load("Conditions/Ball", typeof(Transform)) as Transform;
		}
		if (hits <= 0)
		{
			hits = 1;
		}
		ballCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionBall();
		attachCondition(ballPrefab, ro, co, hits).setPins();
	}

	void addBallsRandom()
	{
		while (ballCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addBall(randomRen, randomCol, 1);
			}
		}
	}

	/// <summary>
	/// Armoured box: only power-ups hit it (WinCondition.isValid), hits times.
	/// </summary>
	void addMoneyBox(int ro, int co, int hits)
	{
		if (moneyBoxPrefab == null)
		{
			moneyBoxPrefab = Resources.Load("Conditions/MoneyBox", typeof(Transform)) as Transform;
		}
		if (hits <= 0)
		{
			hits = 1;
		}
		moneyBoxCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionMoneyBox();
		attachCondition(moneyBoxPrefab, ro, co, hits).setPins();
	}

	void addMoneyBoxRandom()
	{
		while (moneyBoxCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addMoneyBox(randomRen, randomCol, 1);
			}
		}
	}

	/// <summary>
	/// Hidden-colour block: it opens at once when hit (Block.OpenClose) and shows the colour it
	/// kept.
	/// </summary>
	void addRandBlock(int ro, int co, int hits)
	{
		if (randBlockPrefab == null)
		{
			randBlockPrefab = Resources.Load("Conditions/RandBlock", typeof(Transform)) as Transform;
		}
		if (hits <= 0)
		{
			hits = 1;
		}
		randBlockCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionRandBlock();
		attachCondition(randBlockPrefab, ro, co, hits).setPins();
	}

	void addRandBlockRandom()
	{
		while (randBlockCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addRandBlock(randomRen, randomCol, 1);
			}
		}
	}

	/// <summary>
	/// Jail with a voodie inside; breaking it sets the voodie free on the block
	/// (Block.OpenClose).
	/// </summary>
	void addVoodieJail(int ro, int co, int hits)
	{
		if (voodieJailPrefab == null)
		{
			voodieJailPrefab = Resources.Load("Conditions/VoodieJail", typeof(Transform)) as Transform;
		}
		if (hits <= 0)
		{
			hits = 1;
		}
		voodieJailCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionVoodieJail();
		attachCondition(voodieJailPrefab, ro, co, hits).setPins();
	}

	void addVoodieJailRandom()
	{
		while (voodieJailCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addVoodieJail(randomRen, randomCol, 0);
			}
		}
	}

	/// <summary>
	/// Reward box; opening it raises the HUD reward counter (Block.spawnParticleOnOpenClose).
	/// </summary>
	void addReward(int ro, int co, int hits)
	{
		if (rewardPrefab == null)
		{
			rewardPrefab = Resources.Load("Conditions/Reward", typeof(Transform)) as Transform;
		}
		if (hits <= 0)
		{
			hits = 1;
		}
		rewardCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionReward();
		attachCondition(rewardPrefab, ro, co, hits).setPins();
	}

	void addRewardsRandom()
	{
		while (rewardCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addReward(randomRen, randomCol, 1);
			}
		}
	}

	/// <summary>
	/// Egg that hatches on the first hit and lets the chicken go on the second; like addMole,
	/// every clam starts with 2 hits whatever the caller passed. The block joins clamList for
	/// hideClam and destroyClam.
	/// </summary>
	void addClam(int ro, int co, int hits)
	{
		if (clamPrefab == null)
		{
			clamPrefab = Resources.Load("Conditions/Clam", typeof(Transform)) as Transform;
		}
		hits = 2;
		clamCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionClam();
		attachCondition(clamPrefab, ro, co, hits).setPins();

		if (clamList == null)
		{
			clamList = new ArrayList();
		}
		clamList.Add(blockGrid[ro, co]);
	}

	void addClamsRandom()
	{
		while (clamCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addClam(randomRen, randomCol, 1);
			}
		}
	}

	/// <summary>
	/// Target that needs hits hits; the block joins targetList for switchTarget and destroyTarget.
	/// </summary>
	void addTarget(int ro, int co, int hits)
	{
		if (targetPrefab == null)
		{
			targetPrefab = Resources.Load("Conditions/Target", typeof(Transform)) as Transform;
		}
		if (hits <= 0)
		{
			hits = 1;
		}
		targetCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionTarget();
		attachCondition(targetPrefab, ro, co, hits).setPins();

		if (targetList == null)
		{
			targetList = new ArrayList();
		}
		targetList.Add(blockGrid[ro, co]);
	}

	void addTargetsRandom()
	{
		while (targetCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addTarget(randomRen, randomCol, 1);
			}
		}
	}

	#endregion

	#region Bombs and chameleons

	/// <summary>
	/// The bomb stays a playable block of its colour with a move countdown on it; the countdown is
	/// run by reduceBBombsTimer and a bomb that reaches 0 loses the level ("bbombs").
	/// </summary>
	public void addBbomb(int ro, int co, int hits)
	{
		if (bbombPrefab == null)
		{
			bbombPrefab = Resources.Load("Conditions/BBomb", typeof(Transform)) as Transform;
		}
		if (hits <= 0)
		{
			hits = 1;
		}
		bbombCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionBbomb();
		WinCondition bomb = attachCondition(bbombPrefab, ro, co, hits);
		// The template gives no countdown, so every bomb starts with 10 moves (twice the 5 that
		// normalizeBombsBy guarantees after extra moves).
		bomb.timerCounter = 10;
		if (bomb.timerLabel != null)
		{
			bomb.timerLabel.text = "" + bomb.timerCounter;
		}
		bomb.setPins();
	}

	void addBbombRandom()
	{
		while (bbombCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addBbomb(randomRen, randomCol, 1);
			}
		}
	}

	/// <summary>
	/// Gives every bomb at least minVal moves and takes back the loss of an exploded bomb, when the
	/// player gets extra moves or the shield saves the level.
	/// </summary>
	public void normalizeBombsBy(int minVal)
	{
		for (int r = 0; r < ren - 1; r++)
		{
			for (int c = 0; c < col; c++)
			{
				if (blockGrid[r, c] != null && blockGrid[r, c].GetComponent<Block>().winConditionInstance != null && blockGrid[r, c].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().isBBomb())
				{
					blockGrid[r, c].GetComponent<Block>().winConditionInstance.GetComponent<WinCondition>().normalizeTimerBy(minVal);
				}
			}
		}
		if (GameControll.instance.dataBase.looseConditions.ContainsKey("bbombs"))
		{
			GameControll.instance.dataBase.setLooseCondition("bbombs", 1);
		}
	}

	/// <summary>
	/// The chameleon stays a playable block; changeChameleonsColor gives it another colour every
	/// turn.
	/// </summary>
	public void addBchameleon(int ro, int co, int hits)
	{
		if (bchameleonPrefab == null)
		{
			bchameleonPrefab = Resources.Load("Conditions/BChameleon", typeof(Transform)) as Transform;
		}
		if (hits <= 0)
		{
			hits = 1;
		}
		bchameleonCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionBchameleon();
		attachCondition(bchameleonPrefab, ro, co, hits).setPins();
	}

	void addBchameleonRandom()
	{
		while (bchameleonCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addBchameleon(randomRen, randomCol, 1);
			}
		}
	}

	#endregion

	#region Colour-keyed pieces

	/// <summary>
	/// Pool ball that only blocks of one colour hit: a positive color is used as given, 0 or less
	/// falls back to the block's originalColor + 1, as in addJail.
	/// </summary>
	void addPoolColor(int ro, int co, int color)
	{
		if (poolColorPrefab == null)
		{
			poolColorPrefab = Resources.Load("Conditions/PoolColor", typeof(Transform)) as Transform;
		}
		poolColorCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionPoolColor();
		WinCondition ball = attachCondition(poolColorPrefab, ro, co, 1);
		ball.forceColorHit = hitColor(ro, co, color);
		ball.setPins();
	}

	void addPoolColorRandom()
	{
		while (poolColorCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addPoolColor(randomRen, randomCol, 0);
			}
		}
	}

	/// <summary>
	/// Surprise box of one colour (the colour rule of addPoolColor). When it opens, the power-up it
	/// holds, drawn here, appears on the block (spawnRandObject).
	/// </summary>
	public void addRandObject(int ro, int co, int color)
	{
		if (randObjectPrefab == null)
		{
			randObjectPrefab = Resources.Load("Conditions/RandObject", typeof(Transform)) as Transform;
		}
		randObjectCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionRandObject();
		WinCondition box = attachCondition(randObjectPrefab, ro, co, 1);
		box.forceColorHit = hitColor(ro, co, color);
		box.spawnObject = (int)WinCondition.conditionType.pup1 + Random.Range(0, 3);
		box.setPins();
	}

	void addRandObjectRandom()
	{
		while (randObjectCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addRandObject(randomRen, randomCol, 0);
			}
		}
	}

	/// <summary>
	/// Surprise box that holds a block piece instead of a power-up: a bomb or a chameleon, drawn
	/// here.
	/// </summary>
	public void addRandBObject(int ro, int co, int color)
	{
		if (randBObjectPrefab == null)
		{
			randBObjectPrefab = Resources.Load("Conditions/RandBObject", typeof(Transform)) as Transform;
		}
		randBObjectCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionRandBObject();
		WinCondition box = attachCondition(randBObjectPrefab, ro, co, 1);
		box.forceColorHit = hitColor(ro, co, color);
		if (Random.Range(0, 2) == 0)
		{
			box.spawnObject = (int)WinCondition.conditionType.bbomb;
		}
		else
		{
			box.spawnObject = (int)WinCondition.conditionType.bchameleon;
		}
		box.setPins();
	}

	void addRandBObjectRandom()
	{
		while (randBObjectCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addRandBObject(randomRen, randomCol, 0);
			}
		}
	}

	/// <summary>
	/// Puts what an opened surprise box held on its block: a power-up (pup1 to pup3), a bomb or a
	/// chameleon, given as its WinCondition.conditionType. Any other value gives a random
	/// power-up.
	/// </summary>
	public void spawnRandObject(int ro, int co, int randObject)
	{
		if (blockGrid[ro, co] == null || !isFreeForCondition(ro, co))
		{
			return;
		}

		switch ((WinCondition.conditionType)randObject)
		{
			case WinCondition.conditionType.pup1:
				addPup1(ro, co, true);
				break;
			case WinCondition.conditionType.pup2:
				addPup2(ro, co, true);
				break;
			case WinCondition.conditionType.pup3:
				addPup3(ro, co, true);
				break;
			case WinCondition.conditionType.bbomb:
				addBbomb(ro, co, 1);
				blockGrid[ro, co].GetComponent<Block>().punchBlockScale();
				break;
			case WinCondition.conditionType.bchameleon:
				addBchameleon(ro, co, 1);
				blockGrid[ro, co].GetComponent<Block>().punchBlockScale();
				break;
			default:
				spawnRandObject(ro, co, (int)WinCondition.conditionType.pup1 + Random.Range(0, 3));
				break;
		}
		startDecalReplasement();
	}

	/// <summary>
	/// Colour that hits a colour-keyed piece (its forceColorHit, 1-based): a positive color as
	/// given, otherwise the block's own colour.
	/// </summary>
	int hitColor(int ro, int co, int color)
	{
		if (color > 0)
		{
			return color;
		}
		return blockGrid[ro, co].GetComponent<Block>().originalColor + 1;
	}

	#endregion

	#region Machines

	void addToaster(int ro, int co)
	{
		if (toasterPrefab == null)
		{
			toasterPrefab = Resources.Load("Conditions/Toaster", typeof(Transform)) as Transform;
		}
		toasterCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionToaster();
		attachCondition(toasterPrefab, ro, co, 1).setPins();
	}

	void addToasterRandom()
	{
		while (toasterCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addToaster(randomRen, randomCol);
			}
		}
	}

	/// <summary>
	/// Sewing machine: it never breaks, every hit counts one patch (Block.updateConditionHits).
	/// </summary>
	void addSewingMachine(int ro, int co)
	{
		if (sewingMachinePrefab == null)
		{
			sewingMachinePrefab = Resources.Load("Conditions/SewingMachine", typeof(Transform)) as Transform;
		}
		sewingMachineCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionSewingMachine();
		attachCondition(sewingMachinePrefab, ro, co, 1).setPins();
	}

	void addSewingMachineRandom()
	{
		while (sewingMachineCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addSewingMachine(randomRen, randomCol);
			}
		}
	}

	/// <summary>
	/// Hourglass: breaking it gives 3 moves (Block.updateConditionHits).
	/// </summary>
	void addSandClock(int ro, int co)
	{
		if (sandClockPrefab == null)
		{
			sandClockPrefab = Resources.Load("Conditions/SandClock", typeof(Transform)) as Transform;
		}
		sandClockCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionSandClock();
		attachCondition(sandClockPrefab, ro, co, 1).setPins();
	}

	void addSandClockRandom()
	{
		while (sandClockCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addSandClock(randomRen, randomCol);
			}
		}
	}

	void addMagnet(int ro, int co)
	{
		if (magnetPrefab == null)
		{
			magnetPrefab = Resources.Load("Conditions/Magnet", typeof(Transform)) as Transform;
		}
		magnetCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionMagnet();
		attachCondition(magnetPrefab, ro, co, 1).setPins();
	}

	void addMagnetRandom()
	{
		while (magnetCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addMagnet(randomRen, randomCol);
			}
		}
	}

	void addUfo(int ro, int co)
	{
		if (ufoPrefab == null)
		{
			ufoPrefab = Resources.Load("Conditions/Ufo", typeof(Transform)) as Transform;
		}
		ufoCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionUfo();
		attachCondition(ufoPrefab, ro, co, 1).setPins();
	}

	void addUfosRandom()
	{
		while (ufoCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addUfo(randomRen, randomCol);
			}
		}
	}

	/// <summary>
	/// Curtain over the block; the block joins curtainList.
	/// </summary>
	void addCurtain(int ro, int co)
	{
		if (curtainPrefab == null)
		{
			curtainPrefab = Resources.Load("Conditions/Curtain", typeof(Transform)) as Transform;
		}
		curtainCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionCurtain();
		attachCondition(curtainPrefab, ro, co, 1).setPins();

		if (curtainList == null)
		{
			curtainList = new ArrayList();
		}
		curtainList.Add(blockGrid[ro, co]);
	}

	void addCurtainsRandom()
	{
		while (curtainCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addCurtain(randomRen, randomCol);
			}
		}
	}

	/// <summary>
	/// Cupcake: every third hit it spawns blocks of its cake colour (blockGeneratorStartSpawning).
	/// colorGenerator 0 lets each round draw the colour.
	/// </summary>
	void addBlockGenerator(int ro, int co, int colorGenerator)
	{
		if (blockGeneratorPrefab == null)
		{
			blockGeneratorPrefab = Resources.Load("Conditions/BlockGenerator", typeof(Transform)) as Transform;
		}
		blockGrid[ro, co].GetComponent<Block>().setWinConditionBlockGenerator();
		WinCondition cake = attachCondition(blockGeneratorPrefab, ro, co, 1);
		cake.colorGenerator = colorGenerator;
		cake.setPins();
	}

	/// <summary>
	/// The cupcake at ro, co turns between blockGeneratorSpawnMin and blockGeneratorSpawnMax plain
	/// blocks within blockGeneratorRadious rows and columns of it into blocks of the given colour.
	/// </summary>
	public void blockGeneratorStartSpawning(int ro, int co, int color)
	{
		int toSpawn = Random.Range(blockGeneratorSpawnMin, blockGeneratorSpawnMax + 1);
		int side = 2 * blockGeneratorRadious + 1;
		// Each try draws one cell around the cupcake, so the loop also ends when too few blocks
		// around it can change.
		for (int tries = 0; tries < side * side * 2 && toSpawn > 0; tries++)
		{
			int r = ro + Random.Range(-blockGeneratorRadious, blockGeneratorRadious + 1);
			int c = (co + Random.Range(-blockGeneratorRadious, blockGeneratorRadious + 1) + col) % col;
			if (r < 0 || r >= ren - 1 || blockGrid[r, c] == null)
			{
				continue;
			}
			Block block = blockGrid[r, c].GetComponent<Block>();
			if (block.isValidForBlockGenerator() && !block.open && block.color != color)
			{
				block.setMaterial(color);
				block.punchBlockScale();
				Instantiate(GameControll.instance.vfxControll.particleBlockHit, block.jumpPoint.position, Quaternion.identity);
				toSpawn--;
			}
		}
		startDecalReplasement();
	}

	#endregion

	#region Sequencers and matchers

	/// <summary>
	/// Sequencer light, placed off (red); checkGreen lights them one at a time, the lowest order
	/// first. The block joins secuencerList.
	/// </summary>
	void addSecuencer(int ro, int co, int order)
	{
		if (secuencerPrefab == null)
		{
			secuencerPrefab = Resources.Load("Conditions/Secuencer", typeof(Transform)) as Transform;
		}
		secuencerCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionSecuencer();
		WinCondition light = attachCondition(secuencerPrefab, ro, co, 1);
		light.order = order;
		light.setPins();

		if (secuencerList == null)
		{
			secuencerList = new ArrayList();
		}
		secuencerList.Add(blockGrid[ro, co]);
	}

	void addSecuencerRandom()
	{
		while (secuencerCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addSecuencer(randomRen, randomCol, 0);
			}
		}
	}

	/// <summary>
	/// Same as addSecuencer for the sequencers that light up in random order
	/// (checkGreenRandomSecuencer); the block joins randomSecuencerList.
	/// </summary>
	void addRandomSecuencer(int ro, int co, int order)
	{
		if (randomSecuencerPrefab == null)
		{
			randomSecuencerPrefab = Resources.Load("Conditions/RandomSecuencer", typeof(Transform)) as Transform;
		}
		randomSecuencerCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionRandomSecuencer();
		WinCondition light = attachCondition(randomSecuencerPrefab, ro, co, 1);
		light.order = order;
		light.setPins();

		if (randomSecuencerList == null)
		{
			randomSecuencerList = new ArrayList();
		}
		randomSecuencerList.Add(blockGrid[ro, co]);
	}

	void addRandomSecuencerRandom()
	{
		while (randomSecuencerCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addRandomSecuencer(randomRen, randomCol, 0);
			}
		}
	}

	/// <summary>
	/// Slot machine showing picture number picture (1-based); 0 draws one that differs from the
	/// last matcher placed. The block joins matcherList.
	/// </summary>
	void addMatcher(int ro, int co, int picture)
	{
		if (matcherPrefab == null)
		{
			matcherPrefab = Resources.Load("Conditions/Matcher", typeof(Transform)) as Transform;
		}
		matcherCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionMatcher();
		WinCondition slot = attachCondition(matcherPrefab, ro, co, 1);
		if (picture > 0)
		{
			slot.setMatch(picture - 1);
		}
		else
		{
			slot.setRandMatch();
		}
		slot.setPins();
		addMatchElement(blockGrid[ro, co]);
	}

	void addMatcherRandom()
	{
		while (matcherCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addMatcher(randomRen, randomCol, 0);
			}
		}
	}

	/// <summary>
	/// Records a matcher's block in matcherList, once; a matcher that lands on a new cell is
	/// recorded again through here.
	/// </summary>
	public void addMatchElement(GameObject matchElement)
	{
		if (matcherList == null)
		{
			matcherList = new ArrayList();
		}
		if (!matcherList.Contains(matchElement))
		{
			matcherList.Add(matchElement);
		}
	}

	/// <summary>
	/// When every matcher shows the same picture (checkMatch), the move collects them all: their
	/// blocks join the selection that fireActualChain clears. The next matcher to arrive then
	/// brings a second one with it (forceMatcher, spawnObstacleConditions).
	/// </summary>
	void addMatchBlocks()
	{
		if (selectedBlocks == null || selectedBlocks.Count == 0 || matcherList == null || !checkMatch())
		{
			return;
		}

		foreach (object entry in new ArrayList(matcherList))
		{
			GameObject matcher = entry as GameObject;
			if (matcher != null && matcher.GetComponent<Block>().isMatcher() && !matcher.GetComponent<Block>().isBussyFalling && !matcher.GetComponent<Block>().open && !selectedBlocks.Contains(matcher))
			{
				selectedBlocks.Add(matcher);
			}
		}
		forceMatcher = true;
	}

	#endregion

	#region Pool balls

	/// <summary>
	/// 8 ball: hitting it with a power-up loses the level ("pool8s"), bringing it to the bottom row
	/// sets it free (Block.releasePool8).
	/// </summary>
	void addPool8(int ro, int co)
	{
		if (pool8Prefab == null)
		{
			pool8Prefab = Resources.Load("Conditions/Pool8", typeof(Transform)) as Transform;
		}
		pool8Counter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionPool8();
		attachCondition(pool8Prefab, ro, co, 1).setPins();
	}

	/// <summary>
	/// Row 0 is left out, as in addPrisonerRandom, because an 8 ball there is set free at once.
	/// </summary>
	void addPool8Random()
	{
		while (pool8Counter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(1f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addPool8(randomRen, randomCol);
			}
		}
	}

	/// <summary>
	/// Takes back the loss of an 8 ball hit by a power-up, when the level goes on.
	/// </summary>
	public void addPool8Chance()
	{
		if (GameControll.instance.dataBase.looseConditions.ContainsKey("pool8s"))
		{
			GameControll.instance.dataBase.setLooseCondition("pool8s", 1);
		}
	}

	#endregion

	#region Balloons

	/// <summary>
	/// Balloon: it rises when the blocks above it go and is collected at the top
	/// (Block.releaseBallon).
	/// </summary>
	void addBallon(int ro, int co)
	{
		if (ballonPrefab == null)
		{
			ballonPrefab = Resources.Load("Conditions/Ballon", typeof(Transform)) as Transform;
		}
		ballonCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionBallon();
		attachCondition(ballonPrefab, ro, co, 1).setPins();
	}

	/// <summary>
	/// The top row is left out, since a balloon there is set free after the first move
	/// (releaseTrapBallons).
	/// </summary>
	void addBallonRandom()
	{
		while (ballonCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 2);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addBallon(randomRen, randomCol);
			}
		}
	}

	void addBallonGenerator(int ro, int co)
	{
		if (ballonGeneratorPrefab == null)
		{
			ballonGeneratorPrefab = Resources.Load("Conditions/BallonGenerator", typeof(Transform)) as Transform;
		}
		blockGrid[ro, co].GetComponent<Block>().setWinConditionBallonGenerator();
		attachCondition(ballonGeneratorPrefab, ro, co, 1).setPins();

		if (ballonGeneratorList == null)
		{
			ballonGeneratorList = new ArrayList();
		}
		ballonGeneratorList.Add(blockGrid[ro, co]);
	}

	/// <summary>
	/// Voodie balloon: the level is lost when one gets to the top (Block.releaseVoodieBallon).
	/// </summary>
	void addVoodieBallon(int ro, int co)
	{
		if (voodieBallonPrefab == null)
		{
			voodieBallonPrefab = Resources.Load("Conditions/VoodieBallon", typeof(Transform)) as Transform;
		}
		voodieBallonCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionVoodieBallon();
		attachCondition(voodieBallonPrefab, ro, co, 1).setPins();
	}

	/// <summary>
	/// Same rows as addBallonRandom.
	/// </summary>
	void addVoodieBallonRandom()
	{
		while (voodieBallonCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 2);
			if (isFreeForCondition(randomRen, randomCol))
			{
				addVoodieBallon(randomRen, randomCol);
			}
		}
	}

	void addVoodieBallonGenerator(int ro, int co)
	{
		if (voodieBallonGeneratorPrefab == null)
		{
			voodieBallonGeneratorPrefab = Resources.Load("Conditions/VoodieBallonGenerator", typeof(Transform)) as Transform;
		}
		blockGrid[ro, co].GetComponent<Block>().setWinConditionVoodieBallonGenerator();
		attachCondition(voodieBallonGeneratorPrefab, ro, co, 1).setPins();

		if (voodieBallonGeneratorList == null)
		{
			voodieBallonGeneratorList = new ArrayList();
		}
		voodieBallonGeneratorList.Add(blockGrid[ro, co]);
	}

	/// <summary>
	/// Takes back the loss of a voodie balloon that got to the top, when the level goes on.
	/// </summary>
	public void addVoodieBallonChance()
	{
		if (GameControll.instance.dataBase.looseConditions.ContainsKey("voodieBallons"))
		{
			GameControll.instance.dataBase.setLooseCondition("voodieBallons", 1);
		}
	}

	#endregion

	#region Lasers

	/// <summary>
	/// Automatic laser, horizontal or vertical; middleTurnProcess charges and fires it. The block
	/// joins laserAutoList.
	/// </summary>
	void addLaserAuto(int ro, int co, bool vertical)
	{
		if (laserAutoPrefab == null)
		{
			laserAutoPrefab = Resources.Load("Conditions/LaserAuto", typeof(Transform)) as Transform;
		}
		if (laserAutoPrefabV == null)
		{
			laserAutoPrefabV = Resources.Load("Conditions/LaserAutoV", typeof(Transform)) as Transform;
		}
		blockGrid[ro, co].GetComponent<Block>().setWinConditionLaserAuto();
		WinCondition laser = attachCondition(vertical ? laserAutoPrefabV : laserAutoPrefab, ro, co, 1);
		laser.directionIsH = !vertical;
		laser.setPins();

		if (laserAutoList == null)
		{
			laserAutoList = new ArrayList();
		}
		laserAutoList.Add(blockGrid[ro, co]);
	}

	/// <summary>
	/// Manual laser, charged by the matches next to it and fired by fireManualLasers. The block
	/// joins laserManualList.
	/// </summary>
	void addLaserManual(int ro, int co, bool vertical)
	{
		if (laserManualPrefab == null)
		{
			laserManualPrefab = Resources.Load("Conditions/LaserManual", typeof(Transform)) as Transform;
		}
		if (laserManualPrefabV == null)
		{
			laserManualPrefabV = Resources.Load("Conditions/LaserManualV", typeof(Transform)) as Transform;
		}
		laserManualCounter--;
		blockGrid[ro, co].GetComponent<Block>().setWinConditionLaserManual();
		WinCondition laser = attachCondition(vertical ? laserManualPrefabV : laserManualPrefab, ro, co, 1);
		laser.directionIsH = !vertical;
		laser.setPins();

		if (laserManualList == null)
		{
			laserManualList = new ArrayList();
		}
		laserManualList.Add(blockGrid[ro, co]);
	}

	#endregion

	#region Bubbles

	/// <summary>
	/// A bubble stays on its cell rather than on the block: it wraps whatever block is there
	/// (Block.forceBlockPosition) and pops when that block is cleared (destroyBubble). It is kept,
	/// as a piece, in bubbleList.
	/// </summary>
	void addBubble(int ro, int co)
	{
		if (bubblePrefab == null)
		{
			bubblePrefab = Resources.Load("Conditions/Bubble", typeof(Transform)) as Transform;
		}
		bubbleCounter--;
		Block block = blockGrid[ro, co].GetComponent<Block>();
		Transform bubble = Instantiate(bubblePrefab, block.blockMesh.position, block.blockMesh.rotation);
		bubble.GetComponent<Bubble>().ren = ro;
		bubble.GetComponent<Bubble>().col = co;
		bubble.parent = transform;
		bubble.localScale = blockGrid[ro, co].transform.localScale;

		if (bubbleList == null)
		{
			bubbleList = new ArrayList();
		}
		bubbleList.Add(bubble);
	}

	void addBubblesRandom()
	{
		while (bubbleCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (isFreeForCondition(randomRen, randomCol) && getBubble(randomRen, randomCol) == null)
			{
				addBubble(randomRen, randomCol);
			}
		}
	}

	#endregion

	#region Flying voodies

	/// <summary>
	/// Flying voodie resting on the block at ro, co; flyingVoodiesFly moves it every turn. It
	/// takes the level's spawn rate when the template gives one, and is kept in flyingVoodieList.
	/// </summary>
	void addFlyingVoodie(int ro, int co)
	{
		if (flyingVoodiePrefab == null)
		{
			flyingVoodiePrefab = Resources.Load("Conditions/FlyingVoodie", typeof(Transform)) as Transform;
		}
		flyingVoodieCounter--;
		Transform voodie = Instantiate(flyingVoodiePrefab, blockGrid[ro, co].transform.position, blockGrid[ro, co].transform.rotation);
		FliyingNPC fly = voodie.GetComponent<FliyingNPC>();
		fly.ren = ro;
		fly.col = co;
		fly.actualBlock = blockGrid[ro, co].GetComponent<Block>();
		if (flyingVoodieSpawnRate > 0)
		{
			fly.flyingVoodieSpawnRate = flyingVoodieSpawnRate;
		}

		if (flyingVoodieList == null)
		{
			flyingVoodieList = new ArrayList();
		}
		fly.npcID = flyingVoodieList.Count;
		flyingVoodieList.Add(voodie);
	}

	void addFlyingVoodieRandom()
	{
		while (flyingVoodieCounter > 0)
		{
			int randomCol = Random.Range(0, col);
			int randomRen = (int)Random.Range(0f, ren - 1);
			if (blockGrid[randomRen, randomCol].GetComponent<Block>().isValidForFlyingVoodie(false) && !flyingVoodieIn(randomRen, randomCol, null))
			{
				addFlyingVoodie(randomRen, randomCol);
			}
		}
	}

	#endregion

	#region Block eaters and rings

	/// <summary>
	/// Puts a block eater piece on the (static) block at ro, co, facing direction (BlockEater.dir).
	/// With no piece prefab it is the head, kept in blockEaterList; a body piece prefab gives a
	/// body piece, kept in blockEaterBodyList.
	/// </summary>
	void addBlockEater(int ro, int co, Transform piecePrefab, int direction)
	{
		if (blockEaterPrefab == null)
		{
			blockEaterPrefab = Resources.Load("Conditions/BlockEater", typeof(Transform)) as Transform;
		}
		bool isHead = piecePrefab == null;
		if (isHead)
		{
			piecePrefab = blockEaterPrefab;
		}
		Block block = blockGrid[ro, co].GetComponent<Block>();
		Transform piece = Instantiate(piecePrefab, block.blockMesh.position, block.blockMesh.rotation);
		piece.parent = blockGrid[ro, co].transform;
		BlockEater eater = piece.GetComponent<BlockEater>();
		eater.ren = ro;
		eater.col = co;
		eater.isHead = isHead;
		if (eater.model != null)
		{
			eater.changedirection(direction);
		}
		else
		{
			eater.dir = direction;
		}

		if (isHead)
		{
			if (blockEaterList == null)
			{
				blockEaterList = new ArrayList();
			}
			blockEaterList.Add(piece);
		}
		else
		{
			if (blockEaterBodyList == null)
			{
				blockEaterBodyList = new ArrayList();
			}
			blockEaterBodyList.Add(piece);
		}
	}

	/// <summary>
	/// Spinner lane around row row, its arrows pointing right or left, kept in ringSwapperList.
	/// Rows outside the tower get none.
	/// </summary>
	public void addRing(bool right, int row)
	{
		if (row < 0 || row >= ren - 1)
		{
			return;
		}
		if (right)
		{
			if (ringSwapperRightPrefab == null)
			{
				ringSwapperRightPrefab = Resources.Load("Conditions/RingSwapperRight", typeof(Transform)) as Transform;
			}
		}
		else
		{
			if (ringSwapperLeftPrefab == null)
			{
				ringSwapperLeftPrefab = Resources.Load("Conditions/RingSwapperLeft", typeof(Transform)) as Transform;
			}
		}
		// The tower's axis is the world y axis (spawnBlock), so the lane is centred on it at the
		// row's height.
		Transform ring = Instantiate(right ? ringSwapperRightPrefab : ringSwapperLeftPrefab, new Vector3(0f, row * colHeight, 0f), Quaternion.identity);
		ring.parent = transform;
		if (ring.GetComponent<RingSwapper>() != null)
		{
			ring.GetComponent<RingSwapper>().row = row;
			ring.GetComponent<RingSwapper>().right = right;
		}

		if (ringSwapperList == null)
		{
			ringSwapperList = new ArrayList();
		}
		ringSwapperList.Add(ring);
	}

	#endregion
}
