/// <summary>
/// Two named cases, NPC and VFX_CONTROLLER, with values 0 and 1.
/// </summary>
public enum ScriptToTest
{
    NPC,
    VFX_CONTROLLER
}
