/*
 * Two camera groups, Boy and Girl, passed as the tag to ICharacterItemEffectExecutor.ShowEffect.
 */
namespace JackpotBoogie
{
    public enum StackedCamerasGroup
    {
        Boy, Girl
    }
}
