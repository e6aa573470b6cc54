/*
 * Swaps which effect prefab a sibling VFXControll or NPC component uses, so variants can be
 * compared in a running scene. Each category has its own prefab array and a remembered index. The
 * PartToTest setter makes that category's array current and reapplies its index. The ParticleIndex
 * setter clamps the index and writes the chosen prefab into the matching controller fields. Awake
 * fetches the component selected by scriptToTest, and Start pushes the serialized choices through
 * the setters in the order source, category, index.
 */
using UnityEngine;

public class ParticleTester : MonoBehaviour
{
    /// <summary>
    /// Picks the target: VFX_CONTROLLER uses VFXControll, any other value uses NPC. It is read in
    /// Awake, so changing it later does not fetch the other component.
    /// </summary>
    [SerializeField] private ScriptToTest scriptToTest;

    /// <summary>
    /// Category whose prefab array the index steps through when targeting VFXControll.
    /// </summary>
    [Header("Particle Properties"),SerializeField] private ParticleToTest partToTest = ParticleToTest.MISSILES;

    /// <summary>
    /// Used only in NPC mode, for the NPC's deathParticles.
    /// </summary>
    [Space,SerializeField] private Transform[] voodieParticles;

    [Space,SerializeField] private Transform[] boxParticles;
    [Space,SerializeField] private Transform[] drillParticles;
    [Space,SerializeField] private Transform[] missileParticles;
    [Space, SerializeField] private Transform[] crossParticles;
    [Space, SerializeField] private Transform[] bigMissileParticles;
    [Space, SerializeField] private Transform[] bombParticles;
    [Space, SerializeField] private Transform[] boxDestParticles;
    /// <summary>
    /// The per-colour destroy arrays are indexed with the box-destroy index, so each must be at
    /// least as long as boxDestParticles.
    /// </summary>
    [SerializeField] private Transform[] boxDestParticlesBlue;
    [SerializeField] private Transform[] boxDestParticlesGreen;
    [SerializeField] private Transform[] boxDestParticlesOrange;
    [SerializeField] private Transform[] boxDestParticlesPurple;
    [SerializeField] private Transform[] boxDestParticlesRed;
    [SerializeField] private Transform[] boxDestParticlesYellow;
    [Space, SerializeField] private Transform[] updateObjectiveParticles;
    [Space, SerializeField] private Transform[] tNTParticles;
    /// <summary>
    /// Indexed with the TNT index alongside tNTParticles, so it needs at least as many entries.
    /// </summary>
    [SerializeField] private Transform[] tNTDoubleParticles;
    [Space, SerializeField] private Transform[] laserAutoParticles;
    [Space, SerializeField] private Transform[] laserManualParticles;
    [Space, SerializeField] private Transform[] spawnVoodieParticles;
    [Space, SerializeField] private Transform[] coinParticles;

    /// <summary>
    /// Applied when NPC mode is selected.
    /// </summary>
    [Space,SerializeField] private int voodieIndex;

    /// <summary>
    /// Last index chosen in each category. The ParticleIndex setter writes them and the PartToTest
    /// setter reads them back, so switching category restores the earlier choice.
    /// </summary>
    [Space, SerializeField] private int boxIndex;
    [Space, SerializeField] private int drillIndex;
    [Space, SerializeField] private int missileIndex;
    [Space, SerializeField] private int crossIndex;
    [Space, SerializeField] private int bigMissileIndex;
    [Space, SerializeField] private int bombIndex;
    [Space, SerializeField] private int boxDestIndex;
    [Space, SerializeField] private int updateObjectiveIndex;
    [Space, SerializeField] private int tNTIndex;
    [Space, SerializeField] private int laserAutoIndex;
    [Space, SerializeField] private int laserManualIndex;
    [Space, SerializeField] private int spawnVoodieIndex;
    [Space, SerializeField] private int coinIndex;
    /// <summary>
    /// Array the current index points into; set by the PartToTest and SrcToTest setters, and null
    /// until one of them runs.
    /// </summary>
    Transform[] currentParticles;

