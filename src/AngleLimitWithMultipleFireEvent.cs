using PathologicalGames;

/// <summary>
/// The angle limit for turrets with several fire controllers (one per barrel): every
/// EventFireController on the turret holds its fire until the turret faces its target
/// (FILTER_TYPE.WaitToFireEvent), or leaves out the targets outside the angle
/// (FILTER_TYPE.IgnoreTargetTracking, while the player is mounted). The controllers look the
/// limit up on their own GameObject, so one component here serves all of them.
/// </summary>
public class AngleLimitWithMultipleFireEvent : AngleLimitModifier {
}
