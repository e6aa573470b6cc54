/*
 * Drives a flying enemy on a tower grid. It hops between blocks picked at random around its
 * current row and column, flaps idly between hops, and after a random number of hops spawns a
 * condition on the block it sits on. flyToRandBlock picks and checks a target, then calls flyTo.
 * flyTo tweens the object there, and the tween's completion calls stopFly, which restarts the idle
 * loop in randMovementCoroutine. spawnMoves, tryBlocks and checkPlayOnCol carry over between calls
 * and between the recursive retries of flyToRandBlock. getHit lowers hitPoints, and at zero or
 * below killNPCCorutine reports the kill, unregisters from the tower controller and destroys the
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class FliyingNPC : MonoBehaviour
{
    /// <summary>
    /// Grid row of the occupied block; with col it indexes towerControll.blockGrid and changes only
    /// when a candidate block is accepted.
    /// </summary>
    public int ren;
    public int col;
    [HideInInspector]
    public Block actualBlock;
    public int npcID;

    private Transform[] walkPath;
    private int walkPathIndex;
    public Transform npcModel;

    public AudioClip deathSound;
    public Transform deathParticles;

    public AudioClip winSound;
    public Transform winParticles;

    public AudioClip surviveSound;
    public Transform surviveHitParticle;

    public AudioClip walkSound;
    public AudioClip scaleSound;
    public AudioClip jumpSound;


    public int flyingVoodieSpawnCondition;

    public int flyingVoodieSpawnRate;

    float speed = 3f;
    
    int blockRadius = 4;
	
    public int hitPoints=1;
    
    /// <summary>
    /// -1 means no hop count is set yet. Otherwise it counts the hops left before spawning, and the
    /// spawn drives it back to -1 so a new count is rolled.
    /// </summary>
    int spawnMoves = -1; // Quanto tempo ele vai ficar fixo em um lugar antes de ir para outro bloco

    public GameObject flyPivot;
    bool flying;

    public Transform actualPosition;

    /// <summary>
    /// Consecutive rejected candidates; it picks which retry stage flyToRandBlock uses.
    /// </summary>
    private int tryBlocks;

    /// <summary>
    /// Kept so stopFly can stop the previous idle loop before starting a new one.
    /// </summary>
    private Coroutine randMovement;

    /// <summary>
    /// Passed to isValidForFlyingVoodie; when false, flyToRandBlock also pushes the random offsets
    /// farther out.
    /// </summary>
    bool checkPlayOnCol= true; // Configuração utilizada para verificar se eu quero descartar o blocos q possuem player na coluna

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    

    public void getHit(int hitPower)
    {
        hitPoints = hitPoints - hitPower;
        if(hitPoints<=0)
        {
           killNPC();
        }
    }

    
    public void killNPC()
    {
        StartCoroutine(killNPCCorutine());
    }

    public void spawnUpdateConditionParticle() //Cria a particula quando a flying goblin dropa update
    {
        Transform spawnParticle = Instantiate(GameControll.instance.vfxControll.updateConditionPrefab, this.transform.position, Quaternion.identity); //Instancia particula
        
        spawnParticle.DOMove(GameControll.instance.cameraControll.gameHuds.winConditionsPosition(), GameControll.instance.cameraControll.gameHuds.delayForUpdate).SetEase(Ease.InQuart, 1f, -1f);
    }
    
    
    
    /// <summary>
    /// Disabling the collider stops further hits during the 0.1 s before Destroy, and the tower
    /// controller drops this transform before the object is gone.
    /// </summary>
    IEnumerator killNPCCorutine()
    {    
        GameControll.instance.challengeCounter(WinCondition.conditionType.flyingVoodie);
        GameControll.instance.cameraControll.gameHuds.tigerControl.playKill();
        if (GameControll.instance.dataBase.updateWinCondition("flyingVoodies", 1))
            spawnUpdateConditionParticle();

        this.GetComponent<Collider>().enabled = false;
        AudioSource.PlayClipAtPoint(deathSound, GameControll.instance.soundControll.transform.position);
        Instantiate(deathParticles, npcModel.transform.position, Quaternion.identity);
        GameControll.instance.towerControll.removeFlyingVoodie(this.transform);
        yield return new WaitForSeconds(0.1f);
        Destroy(this.gameObject);
    }

    

    public void flyToRandBlock()
    {
        //Função que escolhe o bloco e chama o flyto; Cria um limite de quantidade de vezes que o voodie fica fixo em um lugar
        if(spawnMoves < 0)
        {
            // The integer Random.Range excludes its upper bound, so a rate of 5 gives 1 to 4 hops.
            spawnMoves = UnityEngine.Random.Range(1, flyingVoodieSpawnRate);
        }
            
        if (spawnMoves != 0) // Condição de fixação em um lugar;
        {
            // Offsets fall in -4..3 with blockRadius 4.
            int ranRen = UnityEngine.Random.Range(-1 * blockRadius, blockRadius);
            int ranCol = UnityEngine.Random.Range(-1 * blockRadius, blockRadius); 

            // Moves each offset away from zero by blockRadius, so -2 becomes -6 and 0 becomes 4,
            // giving -8..-5 or 4..7.
            if(checkPlayOnCol == false) // Faz os blocos mais distantes ficar com uma maior probabilidadde de ser escolhido
            {
                if(ranRen<0)
                    ranRen -= blockRadius;
                else
                    ranRen += blockRadius;

                if(ranCol<0)
                    ranCol -= blockRadius;
                else
                    ranCol += blockRadius;
            }
            
            int testeren = ren;
            int testecol = col;

            // The do-while steps at least once, so an offset of 0 or 1 moves one block left, 3
            // moves three blocks left, and -2 moves two blocks right.
            if(ranCol>=0) // Vai para o bloco da coluna escolhida
            {
                do
                {
                    ranCol--;
                    testecol = GameControll.instance.towerControll.leftBlock(testecol);
                } while(ranCol>0);
            }
            else
            {
                do
                {
                    ranCol++;
                    testecol = GameControll.instance.towerControll.rightBlock(testecol);
                } while(ranCol<0);
            }

            // Same stepping for rows: non-negative offsets step up at least once, negative ones
            // step down.
            if(ranRen>=0) // Vai para o bloco da fila escolhida
            {
                do
                {
                    ranRen--;
                    testeren = GameControll.instance.towerControll.upBlock(testeren);
                } while(ranRen>0);
            }
            else
            {
                do
                {
                    ranRen++;
                    testeren = GameControll.instance.towerControll.downBlock(testeren);
                } while(ranRen<0);
            }

            // Accepts the candidate only if the block is valid for the current mode and no other
            // flying enemy occupies it.
            if(GameControll.instance.towerControll.blockGrid[testeren, testecol].GetComponent<Block>().isValidForFlyingVoodie(checkPlayOnCol) == true && GameControll.instance.towerControll.flyingVoodieIn(testeren, testecol, this.transform) == false) // Verifica se o bloco é valido de acordo com algumas condições; Verifica se nao possui outro voodie no mesmo bloco
            {
                ren = testeren;
                col = testecol;

                // A success resets the retry stage to strict checks.
                tryBlocks = 0;
                checkPlayOnCol = true;

                flyTo(GameControll.instance.towerControll.blockGrid[ren, col]); // Voa para o bloco;
                spawnMoves--;
            }   
            else
            {
                // Failures 1 to 3 retry with strict checks, failures 4 to 7 retry with farther,
                // relaxed picks, and the eighth gives up and spends one hop. If that leaves zero
                // hops, it recurses into the spawn branch.
                tryBlocks++;
                if(tryBlocks<blockRadius)
                {
                    checkPlayOnCol = true;
                    flyToRandBlock();
                }
                else if(tryBlocks<(blockRadius*2))
                {
                    checkPlayOnCol = false;
                    flyToRandBlock();
                }
                else
                {
                    spawnMoves--;
                    if(spawnMoves == 0)
                    {
                        flyToRandBlock();
                    }
                    else
                    {
                        tryBlocks = 0;
                        checkPlayOnCol = true;
                    }
                }
            }
            
        }
        else
        {

            // Reached when spawnMoves is 0: the enemy spawns on its current block instead of
            // moving.
            if(GameControll.instance.towerControll.blockGrid[this.ren, this.col].GetComponent<Block>().isValidForFlyingVoodie(checkPlayOnCol) == true)
            {
                AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.flySpawn, GameControll.instance.soundControll.transform.position);
                AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.openRandObject, GameControll.instance.soundControll.transform.position);
                Instantiate(GameControll.instance.vfxControll.voodieSpawn, npcModel.transform.position, Quaternion.identity);

                // Each list entry packs two values as tens and units, so 23 calls addCondition(2,
                // 3, ren, col).
                int ID = UnityEngine.Random.Range(0, GameControll.instance.towerControll.flyingVoodieSpawnCondition.Count);
                flyingVoodieSpawnCondition = (int)GameControll.instance.towerControll.flyingVoodieSpawnCondition[ID];
                GameControll.instance.towerControll.addCondition((int)(flyingVoodieSpawnCondition/10f), (int)(flyingVoodieSpawnCondition%10f), this.ren, this.col);
               // Drops spawnMoves from 0 to -1, so the next call rolls a fresh hop count.
               spawnMoves--;
            }
            else
            {
               // Raises spawnMoves to 1 so the recursive call tries one more hop. When arriving
               // after the eight failed retries (tryBlocks 8), it resets state instead of
               // recursing.
               spawnMoves++;
               if(tryBlocks < (blockRadius*2))
               {
                   flyToRandBlock();
               }
               else
               {
                   tryBlocks = 0;
                   checkPlayOnCol = true;
               }
            }
        }
    }

    public void flyTo(GameObject blockDest)
    {
        // Calling flyTo with the current block does nothing.
        if (blockDest.GetComponent<Block>() != actualBlock)
        {
            flying = true;
            
            float swingTime;
            
            float dist = Vector3.Distance (blockDest.GetComponent<Block> ().jumpPoint.position, npcModel.transform.position);
            // Flight time scales with distance: 2 units gives 2.6 s.
            swingTime = dist * 1.3f;
            npcModel.LookAt(blockDest.GetComponent<Block>().jumpPoint.position, actualPosition.up);
            npcModel.GetComponent<Animator>().Play("Mosca_fly");
            AudioSource.PlayClipAtPoint(GameControll.instance.soundControll.flyFlies, GameControll.instance.soundControll.transform.position);
            // With 2.6 s, the collider is off from 0.65 s until 2.6 s, around when the flight
            // ends.
            StartCoroutine(invinceble(swingTime/4f));
            transform.DOMove(blockDest.transform.position, swingTime).OnComplete(stopFly);
            transform.DORotate(blockDest.transform.rotation.eulerAngles, swingTime, RotateMode.Fast);

            // flyPivot swings out to -0.33 on local X over the first half of the flight and back
            // to 0 over the second half, giving a sideways arc.
            flyPivot.transform.DOLocalMoveX(-0.33f, swingTime/2).SetEase(Ease.InSine);
            flyPivot.transform.DOLocalMoveX(0f, swingTime/2).SetEase(Ease.OutSine).SetDelay(swingTime/2);

            actualBlock = blockDest.GetComponent<Block>();
        }

    }

    IEnumerator invinceble(float time)
    {
        yield return new WaitForSeconds(time);
        this.GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(time*3f);
        this.GetComponent<Collider>().enabled = true;

    }

    /// <summary>
    /// Runs as the DOMove completion callback, so the idle loop only starts after landing.
    /// </summary>
    public void stopFly()
    {
        flying = false;
        npcModel.GetComponent<Animator>().Play("None");
        if (randMovement != null)
            StopCoroutine(randMovement);
        randMovement = StartCoroutine(randMovementCoroutine());

    }

    IEnumerator randMovementCoroutine()
    {
        // The float Random.Range includes both ends, so the pause lasts 1 to 3 s.
        float time = UnityEngine.Random.Range(1f, 3f);
        yield return new WaitForSeconds(time);

        // Skips the flap if a new flight began during the wait, leaving the flight animation
        // alone.
        if(flying == false)
        {
            npcModel.GetComponent<Animator>().Play("Mosca_fly");
        }
               
        yield return new WaitForSeconds(1f);

        if(flying == false)
        {
            npcModel.GetComponent<Animator>().Play("None");
            // Each cycle starts a new coroutine and stores it, so stopFly always stops the latest
            // one.
            randMovement = StartCoroutine(randMovementCoroutine());
        }

    }
}