    /// <summary>
    /// Index into currentParticles after clamping; it is not serialized, so it starts at 0.
    /// </summary>
    private int particleIndex;
    /// <summary>
    /// Only one of these two is set, depending on scriptToTest in Awake.
    /// </summary>
    VFXControll vFXContoller;
    NPC nPCController;

    /// <summary>
    /// Setting applies a prefab to the target immediately; reading returns the clamped index.
    /// </summary>
    public int ParticleIndex
    {
        set
        {
            // Negative input is made positive, then capped at the last element: -5 on a 3-entry
            // array becomes 5, then 2. An empty array caps to -1, and the array read below then
            // throws.
            this.particleIndex = Mathf.Abs(value);

            // Skipped while no array is current, so the index stays uncapped.
            if(this.currentParticles != null)
            {
                if(this.particleIndex >= this.currentParticles.Length)
                {
                    this.particleIndex = this.currentParticles.Length - 1;
                }
            }

            // NPC mode sets only deathParticles and returns, so partToTest is ignored and no
            // VFXControll field is touched.
            if(this.scriptToTest == ScriptToTest.NPC)
            {
                this.nPCController.deathParticles = this.currentParticles[this.particleIndex];
                return;
            }

            // Each case writes the prefab to the controller field or fields for that category,
            // then saves the index for that category.
            switch (this.partToTest)
            {
                case ParticleToTest.BOXES:
                    this.vFXContoller.particleOnSelect = this.currentParticles[this.particleIndex];
                    this.boxIndex = this.particleIndex;
                    break;

                case ParticleToTest.DRILL:
                    this.vFXContoller.powHitBlock2 = this.currentParticles[this.particleIndex];
                    this.drillIndex = this.particleIndex;
                    break;

                case ParticleToTest.MISSILES:
                    this.vFXContoller.particleOilLamp = this.currentParticles[this.particleIndex];
                    // Missiles drive two controller fields with the same prefab.
                    this.vFXContoller.particleArrow = this.currentParticles[this.particleIndex];
                    this.missileIndex = this.particleIndex;
                    break;

                case ParticleToTest.CROSS:
                    this.vFXContoller.particleCross = this.currentParticles[this.particleIndex];
                    this.crossIndex = this.particleIndex;
                    break;

                case ParticleToTest.BIGMISSILES:
                    this.vFXContoller.particleBigCross = this.currentParticles[this.particleIndex];
                    this.bigMissileIndex = this.particleIndex;
                    break;

                case ParticleToTest.BOMB:
                    this.vFXContoller.particleBomb = this.currentParticles[this.particleIndex];
                    this.bombIndex = this.particleIndex;
                    break;

                case ParticleToTest.BOXDESTROY:

                    // The colour slots are fixed: 0 yellow, 1 red, 2 blue, 3 purple, 4 green, 5
                    // orange. The controller's array therefore needs at least six entries.
                    this.vFXContoller.particleOnDestroyBlock = this.currentParticles[this.particleIndex];
                    this.vFXContoller.particleOnDestroyBlockByColor[0] = this.boxDestParticlesYellow[this.particleIndex];
                    this.vFXContoller.particleOnDestroyBlockByColor[1] = this.boxDestParticlesRed[this.particleIndex];
                    this.vFXContoller.particleOnDestroyBlockByColor[2] = this.boxDestParticlesBlue[this.particleIndex];
                    this.vFXContoller.particleOnDestroyBlockByColor[3] = this.boxDestParticlesPurple[this.particleIndex];
                    this.vFXContoller.particleOnDestroyBlockByColor[5] = this.boxDestParticlesOrange[this.particleIndex];
                    this.vFXContoller.particleOnDestroyBlockByColor[4] = this.boxDestParticlesGreen[this.particleIndex];
                    this.boxDestIndex = this.particleIndex;
                    break;

                case ParticleToTest.UPDATEOBJ:
                    this.vFXContoller.updateConditionPrefab = this.currentParticles[this.particleIndex];
                    this.updateObjectiveIndex = this.particleIndex;
                    break;

                case ParticleToTest.TNT:
                    this.vFXContoller.particleBigBomb = this.currentParticles[this.particleIndex];
                    // The double-TNT field follows the same index, taken from its own array.
                    this.vFXContoller.particleOpenBbomb = this.tNTDoubleParticles[this.particleIndex];
                    this.tNTIndex = this.particleIndex;
                    break;
                case ParticleToTest.LASERAUTO:
                    this.vFXContoller.particleLaserAuto = this.currentParticles[this.particleIndex];
                    this.laserAutoIndex = this.particleIndex;
                    break;

                case ParticleToTest.LASERMANUAL:
                    this.vFXContoller.particleLaserManual = this.currentParticles[this.particleIndex];
                    this.laserManualIndex = this.particleIndex;
                    break;
                case ParticleToTest.VOODIESPAWN:
                    this.vFXContoller.voodieSpawn = this.currentParticles[this.particleIndex];
                    this.spawnVoodieIndex = this.particleIndex;
                    break;

                case ParticleToTest.COIN:
                    this.vFXContoller.particleDestroyReward = this.currentParticles[this.particleIndex];
                    this.coinIndex = this.particleIndex;
                    break;

                default:
                    // Any other category reapplies every saved index at once, so every array here
                    // must be non-empty and long enough for its saved index.
                    this.vFXContoller.particleOnSelect = this.boxParticles[this.boxIndex];
                    this.vFXContoller.powHitBlock2 = this.drillParticles[this.drillIndex];
                    this.vFXContoller.particleOilLamp = this.missileParticles[this.missileIndex];
                    this.vFXContoller.particleArrow = this.missileParticles[this.missileIndex];
                    this.vFXContoller.particleCross = this.crossParticles[this.crossIndex];
                    this.vFXContoller.particleBigCross = this.bigMissileParticles[this.bigMissileIndex];
                    this.vFXContoller.particleBomb = this.bombParticles[this.bombIndex];
                    this.vFXContoller.particleOnDestroyBlock = this.boxDestParticles[this.boxDestIndex];
                    this.vFXContoller.particleOnDestroyBlockByColor[0] = this.boxDestParticlesYellow[this.boxDestIndex];
                    this.vFXContoller.particleOnDestroyBlockByColor[1] = this.boxDestParticlesRed[this.boxDestIndex];
                    this.vFXContoller.particleOnDestroyBlockByColor[2] = this.boxDestParticlesBlue[this.boxDestIndex];
                    this.vFXContoller.particleOnDestroyBlockByColor[3] = this.boxDestParticlesPurple[this.boxDestIndex];
                    this.vFXContoller.particleOnDestroyBlockByColor[5] = this.boxDestParticlesOrange[this.boxDestIndex];
                    this.vFXContoller.particleOnDestroyBlockByColor[4] = this.boxDestParticlesGreen[this.boxDestIndex];
                    this.vFXContoller.updateConditionPrefab = this.updateObjectiveParticles[this.updateObjectiveIndex];
                    this.vFXContoller.particleBigBomb = this.tNTParticles[this.tNTIndex];
                    this.vFXContoller.particleOpenBbomb = this.tNTDoubleParticles[this.tNTIndex];
                    this.vFXContoller.particleLaserAuto = this.laserAutoParticles[this.laserAutoIndex];
                    this.vFXContoller.particleLaserManual = this.laserManualParticles[this.laserManualIndex];
                    this.vFXContoller.voodieSpawn = this.spawnVoodieParticles[this.spawnVoodieIndex];
                    this.vFXContoller.particleDestroyReward = this.coinParticles[this.coinIndex];
                    break;
            }

            return;
        }
        get
        {
            return this.particleIndex;
        }
    }

