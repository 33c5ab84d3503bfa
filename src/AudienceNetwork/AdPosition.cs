/*
 * Placement choices for an ad view: custom, top of the screen, or bottom.
 */
namespace AudienceNetwork
{
  public enum AdPosition {
    CUSTOM = 0,
    TOP = 1,
    BOTTOM = 2
  }
}
