/*
 * Size choices for an ad view, each named by its height.
 */
namespace AudienceNetwork
{
  public enum AdSize {
    BANNER_HEIGHT_50 = 0,
    BANNER_HEIGHT_90 = 1,
    RECTANGLE_HEIGHT_250 = 2
  }
}