    public ParticleToTest PartToTest
    {
        // Makes the category's array current and routes its saved index through ParticleIndex,
        // which applies the prefab. An unlisted category changes neither the array nor the prefab.
        set
        {
            this.partToTest = value;
            switch (this.partToTest)
            {
                case ParticleToTest.BOXES:
                    this.currentParticles = this.boxParticles;
                    // The saved index may exceed a shorter array; ParticleIndex clamps it and
                    // writes the clamped value back. For example, boxIndex 4 on a 3-entry array
                    // applies entry 2, and boxIndex becomes 2.
                    this.ParticleIndex = this.boxIndex;
                    break;

                case ParticleToTest.DRILL:
                    this.currentParticles = this.drillParticles;
                    this.ParticleIndex = this.drillIndex;
                    break;

                case ParticleToTest.MISSILES:
                    this.currentParticles = this.missileParticles;
                    this.ParticleIndex = this.missileIndex;
                    break;

                case ParticleToTest.CROSS:
                    this.currentParticles = this.crossParticles;
                    this.ParticleIndex = this.crossIndex;
                    break;

                case ParticleToTest.BIGMISSILES:
                    this.currentParticles = this.bigMissileParticles;
                    this.ParticleIndex = this.bigMissileIndex;
                    break;

                case ParticleToTest.BOMB:
                    this.currentParticles = this.bombParticles;
                    this.ParticleIndex = this.bombIndex;
                    break;

                case ParticleToTest.BOXDESTROY:
                    this.currentParticles = this.boxDestParticles;
                    this.ParticleIndex = this.boxDestIndex;
                    break;

                case ParticleToTest.UPDATEOBJ:
                    this.currentParticles = this.updateObjectiveParticles;
                    this.ParticleIndex = this.updateObjectiveIndex;
                    break;

                case ParticleToTest.TNT:
                    this.currentParticles = this.tNTParticles;
                    this.ParticleIndex = this.tNTIndex;
                    break;
                case ParticleToTest.LASERAUTO:
                    this.currentParticles = this.laserAutoParticles;
                    this.ParticleIndex = this.laserAutoIndex;
                    break;

                case ParticleToTest.LASERMANUAL:
                    this.currentParticles = this.laserManualParticles;
                    this.ParticleIndex = this.laserManualIndex;
                    break;

                case ParticleToTest.VOODIESPAWN:
                    this.currentParticles = this.spawnVoodieParticles;
                    this.ParticleIndex = this.spawnVoodieIndex;
                    break;

                case ParticleToTest.COIN:
                    this.currentParticles = this.coinParticles;
                    this.ParticleIndex = this.coinIndex;
                    break;

                default:
                    break;
            }
            return;
        }
        get
        {
            return this.partToTest;
        }
    }

