/// <summary>
/// The trap a DynamicPlatform resets on enable and fires on the player's trigger.
/// </summary>
public enum PlatformType
{
    platformBridge,
    platformWall,
    platformBlade,
    platformSpike,
    platformRock,
    platformLaser,
    platformGap
}