    public ScriptToTest SrcToTest
    {
        // Setting NPC switches to the NPC array and applies voodieIndex. Setting any other value
        // only stores it and leaves the current array.
        set
        {
            this.scriptToTest = value;
            if (this.scriptToTest == ScriptToTest.NPC)
            {
                this.currentParticles = this.voodieParticles;
                this.ParticleIndex = this.voodieIndex;
            }
        }
        get
        {
            return this.scriptToTest;
        }
    }
    /// <summary>
    /// Fetches only the component the mode needs, so the other reference stays null.
    /// </summary>
    void Awake()
    {
        //Check if controller is of VFX or NPC type
        if (this.SrcToTest == ScriptToTest.VFX_CONTROLLER)
        {
            this.vFXContoller = this.GetComponent<VFXControll>();
        }
        else
        {
            this.nPCController = this.GetComponent<NPC>();
        }
    }
    void Start()
    {
        // Stops when the selected component is missing; the setters below would otherwise write
        // through a null reference.
        if(this.vFXContoller == null && this.nPCController == null)
        {
            return;
        }
        // Running the serialized values through the setters applies the inspector choices once the
        // components exist.
        this.SrcToTest = this.scriptToTest;

        // Skipped in NPC mode, where the category setter would replace the NPC array with a
        // category array and feed that prefab to deathParticles.
        if(scriptToTest != ScriptToTest.NPC)
        {
            this.PartToTest = this.partToTest;
        }

        // particleIndex already holds the index the setters above applied, so this writes the same
        // prefab again.
        this.ParticleIndex = this.particleIndex;
        return;
    }
    /// <summary>
    /// Wraps an index by shift within Length: index 2, Length 3, shift 1 gives 0, and index 0,
    /// shift -1 gives 2. Shifts below -Length can give a negative result, and Length 0 throws.
    /// </summary>
    private int OnNext(int index, int Length, int shift = 1)
    {
        return (index + shift + Length) % Length;
    }
}
